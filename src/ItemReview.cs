/*
 * Pauses the game, slides the object 1.5 units toward negative z over ten frames, stays shown
 * until the registered callback returns true during OnGUI, then slides back to its starting z.
 * AddRevirwEvent must be called before the slide ends, because OnGUI invokes Callback as soon as
 * isShow is set.
 */
using UnityEngine;
using System.Collections;

public class ItemReview : CEffect
{
	public delegate bool ReviewEvent();

	private ReviewEvent Callback;
	private Vector3 StartPos;
	private bool isShow;

	public void AddRevirwEvent(ReviewEvent callback)
	{
		Callback = callback;
	}

	public override IEnumerator StartEffect(GameObject obj)
	{
		Iobj = obj;
		GameManager.Pause();
		StartPos = transform.position;
		for (int i = 1; i <= 10; i++)
		{
			Vector3 pos = transform.position;
			pos.z = StartPos.z - 1.5f * i / 10.0f;
			transform.position = pos;
			yield return null;
		}
		Iobj.SendMessage("OnEffectActiveEnd");
		isShow = true;
	}

	public override IEnumerator EndEffect(GameObject obj)
	{
		Iobj = obj;
		float z = transform.position.z;
		for (int i = 1; i <= 10; i++)
		{
			Vector3 pos = transform.position;
			// Each step interpolates from the z held when closing began, so i = 10 lands exactly
			// on StartPos.z.
			pos.z = z + (StartPos.z - z) * i / 10.0f;
			transform.position = pos;
			yield return null;
		}
		OnEffectEnd();
	}

	void OnGUI()
	{
		if (isShow && Callback())
		{
			isShow = false;
			Iobj.SendMessage("OnEffectEndEnter");
			StartCoroutine(EndEffect(Iobj));
		}
	}
}
