/*
 * Each frame, turns this object to face Teaget.
 */
using System;
using UnityEngine;

[Serializable]
public partial class LookAt : MonoBehaviour
{
    public Transform Teaget;
    
    public virtual void Update()
    {
        // Points the forward axis at the target's position.
        this.transform.LookAt(Teaget);
    }
}
