using UnityEngine;

public class Collection_Background : MonoBehaviour {


	// Use this for initialization
	void Start () 
	{
	
	}
}
