/*
 * Tracks whether the claw body overlaps any Item-tagged trigger. An enter/exit counter keeps
 * go_Collision set until the last overlap leaves, and CatcherControl ends the descent on it.
 */
using UnityEngine;

public class ClawBodyTrigger : MonoBehaviour 
{
	public GameObject go_Collision;
	private int nCollision;

	public bool IsCollision()
	{
		if (go_Collision == null) {
			return false;
		}
		return true;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag != "Item" )
		{
			return;
		}
		nCollision++;
	
			go_Collision = other.gameObject;

	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag != "Item" )
		{
			return;
		}
		
		if (--nCollision > 0)
		{
			return;
		}
			go_Collision = null;

	}
}
