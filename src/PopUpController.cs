using UnityEngine;

public enum PopUpType
{
	NONE,
	LARGE_INFO,
	LARGE_YES_NO,
	USER_NAME
}

/// <summary>
/// The one popup, kept across scenes: Prefabs/UI/POPUP with a title, a text and the OK or YES and NO
/// buttons, or the on-screen keyboard that takes the player's name.
/// </summary>
public class PopUpController : MonoBehaviour
{
	private static PopUpController instance;
	
	public PopUpType currentPopUp = PopUpType.NONE;
	private GameObject popupGO;
	private MonoBehaviour target;
	private string callBack;
	private string cancelCallBack;
	private TouchScreenKeyboard keyboard;
	
	public static PopUpController GetInstance()
	{
		if(instance == null)
		{
			instance = new GameObject("PopUpController").AddComponent<PopUpController>();
		}
		return instance;
	}
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		popupGO = Instantiate(Resources.Load("Prefabs/UI/POPUP")) as GameObject;
		popupGO.transform.parent = transform;
		
		// YES closes the popup and calls back, as OK does.
		SetButton("OK", "OnDone");
		SetButton("YES", "OnDone");
		SetButton("NO", "HidePopup");
		HidePopup();
	}
	
	void SetButton(string buttonName, string method)
	{
		RRUIButton button = Utils.FindChildByName(popupGO, buttonName).GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = method;
	}
	
	/// <summary>
	/// Shows the title and the named parts (the text, the buttons) and hides the rest.
	/// </summary>
	void Show(PopUpType type, string text, string title, MonoBehaviour target, string callBack, params string[] parts)
	{
		popupGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		currentPopUp = type;
		this.target = target;
		this.callBack = callBack;
		GameObject titleGO = Utils.FindChildByName(popupGO, "TITLE");
		titleGO.GetComponent<SpriteText>().Text = title;
		titleGO.SendMessage("Hide", false);
		Utils.FindChildByName(popupGO, "TEXT").GetComponent<SpriteText>().Text = text;
		foreach(string partName in parts)
		{
			Utils.FindChildByName(popupGO, partName).SendMessage("Hide", false);
		}
	}
	
	public void ShowLargeInfoPopup(string text, string title, MonoBehaviour target, string callBack)
	{
		Show(PopUpType.LARGE_INFO, text, title, target, callBack, "TEXT", "OK");
	}
	
	public void ShowLargeYesNoPopup(string text, string title, MonoBehaviour target, string callBack)
	{
		Show(PopUpType.LARGE_YES_NO, text, title, target, callBack, "TEXT", "YES", "NO");
	}
	
	public void TakeUserName(string title, MonoBehaviour target, string doneMethod)
	{
		TakeUserName(title, target, doneMethod, null, true);
	}
	
	/// <summary>
	/// Opens the on-screen keyboard: the typed text goes to doneMethod, a cancel calls cancelMethod.
	/// </summary>
	public void TakeUserName(string title, MonoBehaviour target, string doneMethod, string cancelMethod, bool autocorrection)
	{
		Show(PopUpType.USER_NAME, "", title, target, doneMethod);
		cancelCallBack = cancelMethod;
		keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, autocorrection);
	}
	
	public void HidePopup()
	{
		currentPopUp = PopUpType.NONE;
		keyboard = null;
		popupGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
	}
	
	public bool IsPopupActive()
	{
		return currentPopUp != PopUpType.NONE;
	}
	
	/// <summary>
	/// Hides the popup, then calls back when a callback was given.
	/// </summary>
	public void OnDone()
	{
		CloseAndCall(callBack, null);
	}
	
	void CloseAndCall(string method, object value)
	{
		MonoBehaviour caller = target;
		HidePopup();
		if(method != null)
		{
			caller.SendMessage(method, value);
		}
	}
	
	void Update()
	{
		if(keyboard == null)
		{
			return;
		}
		if(keyboard.wasCanceled)
		{
			CloseAndCall(cancelCallBack, null);
		}
		else if(keyboard.done)
		{
			CloseAndCall(callBack, keyboard.text);
		}
	}
}
