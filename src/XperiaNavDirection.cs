/// <summary>
/// The four gamepad directions that UIController.GetNavigationObject follows between buttons.
/// </summary>
public enum XperiaNavDirection
{
	XperiaLeft,
	XperiaRight,
	XperiaUp,
	XperiaDown
}
