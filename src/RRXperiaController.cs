/*
 * Each frame this component polls PowerVInput, follows Android window focus to pause or resume
 * audio and game time, decides whether the navigation pad counts as visible, and while it is
 * visible turns key releases from the Unity keyboard or PowerVInput into static events. Awake only
 * sets the singleton and the device flag. Start must run before Update, because Update calls into
 * the activity and the configuration that Start fetches. GetStick reads the secondary touch area,
 * and only while the pad is visible.
 */
using UnityEngine;
using System;

public class RRXperiaController : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the most recently woken instance is the one kept here.
    /// </summary>
    public static RRXperiaController INSTANCE = null;
    public static bool KeypadVisible;

    public delegate void XperiaNavigationAction();
    public static event XperiaNavigationAction xperiaUpdate;
	public static event XperiaNavigationAction xperiaPadOpened;
	public static event XperiaNavigationAction xperiaPadClosed;

    public static event XperiaNavigationAction xperiaSelect;
    public static event XperiaNavigationAction xperiaReturn;
    public static event XperiaNavigationAction xperiaPause;
    public static event XperiaNavigationAction xperiaResume;
    public static event XperiaNavigationAction xperiaDeviceMenu;
    public static event XperiaNavigationAction xperiaDeviceBack;

    public delegate void XperiaNavigationHandler(XperiaNavDirection direction);
    public static event XperiaNavigationHandler xperiaNavigationChanged;

    /// <summary>
    /// Holds 1 for a matching device model and 0 otherwise, mirrored in PlayerPrefs under the same
    /// key.
    /// </summary>
    int SonyEricssonDevice;

    private AndroidJavaObject currentConfig;
    private AndroidJavaObject activity;
    private bool focusState = true;

    public void Awake () {
        INSTANCE = this;

        // Since && binds before ||, a model name containing Z1i matches on its own.
        if(SystemInfo.deviceModel.Contains("Sony Ericsson") && SystemInfo.deviceModel.Contains("R800") || SystemInfo.deviceModel.Contains("Z1i")) {
            PlayerPrefs.SetInt("SonyEricssonDevice", 1);
            SonyEricssonDevice = 1;
			print ("This is SonyEricssonDevice!");
        }
        else {
            PlayerPrefs.SetInt("SonyEricssonDevice", 0);
            SonyEricssonDevice = 0;
        }
    }
	
	// Use this for initialization
	public void Start () {
		using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			currentConfig = activity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration");
		}
		// Seeding from the real focus means the first Update reacts only to a later change.
		focusState = activity.Call<bool>("hasWindowFocus");
	}

	void AdjustTimeScale (float timeScale)
	{
		Time.timeScale = timeScale;
		// Physics steps scale with game time: at 1 the fixed step is 0.02 s, fifty per second; at
		// 0 physics stops with the game.
		Time.fixedDeltaTime = 0.02F * timeScale;
	}

	// Update is called once per frame
	void Update () {
        PowerVInput.PollPelreTorInput();

        // Android Back button for sony ericsson devices
        if(Input.GetKeyUp(KeyCode.Escape)) {
            if(xperiaDeviceBack != null) {
                xperiaDeviceBack();
            }
        }

        // If the device has live-in keys pushed into the screen area
        // we need to make sure that we still act as if we are focused
        // and in on-top mode, the rather than getting a onap pause event
        // when we should not get one...
        bool newFocusState = activity.Call<bool>("hasWindowFocus");
		if(focusState != newFocusState)
		{
			focusState = newFocusState;
            
            AudioListener.pause = !focusState;
			
            print ("Focus State has Changed -> " + focusState);

			if(focusState==true)
			{
				AdjustTimeScale(1f);
			}
			else
			{
				// Instead of a undefined or skewed event, 
                // we completely pause when not usin the screen
				AdjustTimeScale(0f);
				
			}
		}

		int padStatus;
        int navigationHidden;
		// On Android, navigationHidden is 1 when navigation keys are exposed and 2 when hidden, so
		// a connected controller forces 1. For example, navigationHidden 2 with CONNECTED true
		// gives padStatus 1.
		if(SonyEricssonDevice == 1) {
			navigationHidden = currentConfig.Get <int>("navigationHidden");
	        if(navigationHidden != 1 && PowerVInput.CONNECTED) {
	            padStatus = 1;
	        }
	        else {
	            padStatus = navigationHidden;
	        }
		}
		else {
			if(PowerVInput.CONNECTED) {
	            padStatus = 1;
	        } else if(!PowerVInput.CONNECTED && KeypadVisible) {
				padStatus = 2;
			}
	        else {
	            return;
	        }
		}
			
		
        if(padStatus == 1) {
			// The open and close events fire only on a change of visibility, not every frame.
			if(!KeypadVisible && xperiaPadOpened != null)
			{
				xperiaPadOpened();
			}
            KeypadVisible = true;
        }
        else if(padStatus == 2) {
			if(KeypadVisible && xperiaPadClosed != null)
			{
				xperiaPadClosed();
			}
			KeypadVisible = false;
        }
        else if(padStatus == 0) {
            KeypadVisible = false;
        }
		else
		{
			KeypadVisible = false;
		}

        if(KeypadVisible) {
            if(xperiaUpdate != null) {
                xperiaUpdate();
            }
            // Actions fire on release. PowerVInput reports UP for a single poll, since the next
            // poll moves that state back to undefined, so each release triggers one event.
            if(Input.GetKeyUp(KeyCode.LeftArrow) || PowerVInput.GetKeyUp(PowerVKeyCode.KEYCODE_DPAD_LEFT)) {
                ChangeNavigation(XperiaNavDirection.XperiaLeft);
            }
            if(Input.GetKeyUp(KeyCode.RightArrow) || PowerVInput.GetKeyUp(PowerVKeyCode.KEYCODE_DPAD_RIGHT)) {
                ChangeNavigation(XperiaNavDirection.XperiaRight);
            }
            if(Input.GetKeyUp(KeyCode.UpArrow) || PowerVInput.GetKeyUp(PowerVKeyCode.KEYCODE_DPAD_UP)) {
                ChangeNavigation(XperiaNavDirection.XperiaUp);
            }
            if(Input.GetKeyUp(KeyCode.DownArrow) || PowerVInput.GetKeyUp(PowerVKeyCode.KEYCODE_DPAD_DOWN)) {
                ChangeNavigation(XperiaNavDirection.XperiaDown);
            }
            if(Input.GetKeyUp("joystick button 0") || PowerVInput.GetKeyUp(PowerVKeyCode.KEYCODE_BUTTON_A)) {
                if(xperiaSelect != null) {
                    xperiaSelect();
                }
            }
            if(Input.GetKeyUp("joystick button 3") || PowerVInput.GetKeyUp(PowerVKeyCode.KEYCODE_BUTTON_B)) {
                if(xperiaReturn != null) {
                    xperiaReturn();
                }
            }
            if(Input.GetKeyUp(KeyCode.Menu)) {
                if(xperiaDeviceMenu != null) {
                    xperiaDeviceMenu();
                }
            }
            if(Input.GetKeyUp(KeyCode.Return) || PowerVInput.GetKeyUp(PowerVKeyCode.KEYCODE_BUTTON_START)) {
                if(xperiaPause != null) {
                    xperiaPause();
                }
            }
            if(Input.GetKeyUp(KeyCode.Pause) || PowerVInput.GetKeyUp(PowerVKeyCode.KEYCODE_BUTTON_SELECT)) {
                if(xperiaResume != null) {
                    xperiaResume();
                }
            }
        }
	}

    /// <summary>
    /// Raises xperiaNavigationChanged only when something is subscribed; with no listener the
    /// direction is dropped.
    /// </summary>
    public void ChangeNavigation(XperiaNavDirection dir) {
        if(xperiaNavigationChanged != null) {
            xperiaNavigationChanged(dir);
        }
    }

    public static Vector2 LeftStick {
        get { return GetStick(0, 0); }
    }

    /// <summary>
    /// Uses the first secondary touch whose x lies in a square band of width secondaryTouchHeight
    /// starting at zeroX, mapping it to -1..1 with y flipped; y itself is not range checked. With
    /// height 360 and zero (0,0), a touch at (270,90) gives (0.5, 0.5).
    /// </summary>
    static Vector2 GetStick (float zeroX, float zeroY) {

        if(AndroidInput.secondaryTouchEnabled && KeypadVisible) {

            int i = 0;
            for(; i < AndroidInput.touchCountSecondary; i++) {
                Touch touch = AndroidInput.GetSecondaryTouch(i);
                Vector2 pos = touch.position;

                // bottom corner to the right in landscape
                if(pos.x >= zeroX && pos.x <= zeroX + AndroidInput.secondaryTouchHeight) {
                        return new Vector2((pos.x - zeroX) / AndroidInput.secondaryTouchHeight * 2f - 1f, ((pos.y - zeroY) / AndroidInput.secondaryTouchHeight * 2f - 1f) * -1f);
                }
            }
        }
        // With no such touch, or the pad hidden, the stick rests at zero.
        return Vector2.zero;
    }
}
