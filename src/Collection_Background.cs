/*
 * Tints this object's material dark grey on OnFadout and back to white on OnFadIn.
 */
using UnityEngine;

public class Collection_Background : MonoBehaviour {


	// Use this for initialization
	void Start () 
	{
	
	}

	void OnFadout()
	{
		renderer.material.color = new Color(0.3f, 0.3f, 0.3f);
	}

	void OnFadIn()
	{
		renderer.material.color = Color.white;
	}
}
