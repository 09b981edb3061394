using UnityEngine;

public class ClawBodyTrigger : MonoBehaviour 
{
	public GameObject go_Collision;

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
	
			go_Collision = other.gameObject;

	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag != "Item" )
		{
			return;
		}
		
			go_Collision = null;

	}
}
