/*
 * Remembers the last Item-tagged collider this claw touched and clears it only when that object
 * leaves. CatcherControl compares these values across claws, pushes the item upward with AddForce,
 * and clears the value with Reste.
 */
using UnityEngine;

public class ClawTrigger : MonoBehaviour
{
	private GameObject go_Collision;

	public GameObject IsColl2Object()
	{
		return go_Collision;
	}

	public void AddForce()
	{
		if( go_Collision != null && go_Collision.rigidbody != null )
		{
			go_Collision.rigidbody.AddForce(new Vector3(0f, 50f, 0f));
		}
	}

	public void Reste()
	{
		go_Collision = null;
	}

	void OnTriggerEnter(Collider other)
	{
		if( other.tag != "Item" )
		{
			return;
		}
		go_Collision = other.gameObject;
	}

	void OnTriggerExit(Collider other)
	{
		if( other.gameObject == go_Collision )
		{
			go_Collision = null;
		}
	}
}
