/*
 * Logs a message through Debug.Log with a [CrossPromo] prefix.
 */
using UnityEngine;

public static class DebugExtensions
{
	public static void LogCrossPromo(string message)
	{
		Debug.Log("[CrossPromo] " + message);
	}
}
