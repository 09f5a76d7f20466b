// The start: does Unity's part for these scripts and no more. It boots the persistent input and
// device objects, builds the MAIN_MENU and SKATE_SHOP scenes when they load, then runs the commands
// read from standard input, each a line running at least one frame of 1/30 s.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const float FRAME = 1f / 30f;

	public static void Main(string[] args)
	{
		if(args.Length > 0)
		{
			SystemInfo.deviceModel = string.Join(" ", args);
		}
		Boot();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			Command(line.TrimEnd('\r'));
		}
	}

	public static void Boot()
	{
		Engine.Reset();
		Engine.sceneBuilder = BuildScene;
		new GameObject("PowerVInput").AddComponent<PowerVInput>();
		new GameObject("DeviceSettingsController").AddComponent<DeviceSettingsController>();
		DeviceSettingsController.DefineDeviceClass();
		Application.LoadLevel(CONST.MAIN_MENU);
		// The scene loads at the end of the first frame and starts in the second.
		Engine.Frame(FRAME);
		Engine.Frame(FRAME);
	}

	static void BuildScene(string level)
	{
		if(level == CONST.MAIN_MENU)
		{
			new GameObject(level).AddComponent<MainMenuHandler>();
		}
		else if(level == CONST.SKATE_SHOP)
		{
			new GameObject(level).AddComponent<SkateShopHandler>();
		}
		else
		{
			Console.WriteLine("Scene " + level + " is not part of this code.");
			return;
		}
		new GameObject("RRXperiaController").AddComponent<RRXperiaController>();
	}

	// tap NAME, type TEXT, key NAME, pad FIELD VALUE, focus 0|1, slide 1|2, wait SECONDS, show
	public static void Command(string line)
	{
		string[] words = line.Split(new char[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1] : "";
		AndroidJavaObject activity = UnityPlayer.currentActivity;
		int frames = 1;
		switch(words[0])
		{
			case "tap":
				Tap(argument);
				break;
			case "type":
				if(TouchScreenKeyboard.current == null || TouchScreenKeyboard.current.done)
				{
					Console.WriteLine("No keyboard is open.");
					break;
				}
				TouchScreenKeyboard.current.text = argument;
				TouchScreenKeyboard.current.done = true;
				break;
			case "key":
				Input.SetKey(argument, true);
				Engine.Frame(FRAME);
				Input.SetKey(argument, false);
				break;
			case "pad":
				string[] field = argument.Split(' ');
				activity.fields[field[0]] = Convert.ChangeType(field[1], activity.fields[field[0]].GetType(), CultureInfo.InvariantCulture);
				break;
			case "focus":
				activity.answers["hasWindowFocus"] = argument == "1";
				break;
			case "slide":
				activity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration").fields["navigationHidden"] = int.Parse(argument);
				break;
			case "wait":
				frames = Math.Max(1, (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / FRAME));
				break;
			case "show":
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
		}
		for(int i = 0; i < frames; i++)
		{
			Engine.Frame(FRAME);
		}
		if(words[0] == "show")
		{
			foreach(GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			{
				if(go.transform.parent == null)
				{
					Show(go.transform, "");
				}
			}
		}
	}

	static void Tap(string buttonName)
	{
		foreach(RRUIButton button in UnityEngine.Object.FindObjectsOfType(typeof(RRUIButton)))
		{
			if(button.name == buttonName && !button.IsHidden())
			{
				button.OnTap();
				return;
			}
		}
		Console.WriteLine("No visible button " + buttonName + ".");
	}

	// The visible texts and buttons, by path, with the text or the control state.
	static void Show(Transform transform, string path)
	{
		path += transform.name;
		SpriteText text = transform.GetComponent<SpriteText>();
		RRUIButton button = transform.GetComponent<RRUIButton>();
		if(text != null && !text.IsHidden())
		{
			Console.WriteLine("  " + path + " \"" + text.Text + "\"");
		}
		if(button != null && !button.IsHidden())
		{
			Console.WriteLine("  " + path + " [" + (BasicControlState)button.controlState + "]");
		}
		foreach(Transform child in transform)
		{
			Show(child, path + "/");
		}
	}
}
