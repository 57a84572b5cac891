/*
 * Writes the reference resolution of an active CanvasScaler into the caller's vector.
 */
using UnityEngine;
using UnityEngine.UI;

public static class cGetUIReferenceRes
{
	public static void GetReferenceResolution(ref Vector2 resolution)
	{
		resolution = Object.FindObjectOfType<CanvasScaler>().referenceResolution;
	}
}
