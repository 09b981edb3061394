using System;
using UnityEngine;

[Serializable]
public partial class LookAt : MonoBehaviour
{
    public Transform Teaget;
    
    public LookAt() : base()
    {
    }
    
    public virtual void Update()
    {
        this.transform.LookAt(Teaget);
    }
    
    public virtual void Main()
    {
    }
}
