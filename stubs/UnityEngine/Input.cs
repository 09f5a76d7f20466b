// Stand-in for Unity's input on an Android handset: keys, touches, the Xperia touch pad
// (AndroidInput) and the on-screen keyboard. The host sets them: SetKey holds a key down by its
// KeyCode name or by a name such as "joystick button 0", and it types into TouchScreenKeyboard.current.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		UpArrow,
		DownArrow,
		LeftArrow,
		RightArrow,
		Escape,
		Menu,
		Return,
		Pause
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> heldLastFrame = new HashSet<string>();
		public static Touch[] touches = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static void SetKey(string keyName, bool down)
		{
			if(down)
			{
				held.Add(keyName);
			}
			else
			{
				held.Remove(keyName);
			}
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key.ToString());
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return GetKeyUp(key.ToString());
		}

		// Up in the frame after the one in which the key was down.
		public static bool GetKeyUp(string keyName)
		{
			return heldLastFrame.Contains(keyName) && !held.Contains(keyName);
		}

		internal static void EndFrame()
		{
			heldLastFrame = new HashSet<string>(held);
		}

		internal static void Reset()
		{
			held.Clear();
			heldLastFrame.Clear();
			touches = new Touch[0];
		}
	}

	public static class AndroidInput
	{
		public static bool secondaryTouchEnabled = true;
		public static int secondaryTouchHeight = 360;
		public static Touch[] secondaryTouches = new Touch[0];

		public static int touchCountSecondary
		{
			get { return secondaryTouches.Length; }
		}

		public static Touch GetSecondaryTouch(int index)
		{
			return secondaryTouches[index];
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default
	}

	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;
		public string text;
		public bool done;
		public bool wasCanceled;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection)
		{
			current = new TouchScreenKeyboard();
			current.text = text;
			return current;
		}
	}
}
