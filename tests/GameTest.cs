using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does (a fresh install on a phone with no pad) and keeps what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		SystemInfo.deviceModel = "Generic Android";
		PowerVInput.CONNECTED = false;
		RRXperiaController.KeypadVisible = false;
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	/// <summary>Boots the game, then runs the commands; returns all that it printed.</summary>
	protected string Start(params string[] commands)
	{
		Program.Boot();
		return output + Run(commands);
	}

	/// <summary>A fresh install that has been given a name, at the main menu.</summary>
	protected void StartNamed(params string[] commands)
	{
		PlayerPrefs.DeleteAll();
		Start("type Tony");
		Run(commands);
	}

	/// <summary>Runs the start's commands; returns what they printed.</summary>
	protected string Run(params string[] commands)
	{
		int from = output.ToString().Length;
		foreach(string command in commands)
		{
			Program.Command(command);
		}
		return output.ToString().Substring(from);
	}

	/// <summary>All that the game has printed.</summary>
	protected string Printed
	{
		get { return output.ToString(); }
	}

	/// <summary>Presses a gamepad field for two polls, then releases it for two.</summary>
	protected string Press(string field)
	{
		return Run("pad " + field + " 0", "pad " + field + " 0", "pad " + field + " 1", "pad " + field + " 1");
	}

	protected static GameObject Find(string name)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().First(go => go.name == name);
	}

	protected static int State(string button)
	{
		return Find(button).GetComponent<RRUIButton>().controlState;
	}

	protected static PopUpController Popup
	{
		get { return PopUpController.GetInstance(); }
	}
}
