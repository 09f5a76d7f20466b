// Stand-in for the rest of the Unity engine these scripts call: Application, Debug, Time, Random,
// audio, SystemInfo and the handset settings. Logs, opened addresses and played sounds are written to
// standard output. iPhoneUtils stands for the licence service: available, and it always refuses.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName;

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		// Loads at the end of the current frame, as Unity does.
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Time
	{
		public static int frameCount;
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed
		{
			set { generator = new System.Random(value); }
		}

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			Debug.Log("AudioSource plays " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Debug.Log("AudioSource plays " + oneShot.name);
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Generic Android";
	}

	public enum iPhoneGeneration
	{
		Unknown,
		iPhone,
		iPhone3G,
		iPhone3GS,
		iPodTouch1Gen,
		iPodTouch2Gen,
		iPodTouch3Gen,
		iPad1Gen,
		iPhone4,
		iPodTouch4Gen
	}

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation = iPhoneGeneration.Unknown;
	}

	public static class iPhoneUtils
	{
		public static bool isApplicationGenuineAvailable
		{
			get { return true; }
		}

		public static bool isApplicationGenuine
		{
			get { return false; }
		}
	}
}
