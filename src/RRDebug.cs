/*
 * Passes a log message on to Debug.Log unchanged.
 */
using UnityEngine;

public class RRDebug
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}
}
