/*
 * Moves the object in ten equal frame steps from where it stands to two units in front of the main
 * camera, then signals the start. EndEffect returns it to the stored DefaultPosition, so
 * StartEffect must run first.
 */
using UnityEngine;
using System.Collections;

public class ItemScale : CEffect
{
	private Vector3 DefaultPosition;

	public override IEnumerator StartEffect(GameObject obj)
	{
		Iobj = obj;
		DefaultPosition = transform.position;
		Transform cam = Camera.mainCamera.transform;
		Vector3 showPosition = cam.position + cam.forward * 2f;
		for( int i = 1; i <= 10; i++ )
		{
			transform.position = DefaultPosition + (showPosition - DefaultPosition) * (i / 10f);
			yield return null;
		}
		OnEffectStart();
	}

	public override IEnumerator EndEffect(GameObject obj)
	{
		Iobj = obj;
		Vector3 showPosition = transform.position;
		for( int i = 1; i <= 10; i++ )
		{
			transform.position = showPosition + (DefaultPosition - showPosition) * (i / 10f);
			yield return null;
		}
		OnEffectEnd();
	}
}
