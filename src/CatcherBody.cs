/*
 * Tints the body yellowish on OnEnableEffect and restores white on OnDisableEffect.
 */
using UnityEngine;

public class CatcherBody : MonoBehaviour
{
	void OnEnableEffect()
	{
		renderer.material.color = new Color(1f, 1f, 0.5f);
	}

	void OnDisableEffect()
	{
		renderer.material.color = Color.white;
	}
}
