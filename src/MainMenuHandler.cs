/*
 * Builds the main menu. Awake names the resolution prefabs before the base class runs. Start
 * slides each element in from an offset, binds buttons to handler methods by name, asks a fresh
 * install for a player name and links the buttons into a navigation chain for the gamepad. Button
 * handlers play a sound and start a level load. The mode buttons first tag an analytics event and
 * set the global game mode. OnEnable and OnDisable attach and detach the Xperia controller events
 * that move the NAV highlight between buttons and trigger its handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuHandler : UIController
{
	/// <summary>
	/// Every tween here uses baseDelay + delayDt*0, so each one lasts 0.35 seconds.
	/// </summary>
	float baseDelay = 0.35f;
	float delayDt = 0.10f;
	
	// Use this for initialization
	public override void Awake ()
	{
		
		// These names must be assigned before base.Awake() runs so they are in place when the base
		// class executes.
		prefab480 = "MAIN_MENU_480";
		prefab960 = "MAIN_MENU_960";
		prefab1024 = "MAIN_MENU_1024";
		base.Awake();
		
	}
	
	// Use this for initialization
	public override void Start ()
	{
		// base.Start() runs before any child lookup in prefabGO below.
		base.Start();
		
		//Black Top bar
		GameObject targetGO = Utils.FindChildByName(prefabGO, "BLACK_TOP_BAR");
		// The bar starts 10 units above its layout spot and moves linearly back to local y = 0 in
		// 0.35 s. The logo below starts at y = 20 and springs back over 0.5 s.
		targetGO.transform.localPosition = new Vector3(0,10,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO,iTween.Hash ("y",0,"islocal",true,"time", baseDelay + delayDt*0, "easeType", "linear"));
		
		//LOGO 
		targetGO = Utils.FindChildByName(prefabGO, "LOGO");
		targetGO .transform.localPosition = new Vector3(0,20,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO ,iTween.Hash ("y",0,"islocal",true,"time", 0.5, "easeType", "spring"));
		
		//Black Bottom bar
		targetGO = Utils.FindChildByName(prefabGO, "BLACK_BOTTOM_BAR");
		targetGO.transform.localPosition = new Vector3(0,-10,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO,iTween.Hash ("y",0,"islocal",true,"time", baseDelay + delayDt*0, "easeType", "linear"));
		
		//Mike V cut
		targetGO = Utils.FindChildByName(prefabGO, "MIKE_V_CUT");
		targetGO.transform.localPosition = new Vector3(-20,0,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO ,iTween.Hash ("x",0,"islocal",true,"time", baseDelay + delayDt*0, "easeType", "linear"));
		
		//Exit
		targetGO = Utils.FindChildByName(prefabGO, "EXIT_GAME");
		// exitGO and the other captured objects are reused below to build the navigation chain.
		GameObject exitGO = targetGO;
		RRUIButton targetButton = targetGO.GetComponent<RRUIButton>();
		targetButton.scriptWithMethodToInvoke = this;
		// The button calls back by method name, so this string must match a method of this class
		// exactly.
		targetButton.methodToInvoke = "OnExitGame";
		targetGO.transform.localPosition = new Vector3(-20,0,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO,iTween.Hash ("x",0,"islocal",true,"time", baseDelay + delayDt*0, "easeType", "linear"));
		
		//MUSIC NOTE
		targetGO = Utils.FindChildByName(prefabGO, "MUSIC_NOTE");
		
		//Career
		targetGO = Utils.FindChildByName(prefabGO, "CAREER");
		GameObject careerGO = targetGO;
		targetButton = targetGO.GetComponent<RRUIButton>();
		targetButton.scriptWithMethodToInvoke = this;
		targetButton .methodToInvoke = "OnCareer";
		targetGO.transform.localPosition = new Vector3(20,0,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO,iTween.Hash ("x",0,"islocal",true,"time", baseDelay + delayDt*0, "easeType", "linear"));
		
		//Free Skate 
		targetGO = Utils.FindChildByName(prefabGO, "FREE_SKATE");
		GameObject freeSkateGO = targetGO;
		targetButton = targetGO.GetComponent<RRUIButton>();
		targetButton.scriptWithMethodToInvoke = this;
		targetButton .methodToInvoke = "OnFreeSkate";
		targetGO.transform.localPosition = new Vector3(20,0,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO,iTween.Hash ("x",0,"islocal",true,"time", baseDelay + delayDt*0, "easeType", "linear"));
		
		//High Score 
		targetGO = Utils.FindChildByName(prefabGO, "HIGH_SCORE");
		GameObject leaderBoardGO = targetGO;
		targetButton = targetGO.GetComponent<RRUIButton>();
		targetButton.scriptWithMethodToInvoke = this;
		targetButton .methodToInvoke = "OnLeaderBoard";
		targetGO.transform.localPosition = new Vector3(20,0,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO ,iTween.Hash ("x",0,"islocal",true,"time", baseDelay + delayDt*0, "easeType", "linear"));
		
		//SkateShop
		targetGO = Utils.FindChildByName(prefabGO, "BUY_POINT");
		GameObject skateShopGO = targetGO;
		targetButton = targetGO.GetComponent<RRUIButton>();
		targetButton.scriptWithMethodToInvoke = this;
		targetButton.methodToInvoke = "OnSkateShop";
		targetGO.transform.localPosition = new Vector3(20,0,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO ,iTween.Hash ("x",0,"islocal",true,"time", baseDelay + delayDt*0, "easeType", "linear"));
		
		//Option
		targetGO = Utils.FindChildByName(prefabGO, "OPTIONS");
		GameObject optionsGO = targetGO;
		targetButton = targetGO.GetComponent<RRUIButton>();
		targetButton.scriptWithMethodToInvoke = this;
		// The string must keep the method's spelling, OnOptionManu, or the button finds no
		// handler.
		targetButton.methodToInvoke = "OnOptionManu";
		targetGO.transform.localPosition = new Vector3(20,0,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO,iTween.Hash ("x",0,"islocal",true,"time", baseDelay + delayDt*0, "easeType", "linear"));
		
		//Copyright
		targetGO = Utils.FindChildByName(prefabGO, "COPYRIGHT");
		targetGO.transform.localPosition = new Vector3(20,0,targetGO.transform.localPosition.z);
		iTween.MoveTo(targetGO,iTween.Hash ("x",0,"islocal",true,"time", baseDelay + delayDt*0, "easeType", "linear"));
		
		//FreshInstall? PromptName
		PlayerProfile currentProfile = PlayerProfileManager.GetInstance().GetCurrentProfile();
		
		// With no current profile the install is treated as fresh. The name prompt calls
		// OnKeyboardDone with the entered text.
		if(currentProfile == null)
		{
			Utils.FreshInstall();
			
			//The are no profile therefore is a new instalation!!
			PopUpController.GetInstance().TakeUserName("NAME",this,"OnKeyboardDone");
		}
		else
		{
			Debug.Log ("iPhoneUtils.isApplicationGenuineAvailable: "+ iPhoneUtils.isApplicationGenuineAvailable);
			// The license check runs only when CONST.CHECK_LICENSE is set.
			if(CONST.CHECK_LICENSE)
			{
				CheckValidity();
			}
		}
		
		//Play Music
		UISoundController.GetInstance().PlayUIMusic();
		
		// The five menu buttons form a chain. Each links to the previous button in the fourth slot
		// and to the next in the fifth. All of them link to Exit in the second slot. Exit links
		// only to Options in the third slot. The last argument is the handler name that
		// OnItemSelect later sends for the highlighted button.
		this.AddNavButton(careerGO,exitGO,null,null,freeSkateGO,"OnCareer");
		this.AddNavButton(freeSkateGO,exitGO,null,careerGO,skateShopGO,"OnFreeSkate");
		this.AddNavButton(skateShopGO,exitGO,null,freeSkateGO,leaderBoardGO,"OnSkateShop");
		this.AddNavButton(leaderBoardGO,exitGO,null,skateShopGO,optionsGO,"OnLeaderBoard");
		this.AddNavButton(optionsGO,exitGO,null,leaderBoardGO,null,"OnOptionManu");
		this.AddNavButton(exitGO,null,optionsGO,null,null,"OnExitGame");
		
		if(RRXperiaController.KeypadVisible)//just given a delay to allow all RRButtons to get there correct AABB
		{
			Invoke("OnGamePadOpen",0.5f);
		}
		
	}
	
	void CheckValidity()
	{
		bool valid = Utils.IsValidApp();
		Debug.Log("App Validity: "+ valid);
		if(valid == false)
		{
			// When the app fails validation, the popup's callback OnGotoMarket opens the store
			// page and then exits.
			PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.INVALID_APP, EN_LANG.WARNING_TEXT, this, "OnGotoMarket");
		}
	}
	
	void OnGotoMarket()
	{
		Application.OpenURL("https://market.android.com/details?id=com.example.skateapp");
		OnExit();
	}
	
	void OnExit()
	{
		PopUpController.GetInstance().HidePopup();
		// Killing the process ends the app at once, so nothing after this line runs.
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
	
	void OnXperiaExit()
	{
	}
	
	void OnKeyboardDone(string str)
	{
		// The name is passed through ValidateName first. If CreateNewProfile returns null, the
		// same prompt is shown again with the same callback, so it repeats until a profile exists.
		str = Utils.ValidateName(str);
		PlayerProfile newProfile = PlayerProfileManager.GetInstance().CreateNewProfile(str , 0);
		if(newProfile == null)
		{
			PopUpController.GetInstance().TakeUserName("NAME",this,"OnKeyboardDone");
		}
		else
		{
			IABAndroid.restoreTransactions();
		}
	}
	
	void OnKeyboardCancel()
	{
		// Cancelling reopens the prompt with this method as its cancel callback, so the prompt
		// keeps returning until a name is entered.
		PopUpController.GetInstance().TakeUserName("NAME",this,"OnKeyboardDone","OnKeyboardCancel",false);
	}
	
	void OnCareer()
	{
		// Returns early while a load is flagged, so a second press does not start another
		// LoadLevelByName coroutine.
		if(isLoading) return;
		
		////-----Localytics Tag: Store favourite Skateboard Mode by Event-----////
		
		Dictionary<string, string> localyticsCareerAttributes = new Dictionary<string, string>();
		localyticsCareerAttributes.Add("SkateboardModesUsed", "Career_Mode");
		
		LocalyticsAndroid.tagEventWithAttributes("FavoriteSkateboardMode", localyticsCareerAttributes);
		
		PlaySoundById(UISound.CONTINUE_SOUND);
		// GAME_MODE is set before the load starts. Career and Free Skate both continue to the same
		// character-select scene and differ only in this value.
		CONST.GAME_MODE = GameMode.Career;
		
		//First go to the SelectCharacter menu
		StartCoroutine(LoadLevelByName(CONST.CHARA_MOD));
		
	}
	
	void OnFreeSkate()
	{
		if(isLoading) return;
		
		////-----Localytics Tag: Store favourite Skateboard Mode by Event-----////
		
		Dictionary<string, string> localyticsFreeSkateAttributes = new Dictionary<string, string>();
		localyticsFreeSkateAttributes.Add("SkateboardModesUsed", "FreeSkate_Mode");
		
		LocalyticsAndroid.tagEventWithAttributes("FavoriteSkateboardMode", localyticsFreeSkateAttributes);
		
		PlaySoundById(UISound.CONTINUE_SOUND);
		CONST.GAME_MODE = GameMode.FreeSkate;
		
		//First go to the SelectCharacter menu
		StartCoroutine(LoadLevelByName(CONST.CHARA_MOD));
	}
	
	void OnOptionManu()
	{
		if(isLoading) return;
		PlaySoundById(UISound.CONTINUE_SOUND);
		StartCoroutine(LoadLevelByName(CONST.OPTION_MENU));
		
	}
	
	void OnSkateShop()
	{
		if(isLoading) return;
		PlaySoundById(UISound.CONTINUE_SOUND);
		StartCoroutine(LoadLevelByName(CONST.SKATE_SHOP));
		
	}
	
	void OnExitGame()
	{
		// This method also handles the device back button. The popup check keeps repeated presses
		// from stacking a second quit prompt. OnExit is the callback passed for the quit
		// confirmation.
		if(!PopUpController.GetInstance().IsPopupActive())
		{
			PlaySoundById(UISound.CONTINUE_SOUND);
			PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.QUIT_APP, EN_LANG.WARNING_TEXT, this, "OnExit");
		}
		
	}
	
	void OnLeaderBoard()
	{
		if(isLoading) return;
		PlaySoundById(UISound.CONTINUE_SOUND);
		StartCoroutine(LoadLevelByName(CONST.LEADER_BOARD));
	}
	
	void OnEnable()
	{
		// The events are reached through the class, so they are static. Each subscription is
		// removed in OnDisable so they do not keep calling this handler after it is disabled.
		RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
		RRXperiaController.xperiaPadOpened += OnGamePadOpen;
		RRXperiaController.xperiaPadClosed += OnGamePadClose;
		RRXperiaController.xperiaSelect += OnItemSelect;
		RRXperiaController.xperiaDeviceBack += OnExitGame;
	}
	
	void OnDisable()
	{
		RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;
		RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed -= OnGamePadClose;
		RRXperiaController.xperiaSelect -= OnItemSelect;
		RRXperiaController.xperiaDeviceBack -= OnExitGame;
	}
	
	void OnXperiaUpdate()
	{
	}
	
	void OnGamePadOpen()
	{
		if(navButtonList.Count > 0)
		{
			Debug.Log ("navButtonList.Count -> "+ navButtonList.Count);
			// navIndex picks the initially highlighted button; NAV highlights it and FOCUS clears
			// it.
			currentNav = (UIButtonNavigation)navButtonList[navIndex];
			currentNav.owner.SendMessage("SetControlState",(int)BasicControlState.NAV);
		}
	}
	
	void OnGamePadClose()
	{
		if(navButtonList.Count > 0)
		{
			// Returning the highlighted button to FOCUS clears the NAV highlight when the pad
			// closes.
			currentNav.owner.SendMessage("SetControlState",(int)BasicControlState.FOCUS);
		}
	}
	
	void OnItemSelect()
	{
		if(currentNav != null && !PopUpController.GetInstance().IsPopupActive())
		{
			//we dont send the message to the owner, because them sometinmes if invokes can be called while the pop up is still active
			this.SendMessage(currentNav.callBack);
		}
	}
	
	void OnChangeNavigation(XperiaNavDirection direction)
	{
		if(currentNav != null && navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{
			// A null result means no neighbour in that direction, as with the null fifth slot of
			// Options. The highlight then stays where it is and the miss is logged.
			UIButtonNavigation navObj = GetNavigationObject(currentNav.owner,direction);
			if(navObj != null)
			{
				currentNav.owner.SendMessage("SetControlState",(int)BasicControlState.FOCUS);
				currentNav = navObj;
				currentNav.owner.SendMessage("SetControlState",(int)BasicControlState.NAV);
			}
			else
			{
				Debug.Log ("OnChangeNavigation -> "+ direction.ToString()+ " no Nav!");
			}	
		}
	}
}
