using UnityEngine;
/// <summary>
/// Static bridge between the Java activity's polled gamepad fields and per-key states. One instance
/// must be in the scene, because its Start is what fetches the activity.
/// </summary>
public class PowerVInput : MonoBehaviour
{

	public static bool CONNECTED = false;
	public static bool PELRETOR_ACTIVE = false;
	/// <summary>
	/// Stays null until Start runs. PollPelreTorInput does nothing while it is null.
	/// </summary>
	static AndroidJavaObject mActivity;


	public static bool anykey {get; set;}

	public static float AXIS_Y = 0.0f;
	public static float AXIS_X = 0.0f;
	public static float AXIS_Z = 0.0f;

	/// <summary>
	/// One state per key, indexed by the integer value of PowerVKeyCode, so those values must stay
	/// within 0 to 11. Before Awake runs, every entry holds the enum's zero value.
	/// </summary>
	private static PowerVKeyState[] inputList = new PowerVKeyState[12];

	public void Awake ()
	{
		/*	FIRST
			NAME THE GAMEOBJECT THAT THIS SCRIPT IS
			ATTACHED TO THE SAME NAME AS THE CLASSNAME.
			FOR THIS, THE GO'S NAME HAS BEEN SET TO
			PowerVInput. SECOND, WE MAKE SURE IT
			PERSISTS AND NEVER GETS DESTROYED.
		*/
		name = GetType ().ToString ();
		DontDestroyOnLoad (this);

		/*	LASTLY, WE TAKE ALL THE ELEMENTS OF THE
		 *	INPUT LIST AND SET THE INITIAL VALUES TO UNDEFINE
		 */
		inputList [0] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [1] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [2] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [3] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [4] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [5] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [6] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [7] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [8] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [9] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [10] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList [11] = PowerVKeyState.POWERV_KEY_UNDEFINE;	
	}

	public void Start()
	{
		/*	OBTAIN THE UNITY ACTIVITY THAT		    
		 *	WE ARE IN. THEN, SET THE PLUGIN
		 *	BOOL TO TRUE, INDICATING THAT I/P
		 *	IS READY FOR POLLING
		 */
		using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
					mActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");
					PELRETOR_ACTIVE = true;
		}
	}

	/******************

    - BEHAVIORAL DEFINITIONS FOR POLLING -

     *  THE DEVICE PUSHING TO THE
     *  PHONE OR TABLET HAS SOME
     *  SPECIFIC BEHAVIOR. WE WRITE
     *  HELPER METHODS HERE TO ADD
     *  BEHAVIOR IN HOW THIS CONTROLER
     *  SHOULD EMULATE BEHAVIOR.
    ******************/
	public static bool GetKey(PowerVKeyCode keyCode)
	{
		if(inputList[(int)keyCode] == PowerVKeyState.POWERV_KEY_HOLD)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// True for the one poll in which the key was released after being held.
	/// </summary>
	public static bool GetKeyUp(PowerVKeyCode keyCode)
	{
		if(inputList[(int)keyCode] == PowerVKeyState.POWERV_KEY_UP)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static bool GetKeyDown(PowerVKeyCode keyCode)
	{
		if(inputList[(int)keyCode] == PowerVKeyState.POWERV_KEY_DOWN)
		{
			return true;
		}
		else
		{
			return false;
		}
	}


	/// <summary>
	/// Value 0 means pressed and 1 released. Readings 0,0,0,1,1 over five polls give DOWN, HOLD,
	/// HOLD, UP, UNDEFINE, so DOWN and UP each last one poll. Any other pairing resets to UNDEFINE,
	/// including a release right after DOWN or a value other than 0 or 1.
	/// </summary>
	public static void ProcessInput(PowerVKeyCode key, int value) 
	{
		/*
			THIS IS THE MAIN "DISPATCH" HELPER METHOD.
			THIS TAKES IN KEYCODE AND A VALUE, WHICH
			CAN BE 0 OR 1, WHICH ARE TRANSLATED TO 0
			INDICATING PRESSED OR 1 INDICATING RELEASED
		*/
		if(value == Controller.ACTION_DOWN && inputList[(int)key] == PowerVKeyState.POWERV_KEY_DOWN)
		{
			inputList[(int)key] = PowerVKeyState.POWERV_KEY_HOLD;
		} 
		else if (value == Controller.ACTION_DOWN && inputList[(int)key] == PowerVKeyState.POWERV_KEY_UNDEFINE)
		{
			inputList[(int)key] = PowerVKeyState.POWERV_KEY_DOWN;
		}
		else if (value == Controller.ACTION_UP && inputList[(int)key] == PowerVKeyState.POWERV_KEY_HOLD)
		{
			inputList[(int)key] = PowerVKeyState.POWERV_KEY_UP;
		} 
		else if (inputList[(int)key] == PowerVKeyState.POWERV_KEY_HOLD && value == Controller.ACTION_DOWN)
		{
			inputList[(int)key] = PowerVKeyState.POWERV_KEY_HOLD;
		}
		else
		{
			inputList[(int)key] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		}	
	}

	public static void PollPelreTorInput()
	{
		if(null != mActivity)
		{
			mActivity.Call("poll");

			int connected = mActivity.Get<int> ("mConnection");
			if(Controller.ACTION_CONNECTED == connected)
			{
				CONNECTED = true;
			} else {
				CONNECTED = false;
			}

			// While disconnected, the key states, axes and anykey keep what they held at the last
			// connected poll.
			if(!CONNECTED)
			{
				return;
			}

			int mButtonA = mActivity.Get<int> ("mButtonA");
			int mButtonB = mActivity.Get<int> ("mButtonB");
			int mButtonX = mActivity.Get<int> ("mButtonX");
			int mButtonY = mActivity.Get<int> ("mButtonY");
			int mButtonStart = mActivity.Get<int> ("mButtonStart");
			int mButtonSelect = mActivity.Get<int> ("mButtonSelect");
			int mButtonL1 = mActivity.Get<int> ("mButtonL1");
			int mButtonR1 = mActivity.Get<int> ("mButtonR1");
			int mPadUp = mActivity.Get<int> ("mPadUp");
			int mPadDown = mActivity.Get<int> ("mPadDown");
			int mPadLeft = mActivity.Get<int> ("mPadLeft");
			int mPadRight = mActivity.Get<int> ("mPadRight");




			AXIS_X = mActivity.Get<float>("mAxisX");
			AXIS_Y = mActivity.Get<float>("mAxisY");
			AXIS_Z = mActivity.Get<float>("mAxisZ");

			ProcessInput (PowerVKeyCode.KEYCODE_BUTTON_A, mButtonA);
			ProcessInput (PowerVKeyCode.KEYCODE_BUTTON_B, mButtonB);
			ProcessInput (PowerVKeyCode.KEYCODE_BUTTON_X, mButtonX);
			ProcessInput (PowerVKeyCode.KEYCODE_BUTTON_Y, mButtonY);
			ProcessInput (PowerVKeyCode.KEYCODE_BUTTON_START, mButtonStart);
			ProcessInput (PowerVKeyCode.KEYCODE_BUTTON_SELECT, mButtonSelect);
			ProcessInput (PowerVKeyCode.KEYCODE_BUTTON_L1, mButtonL1);
			ProcessInput (PowerVKeyCode.KEYCODE_BUTTON_R1, mButtonR1);
			ProcessInput (PowerVKeyCode.KEYCODE_DPAD_UP, mPadUp);
			ProcessInput (PowerVKeyCode.KEYCODE_DPAD_DOWN, mPadDown);
			ProcessInput (PowerVKeyCode.KEYCODE_DPAD_LEFT, mPadLeft);
			ProcessInput (PowerVKeyCode.KEYCODE_DPAD_RIGHT, mPadRight);

			// A zero reading is a pressed button, so anykey is true while any of the twelve keys
			// is down.
			if(mButtonA == Controller.ACTION_DOWN || mButtonB == Controller.ACTION_DOWN || mButtonX == Controller.ACTION_DOWN || mButtonY == Controller.ACTION_DOWN ||
		    mButtonStart == Controller.ACTION_DOWN || mButtonSelect == Controller.ACTION_DOWN || mButtonL1 == Controller.ACTION_DOWN || mButtonR1 == Controller.ACTION_DOWN ||
			mPadUp == Controller.ACTION_DOWN || mPadDown == Controller.ACTION_DOWN || mPadLeft == Controller.ACTION_DOWN || mPadRight == Controller.ACTION_DOWN)
			{
				anykey = true;
			}
			else
			{
				anykey = false;
			}
		}
	}

	/// <summary>
	/// Marks the device connected and feeds only the four arrow keys through ProcessInput.
	/// </summary>
	public static void PollTest()
	{
		CONNECTED = true;
		int mPadUp, mPadDown, mPadLeft, mPadRight;
		mPadUp = Input.GetKey(KeyCode.UpArrow) ? Controller.ACTION_DOWN : Controller.ACTION_UP;
		mPadDown = Input.GetKey(KeyCode.DownArrow) ? Controller.ACTION_DOWN : Controller.ACTION_UP;
		mPadLeft = Input.GetKey(KeyCode.LeftArrow) ? Controller.ACTION_DOWN : Controller.ACTION_UP;
		mPadRight = Input.GetKey(KeyCode.RightArrow) ? Controller.ACTION_DOWN : Controller.ACTION_UP;

		ProcessInput (PowerVKeyCode.KEYCODE_DPAD_UP, mPadUp);
		ProcessInput (PowerVKeyCode.KEYCODE_DPAD_DOWN, mPadDown);
		ProcessInput (PowerVKeyCode.KEYCODE_DPAD_LEFT, mPadLeft);
		ProcessInput (PowerVKeyCode.KEYCODE_DPAD_RIGHT, mPadRight);
	}

	private class Controller {
		/// <summary>
		/// Pressed is 0 and released 1, the same values ProcessInput expects.
		/// </summary>
		public const int ACTION_DOWN = 0;
		public const int ACTION_UP = 1;
		
		public const int ACTION_FALSE = 0;
		public const int ACTION_TRUE = 1;

		public const int ACTION_DISCONNECTED = 0;
		public const int ACTION_CONNECTED = 1;
		public const int ACTION_CONNECTING = 2;
	}
}
