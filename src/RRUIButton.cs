using UnityEngine;

/// <summary>
/// The control states that SetControlState takes: FOCUS is the plain state, NAV the gamepad highlight.
/// </summary>
public enum BasicControlState
{
	FOCUS = 0,
	NAV = 1
}

/// <summary>
/// A button: a tap invokes methodToInvoke on scriptWithMethodToInvoke, unless input is locked or a
/// popup other than the one the button belongs to is up.
/// </summary>
public class RRUIButton : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public int controlState = (int)BasicControlState.FOCUS;
	private bool hidden = false;
	
	public void OnTap()
	{
		if(RRUIManager.instance.inputLocked)
		{
			return;
		}
		if(PopUpController.GetInstance().IsPopupActive() && scriptWithMethodToInvoke != PopUpController.GetInstance())
		{
			return;
		}
		scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
	}
	
	public void SetControlState(int state)
	{
		controlState = state;
	}
	
	public void Hide(bool hide)
	{
		hidden = hide;
	}
	
	public bool IsHidden()
	{
		return hidden;
	}
}
