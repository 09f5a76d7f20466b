/// <summary>
/// The gamepad's twelve keys; each value indexes PowerVInput's state list.
/// </summary>
public enum PowerVKeyCode
{
	KEYCODE_BUTTON_A = 0,
	KEYCODE_BUTTON_B = 1,
	KEYCODE_BUTTON_X = 2,
	KEYCODE_BUTTON_Y = 3,
	KEYCODE_BUTTON_START = 4,
	KEYCODE_BUTTON_SELECT = 5,
	KEYCODE_BUTTON_L1 = 6,
	KEYCODE_BUTTON_R1 = 7,
	KEYCODE_DPAD_UP = 8,
	KEYCODE_DPAD_DOWN = 9,
	KEYCODE_DPAD_LEFT = 10,
	KEYCODE_DPAD_RIGHT = 11
}
