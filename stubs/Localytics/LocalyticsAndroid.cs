// Stand-in for the Localytics analytics plug-in: an event and its attributes go to standard output.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LocalyticsAndroid
{
	public static void tagEventWithAttributes(string eventName, Dictionary<string, string> attributes)
	{
		Debug.Log("Localytics: " + eventName + " " + string.Join(", ", attributes.Select(a => a.Key + "=" + a.Value)));
	}
}
