/*
 * Keeps one static layer bit mask: OpenLightMask sets the bit of a named layer and CloseLightMask
 * clears it.
 */
using UnityEngine;

public static class LightManager
{
	private static int LightMask;

	public static void setLightMask(int mask)
	{
		LightMask = mask;
	}

	public static void OpenLightMask(string layer)
	{
		LightMask |= 1 << LayerMask.NameToLayer(layer);
	}

	public static void CloseLightMask(string layer)
	{
		LightMask &= ~(1 << LayerMask.NameToLayer(layer));
	}
}
