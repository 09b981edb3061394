/*
 * Each frame sets the object's x to its starting x plus the x that Collection.getTranslate fills
 * in, and leaves y and z as they are.
 */
using UnityEngine;

public class AutoMove : MonoBehaviour
{
	private float StartX;
	private Vector3 Translate;

	void Start()
	{
		StartX = transform.position.x;
	}

	void Update()
	{
		Collection.getTranslate(ref Translate);
		Vector3 pos = transform.position;
		pos.x = StartX + Translate.x;
		transform.position = pos;
	}
}
