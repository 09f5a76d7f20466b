// Stand-in for the Android device behind Unity's Java bridge (AndroidJavaObject, AndroidJavaClass)
// and for com.unity3d.player.UnityPlayer.currentActivity. The activity is one object: the host sets
// its fields as the gamepad bridge would (mConnection, mButtonA... 0 pressed 1 released, mAxisX...)
// and its answers (hasWindowFocus; getResources().getConfiguration() with navigationHidden).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		public readonly Dictionary<string, object> answers = new Dictionary<string, object>();

		public T Get<T>(string fieldName)
		{
			return (T)fields[fieldName];
		}

		// poll: the bridge refreshes the fields, which here the host sets directly.
		public void Call(string methodName, params object[] args)
		{
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)answers[methodName];
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			if(className == "com.unity3d.player.UnityPlayer")
			{
				fields["currentActivity"] = UnityPlayer.currentActivity;
			}
		}

		public T GetStatic<T>(string fieldName)
		{
			return Get<T>(fieldName);
		}
	}

	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = Phone();

		// A phone with no pad: not connected, every button released, the window focused.
		internal static AndroidJavaObject Phone()
		{
			AndroidJavaObject activity = new AndroidJavaObject();
			foreach(string button in new string[] { "mButtonA", "mButtonB", "mButtonX", "mButtonY", "mButtonStart", "mButtonSelect",
				"mButtonL1", "mButtonR1", "mPadUp", "mPadDown", "mPadLeft", "mPadRight" })
			{
				activity.fields[button] = 1;
			}
			foreach(string axis in new string[] { "mAxisX", "mAxisY", "mAxisZ" })
			{
				activity.fields[axis] = 0f;
			}
			activity.fields["mConnection"] = 0;
			activity.answers["hasWindowFocus"] = true;
			AndroidJavaObject configuration = new AndroidJavaObject();
			configuration.fields["navigationHidden"] = 2;
			AndroidJavaObject resources = new AndroidJavaObject();
			resources.answers["getConfiguration"] = configuration;
			activity.answers["getResources"] = resources;
			return activity;
		}
	}
}
