/*
 * Exercises PowerVInput and RRXperiaController: the per-key down, held and up machine, polling of
 * the gamepad fields set by "pad" commands, pausing on focus loss, and the Xperia keypad with its
 * static events. The events, the keypad flag and AndroidInput.secondaryTouches are static. Each
 * test therefore detaches its handlers or clears its touches before asserting, so that nothing
 * reaches the next test even when an assert fails.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
	/// <summary>
	/// Builds a string from "D" for down, "H" for held and "U" for up. An empty string means the
	/// key is in none of these states.
	/// </summary>
	static string States(PowerVKeyCode key)
	{
		return (PowerVInput.GetKeyDown(key) ? "D" : "") + (PowerVInput.GetKey(key) ? "H" : "") + (PowerVInput.GetKeyUp(key) ? "U" : "");
	}

	[Fact]
	public void ProcessInputGoesDownHoldUpAndResetsOnAnyOtherPairing()
	{
		new GameObject("input").AddComponent<PowerVInput>();
		PowerVKeyCode key = PowerVKeyCode.KEYCODE_BUTTON_X;
		string seen = States(key);
		// Traced: the first 0 gives D, the next two give H, the first 1 gives U and the second 1
		// gives nothing. Then 0 gives D, the 1 right after it gives nothing, 0 gives D again, and
		// 2 clears the key. The leading comma comes from the empty state read before any input.
		foreach(int value in new int[] { 0, 0, 0, 1, 1, 0, 1, 0, 2 })
		{
			PowerVInput.ProcessInput(key, value);
			seen += "," + States(key);
		}
		// 0 is pressed, 1 released: a release right after DOWN, or a value other than 0 or 1, resets.
		Assert.Equal(",D,H,H,U,,D,,D,", seen);
	}

	[Fact]
	public void APollTurnsTheActivitysFieldsIntoKeyStatesAxesAndAnykey()
	{
		// mButtonY 0 means pressed. The extra poll is expected to leave Y held and not down, so
		// its down must already have been seen in a poll during the start.
		Start("pad mConnection 1", "pad mButtonY 0", "pad mAxisX 0.5");
		PowerVInput.PollPelreTorInput();
		Assert.True(PowerVInput.CONNECTED);
		Assert.True(PowerVInput.anykey);
		Assert.Equal(0.5f, PowerVInput.AXIS_X);
		Assert.Equal("H", States(PowerVKeyCode.KEYCODE_BUTTON_Y));
		Assert.Equal("", States(PowerVKeyCode.KEYCODE_BUTTON_A));

		// Once the connection field reads 0, only CONNECTED changes: the axis, anykey and Y keep
		// what the last connected poll gave them.
		Run("pad mConnection 0", "pad mButtonY 1", "pad mAxisX 0");
		Assert.False(PowerVInput.CONNECTED);
		Assert.True(PowerVInput.anykey);
		Assert.Equal(0.5f, PowerVInput.AXIS_X);
		Assert.Equal("H", States(PowerVKeyCode.KEYCODE_BUTTON_Y));
	}

	[Fact]
	public void PollTestDrivesTheArrowsFromTheArrowKeys()
	{
		// PollTest reads Input key names. Held over two polls the arrow goes from D to held, and
		// one poll after release it is U. DOWN is never touched.
		new GameObject("input").AddComponent<PowerVInput>();
		Input.SetKey("UpArrow", true);
		PowerVInput.PollTest();
		Assert.True(PowerVInput.CONNECTED);
		Assert.Equal("D", States(PowerVKeyCode.KEYCODE_DPAD_UP));
		PowerVInput.PollTest();
		Input.SetKey("UpArrow", false);
		PowerVInput.PollTest();
		Assert.Equal("U", States(PowerVKeyCode.KEYCODE_DPAD_UP));
		Assert.Equal("", States(PowerVKeyCode.KEYCODE_DPAD_DOWN));
	}

	[Fact]
	public void LosingFocusPausesAndRegainingItResumes()
	{
		// Losing focus stops time and audio. Regaining it restores a time scale of 1 and a fixed
		// step of 0.02.
		Start("focus 0");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Run("focus 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void AConnectedPadOpensTheKeypadOnceAndDisconnectingClosesIt()
	{
		List<string> events = new List<string>();
		RRXperiaController.XperiaNavigationAction opened = () => events.Add("open");
		RRXperiaController.XperiaNavigationAction closed = () => events.Add("close");
		RRXperiaController.xperiaPadOpened += opened;
		RRXperiaController.xperiaPadClosed += closed;
		// The waits give the frame loop time to react to the connection field. The events list
		// must show exactly one open and one close.
		Start("pad mConnection 1", "wait 0.2");
		Assert.True(RRXperiaController.KeypadVisible);
		Run("pad mConnection 0", "wait 0.2");
		RRXperiaController.xperiaPadOpened -= opened;
		RRXperiaController.xperiaPadClosed -= closed;
		Assert.Equal(new string[] { "open", "close" }, events);
		Assert.False(RRXperiaController.KeypadVisible);
	}

	[Fact]
	public void OnlyTheSonyEricssonModelsOpenTheKeypadBySliding()
	{
		// A model opens the keypad only if its name contains "Sony" or is exactly "Z1i", so a bare
		// "R800i" does not. "slide 2" closes the keypad for every model.
		foreach(string model in new string[] { "Sony Ericsson R800i", "Z1i", "R800i", "Generic Android" })
		{
			SystemInfo.deviceModel = model;
			Start("slide 1");
			Assert.Equal(model.Contains("Sony") || model == "Z1i", RRXperiaController.KeypadVisible);
			Run("slide 2");
			Assert.False(RRXperiaController.KeypadVisible);
		}
	}

	[Fact]
	public void WithTheKeypadOpenKeysRaiseTheirEventsAndBackAlways()
	{
		List<string> events = new List<string>();
		RRXperiaController.XperiaNavigationHandler navigate = direction => events.Add(direction.ToString());
		RRXperiaController.XperiaNavigationAction select = () => events.Add("select");
		RRXperiaController.XperiaNavigationAction back = () => events.Add("return");
		RRXperiaController.XperiaNavigationAction menu = () => events.Add("menu");
		RRXperiaController.XperiaNavigationAction pause = () => events.Add("pause");
		RRXperiaController.XperiaNavigationAction resume = () => events.Add("resume");
		RRXperiaController.XperiaNavigationAction deviceBack = () => events.Add("back");
		RRXperiaController.xperiaNavigationChanged += navigate;
		RRXperiaController.xperiaSelect += select;
		RRXperiaController.xperiaReturn += back;
		RRXperiaController.xperiaDeviceMenu += menu;
		RRXperiaController.xperiaPause += pause;
		RRXperiaController.xperiaResume += resume;
		RRXperiaController.xperiaDeviceBack += deviceBack;

		// Before the pad connects, Escape already raises "back" but Return raises nothing. After
		// connecting, the expected list pairs Menu, Return, Pause and Escape with menu, pause,
		// resume and back, in that order.
		Start("key Escape", "key Return", "pad mConnection 1", "key LeftArrow", "key RightArrow", "key UpArrow", "key DownArrow",
			"key joystick button 0", "key joystick button 3", "key Menu", "key Return", "key Pause", "key Escape");
		// Each Press holds a pad field down for two polls and then up for two. Down, A, B, Start
		// and Select are expected to give XperiaDown, select, return, pause and resume.
		Press("mPadDown");
		Press("mButtonA");
		Press("mButtonB");
		Press("mButtonStart");
		Press("mButtonSelect");

		RRXperiaController.xperiaNavigationChanged -= navigate;
		RRXperiaController.xperiaSelect -= select;
		RRXperiaController.xperiaReturn -= back;
		RRXperiaController.xperiaDeviceMenu -= menu;
		RRXperiaController.xperiaPause -= pause;
		RRXperiaController.xperiaResume -= resume;
		RRXperiaController.xperiaDeviceBack -= deviceBack;
		Assert.Equal("back,XperiaLeft,XperiaRight,XperiaUp,XperiaDown,select,return,menu,pause,resume,back,XperiaDown,select,return,pause,resume",
			string.Join(",", events));
	}

	[Fact]
	public void TheLeftStickMapsTheTouchPadWhileTheKeypadIsOpen()
	{
		// LeftStick stays at zero while the keypad is hidden. The touches are cleared before
		// asserting so that the static array does not reach later tests.
		Touch touch = new Touch();
		touch.position = new Vector2(270f, 90f);
		AndroidInput.secondaryTouches = new Touch[] { touch };
		Assert.Equal(0f, RRXperiaController.LeftStick.x);
		RRXperiaController.KeypadVisible = true;
		Vector2 stick = RRXperiaController.LeftStick;
		AndroidInput.secondaryTouches = new Touch[0];
		Assert.Equal(0.5f, stick.x);
		Assert.Equal(0.5f, stick.y);
	}
}
