/*
 * Base for item effects. The StartEffect and EndEffect coroutines record which object to notify,
 * and subclasses call OnEffectStart or OnEffectEnd to send it OnEffectStartEvent or
 * OnEffectEndEvent, which is ignored when nothing handles it.
 */
using UnityEngine;
using System.Collections;

public class CEffect : MonoBehaviour
{
	public GameObject Iobj;

	public virtual IEnumerator StartEffect(GameObject obj)
	{
		Iobj = obj;
		yield break;
	}

	public virtual IEnumerator EndEffect(GameObject obj)
	{
		Iobj = obj;
		yield break;
	}

	protected void OnEffectStart()
	{
		Iobj.SendMessage("OnEffectStartEvent", SendMessageOptions.DontRequireReceiver);
	}

	protected void OnEffectEnd()
	{
		Iobj.SendMessage("OnEffectEndEvent", SendMessageOptions.DontRequireReceiver);
	}
}
