/*
 * Runs a shop screen where the player buys experience bundles, an unlock-all bundle and two item
 * packs through in-app billing. Start finds child objects of the loaded prefab and wires each
 * RRUIButton to a handler on this script by method name. It also builds a navigation graph of
 * neighbouring buttons through AddNavButton. Each buy handler stores bundleIndex, tags an
 * analytics event and starts a purchase; the billing success event later reads bundleIndex to
 * label the sale and refreshes the profile text. Return and device-back delegates are subscribed
 * in OnEnable, swapped between OnBack and HideDetailView while an item's detail view is open, and
 * removed in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;


public class SkateShopHandler : UIController
{
	private GameObject profileGO;
	private GameObject buttonsGO;
	private GameObject overlayGO;

	private GameObject panelBuyExpGO;
	private GameObject panelItemGO;
	
	private PlayerProfile currentProfile;
	private SpriteText expText;
	private SpriteText buyNoteText;
	/// <summary>
	/// Count of item packs the arrow buttons cycle through. It keeps currentItemIndex in 0..1, and
	/// ShowShortview finds the matching ITEM_LIST children by the names "1" and "2".
	/// </summary>
	private int MAX_PACK_ITEM = 2;
	/// <summary>
	/// Indexed by bundleIndex, so the order must match the handlers: 0 to 3 come from the EXP
	/// buttons, 4 from unlimited, 5 and 6 from the two packs in OnPurchase, and 7 from unlock-all.
	/// </summary>
	private string[] bundleNames = new string[8]{"Buy 200 EXP", "Buy 500 EXP", "Buy 800 EXP",
												"Buy 1150 EXP", "Buy Unlimited", "Buy Package 1",
												"Buy Package 2", "Buy Unlock all"};
	/// <summary>
	/// Set just before each purchaseProduct call and read only when the success event arrives, so
	/// the sale label follows whichever buy handler ran last.
	/// </summary>
	private int bundleIndex;
	
	/// <summary>
	/// Zero-based pack index. OnPurchase buys BUNDEL5 for 0 and BUNDEL6 for any other value.
	/// </summary>
	private int currentItemIndex;
	private GameObject itemListGo;
	/// <summary>
	/// True from OnViewDetail until HideDetailView. While it is set, directional navigation is
	/// ignored and the select key closes the detail view.
	/// </summary>
	private bool detailViewOn = false;
	private GameObject overLayGO;
	
	//Input
	private string lastSelectedBundel = string.Empty;
	private bool startedTouch = false;
	private Vector2 touchStartPoint = new Vector2();
	private Vector2 touchEndPoint = new Vector2();
	/// <summary>
	/// Given in base-resolution pixels and scaled to the screen once in Start.
	/// </summary>
	private Rect swipeArea = new Rect(313f, 145f,144f, 100f);
	/// <summary>
	/// Child of ITEM_LIST for the current index, set by ShowShortview. OnViewDetail and
	/// HideDetailView act on it, so ShowShortview must run first; ConfigPurchaseItem does this
	/// during Start.
	/// </summary>
	private GameObject currentItem;
	
	/// <summary>
	/// The prefab names are assigned before base.Awake so the base class has them when it runs.
	/// </summary>
	public override void Awake()
	{
		prefab480  = "SKATE_SHOP_480"; 
		prefab960  = "SKATE_SHOP_960"; 
		prefab1024 = "SKATE_SHOP_1024"; 

		base.Awake();
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		
		// Fetched once. ConfigProfile, including the later re-run after a purchase, reads from
		// this same reference.
		currentProfile = PlayerProfileManager.GetInstance().GetCurrentProfile();
		
		// prefabGO comes from the base class. These lookups must precede the Config calls, and
		// panelItemGO must exist before ConfigButtons looks up the arrow buttons inside it.
		profileGO = Utils.FindChildByName(prefabGO, "PROFILE_INFO");
		buttonsGO = Utils.FindChildByName(prefabGO, "BUTTONS");	
		overlayGO = Utils.FindChildByName(prefabGO, "OVERLAY");
		
		panelBuyExpGO = Utils.FindChildByName(prefabGO, "PANEL_BUY_EXP");	
		panelItemGO = Utils.FindChildByName(prefabGO, "PANEL_PURCHASE");	
		
		
		ConfigProfile();
		ConfigButtons();
		ConfigBuyExp();
		ConfigPurchaseItem();
		
		//swipeArea		
		swipeArea.x *= CONST.WIDTH_RATIO;
		// Example: with WIDTH_RATIO 2, x grows from 313 to 626 and width from 144 to 288.
		swipeArea.y *= CONST.HEIGHT_RATIO;
		swipeArea.width *= CONST.WIDTH_RATIO;
		swipeArea.height *= CONST.HEIGHT_RATIO;
		// The purchase overlay starts hidden; ShowBuyOverLay reveals it.
		overlayGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
	}
	
	void ConfigProfile()
	{
		GameObject tempGameObject = null;
		SpriteText tempText = null;
		// Profile's name
		tempGameObject = Utils.FindChildByName(profileGO, "NAME");
		tempText = tempGameObject.GetComponent<SpriteText>();
		tempText.Text = "NAME: " + currentProfile.Name;
				
		tempGameObject = Utils.FindChildByName(profileGO, "PTS");
		expText = tempGameObject.GetComponent<SpriteText>();
		// Kept in a field; purchaseSucceededEvent rewrites it through a delayed ConfigProfile
		// call.
		expText.Text = currentProfile.ExpPoint.ToString() + " EXP";
	}
	
	/// <summary>
	/// Each button stores a target script and a method name as a string, so renaming a handler
	/// without updating its string breaks the button.
	/// </summary>
	void ConfigButtons()
	{
		GameObject tempButton = null;
		RRUIButton button = null;	
		
		tempButton = Utils.FindChildByName(buttonsGO, "BTN_BACK");
		GameObject navBack = tempButton;
		button = tempButton.GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnBack";
		
		tempButton = Utils.FindChildByName(buttonsGO, "BTN_100_EXP");
		GameObject btn100 = tempButton;
		button = tempButton.GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnBuy100";
		
		tempButton = Utils.FindChildByName(buttonsGO, "BTN_250_EXP");
		GameObject btn250 = tempButton;
		button = tempButton.GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnBuy250";
		
		tempButton = Utils.FindChildByName(buttonsGO, "BTN_500_EXP");
		GameObject btn500 = tempButton;
		button = tempButton.GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnBuy500";
		
		tempButton = Utils.FindChildByName(buttonsGO, "BTN_700_EXP");
		GameObject btn700 = tempButton;
		button = tempButton.GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnBuy700";
		
		tempButton = Utils.FindChildByName(buttonsGO, "BTN_UNLIM_EXP");
		GameObject btnUnlim = tempButton;
		button = tempButton.GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnBuyUnLim";
		
		tempButton = Utils.FindChildByName(buttonsGO, "BTN_UNLOCK_ALL");
		GameObject btnUnlockAll = tempButton;
		button = tempButton.GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnBuyUnlockAll";
		
		tempButton = Utils.FindChildByName(buttonsGO, "BTN_PURCHASE");
		GameObject btnPurchase = tempButton;
		button = tempButton.GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnPurchase";
		
		tempButton = Utils.FindChildByName(buttonsGO, "BTN_VIEW_DETAILS");
		GameObject btnViewDetail = tempButton;
		button = tempButton.GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnViewDetail";
		
		GameObject btnLeftArrow = Utils.FindChildByName(panelItemGO, "BTN_LEFT_ARROW");
		GameObject btnRightArrow = Utils.FindChildByName(panelItemGO, "BTN_RIGHT_ARROW");
		
		// Each call passes a button, four neighbouring buttons or null, and as its last argument
		// the handler name already wired to that button. OnChangeNavigation moves between
		// neighbours through GetNavigationObject.
		AddNavButton(btn100, null, btn250, null, btn500, "OnBuy100");
		AddNavButton(btn250, btn100, btnLeftArrow, null, btn700, "OnBuy250");
		AddNavButton(btn500, null, btn700, btn100, btnUnlim, "OnBuy500");
		AddNavButton(btn700, btn500, btnLeftArrow, btn250, btnUnlim, "OnBuy700");
		AddNavButton(btnUnlim, null, btnLeftArrow, btn500, btnUnlockAll, "OnBuyUnLim");
		AddNavButton(btnUnlockAll, null, btnViewDetail, btnUnlim, navBack, "OnBuyUnlockAll");
		AddNavButton(btnViewDetail, btnUnlockAll, btnPurchase, btnLeftArrow, navBack, "OnViewDetail");
		AddNavButton(btnPurchase, btnViewDetail, null, btnRightArrow, navBack, "OnPurchase");
		AddNavButton(navBack, null, null, btnUnlockAll, null, "OnBack");
		
		AddNavButton(btnLeftArrow, btn700, btnRightArrow, null, btnViewDetail, "OnLeftItem");
		AddNavButton(btnRightArrow, btnLeftArrow, null, null, btnPurchase, "OnRightItem");
		
	}
	
	void ConfigBuyExp()
	{
		GameObject tempGameObject = null;
		
		SpriteText tempText = null;
		
		tempGameObject = Utils.FindChildByName(panelBuyExpGO, "TEXT_EXP_ADD");
		buyNoteText = tempGameObject.GetComponent<SpriteText>();
		buyNoteText.SendMessage("Hide", true);
		
		tempGameObject = Utils.FindChildByName(panelBuyExpGO, "TEXT_TITLE");
		tempText = tempGameObject.GetComponent<SpriteText>();
		tempText.Text = EN_LANG.BUY_EXP_TITLE;
	}
	
	void ConfigPurchaseItem()
	{
		GameObject tempGameObject = null;
		RRUIButton tempButton = null;	
		
		SpriteText tempText = null;
		
		tempGameObject = Utils.FindChildByName(panelItemGO, "BTN_LEFT_ARROW");
		tempButton = tempGameObject.GetComponent<RRUIButton>();
		tempButton.scriptWithMethodToInvoke = this;
		tempButton.methodToInvoke = "OnLeftItem";
		
		tempGameObject = Utils.FindChildByName(panelItemGO, "BTN_RIGHT_ARROW");
		tempButton = tempGameObject.GetComponent<RRUIButton>();
		tempButton.scriptWithMethodToInvoke = this;
		tempButton.methodToInvoke = "OnRightItem";

		
		tempGameObject = Utils.FindChildByName(panelItemGO, "TEXT_TITLE");
		tempText = tempGameObject.GetComponent<SpriteText>();
		tempText.Text = EN_LANG.ITEM_PURCHASE_TITLE;
		
		itemListGo = Utils.FindChildByName(panelItemGO, "ITEM_LIST");
		
		// Sets currentItem so the pack view is valid before any detail view is opened.
		ShowShortview();
	}
	
	/// <summary>
	/// Ignored while a scene is loading. With a popup open, only a large info popup is dismissed
	/// and other popup types play the locked sound. Otherwise it loads the scene stored under
	/// KEY_PREV_SCENE, falling back to the main menu.
	/// </summary>
	public void OnBack()
	{
		if(isLoading)
		{
			return;
		}
		
		if(PopUpController.GetInstance().IsPopupActive())
		{
			if(PopUpController.GetInstance().currentPopUp == PopUpType.LARGE_INFO)
			{
				PopUpController.GetInstance().OnDone();
			}
			else
			{
				PlaySoundById(UISound.LOCKED_SOUND);
			}
		}
		else
		{
			PlaySoundById(UISound.BACK_SOUND);
			string previousScene = PlayerPrefs.GetString(CONST.KEY_PREV_SCENE, CONST.MAIN_MENU);
			StartCoroutine(LoadLevelByName(previousScene));
		}
		
	}

	/// <summary>
	/// purchaseProduct only starts the purchase. The result arrives later through
	/// purchaseSucceededEvent or purchaseFailedEvent.
	/// </summary>
	void OnBuy100()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		lastSelectedBundel = CONST.BUNDEL1;
		bundleIndex = 0;
		
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		attributes.Add("In-App_Clicked", "In-App_1_Clicked");

		LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", attributes);
		
		IABAndroid.purchaseProduct(lastSelectedBundel);
	}
	
	void OnBuy250()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		lastSelectedBundel = CONST.BUNDEL2;
		bundleIndex = 1;
		
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		attributes.Add("In-App_Clicked", "In-App_2_Clicked");

		LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", attributes);
		
		IABAndroid.purchaseProduct(lastSelectedBundel);
	}
	
	void OnBuy500()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		lastSelectedBundel = CONST.BUNDEL3;
		bundleIndex = 2;
		
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		attributes.Add("In-App_Clicked", "In-App_3_Clicked");

		LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", attributes);
		
		IABAndroid.purchaseProduct(lastSelectedBundel);
	}
	
	void OnBuy700()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		lastSelectedBundel = CONST.BUNDEL4;
		bundleIndex = 3;
		
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		attributes.Add("In-App_Clicked", "In-App_4_Clicked");

		LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", attributes);
		
		IABAndroid.purchaseProduct(lastSelectedBundel);
	}
	
	/// <summary>
	/// Uses BUNDEL7 and bundleIndex 4, which bundleNames labels as the unlimited bundle.
	/// </summary>
	void OnBuyUnLim()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		lastSelectedBundel = CONST.BUNDEL7;
		bundleIndex = 4;
		
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		attributes.Add("In-App_Clicked", "In-App_5_Clicked");
		LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", attributes);
		
		IABAndroid.purchaseProduct(lastSelectedBundel);
	}
	
	/// <summary>
	/// bundleIndex 7 makes a successful sale report the last entry of bundleNames.
	/// </summary>
	void OnBuyUnlockAll()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		lastSelectedBundel = CONST.BUNDEL8;
		bundleIndex = 7;
		
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		attributes.Add("In-App_Clicked", "In-App_5_Clicked");
		LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", attributes);
		
		IABAndroid.purchaseProduct(lastSelectedBundel);
	}
	
	/// <summary>
	/// Example: with currentItemIndex 1, bundleIndex becomes 6 and BUNDEL6 is purchased.
	/// </summary>
	void OnPurchase()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		
		if(currentItemIndex == 0)
		{
			bundleIndex = 5;
			
			Dictionary<string, string> attributes = new Dictionary<string, string>();
			attributes.Add("In-App_Clicked", "In-App_IndoorPark_Clicked");
			LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", attributes);

			lastSelectedBundel = CONST.BUNDEL5;
		}
		else
		{
			bundleIndex = 6;
			Dictionary<string, string> attributes = new Dictionary<string, string>();
			attributes.Add("In-App_Clicked", "In-App_VertRamp_Clicked");
			LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppClicked", attributes);
			
			lastSelectedBundel = CONST.BUNDEL6;
		}
		
		IABAndroid.purchaseProduct(lastSelectedBundel);
	}
	
	
	/// <summary>
	/// Rewires the SNAP_SHOT button to close the view, then shows every part of currentItem. The
	/// OnBack handlers are removed before HideDetailView is added, so one back press runs only one
	/// of the two.
	/// </summary>
	void OnViewDetail()
	{
		RRUIButton button;
		GameObject tempGameObject;
		
		tempGameObject = Utils.FindChildByName(currentItem, "DETAIL_VIEW");
		GameObject tempInnerGO = Utils.FindChildByName(tempGameObject, "SNAP_SHOT");
		button = tempInnerGO.GetComponent<RRUIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "HideDetailView";
		
		
		currentItem.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		PlaySoundById(UISound.CLICK_SOUND);
		
		detailViewOn = true;
		
		// Change Navigation
		RRXperiaController.xperiaReturn -= OnBack;
		RRXperiaController.xperiaDeviceBack -= OnBack;
		
		RRXperiaController.xperiaReturn += HideDetailView;
		RRXperiaController.xperiaDeviceBack += HideDetailView;
	}
	
	
	/// <summary>
	/// Locks input and schedules CleanUpShop after IAP_TIME_OUT. The overlay and the lock are then
	/// lifted at the timeout even if nothing else calls CleanUpShop.
	/// </summary>
	void ShowBuyOverLay()
	{
		overlayGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		RRUIManager.instance.LockInput();
		Invoke("CleanUpShop", CONST.IAP_TIME_OUT);
	}
	
	// For google's bug.
	void CleanUpShop()
	{
		// Cancels any pending timeout, so calling this directly before the timer fires does not
		// run it a second time.
		CancelInvoke("CleanUpShop");
		
		overlayGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		RRUIManager.instance.UnlockInput();
	}
	
	// Purchase Items
	void OnLeftItem()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		
		// Adding MAX_PACK_ITEM keeps the left operand non-negative, because C# % keeps the sign of
		// the dividend. Example: 0 gives (0 - 1 + 2) % 2 = 1.
		currentItemIndex = (currentItemIndex - 1 + MAX_PACK_ITEM) % MAX_PACK_ITEM;

		ShowShortview();
	}
	
	void OnRightItem()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		
		// Example: 1 gives (1 + 1) % 2 = 0, wrapping back to the first pack.
		currentItemIndex = (currentItemIndex + 1) % MAX_PACK_ITEM;
		
		ShowShortview();
	}
	
	/// <summary>
	/// Looks only at the first touch. It records where that touch began and clears startedTouch
	/// when the touch is cancelled.
	/// </summary>
	public override void Update ()
	{
		if(Input.touchCount > 0 )
		{
			Touch touch = Input.touches[0];
			// touch begins on screen
			if(touch.phase == TouchPhase.Began)
			{
				startedTouch = true;
				touchStartPoint = touch.position;				
			}
			
			// touch is cancelled
			if(touch.phase == TouchPhase.Canceled)
			{
				startedTouch = false;
			}
		}
	}
	
	void ShowShortview()
	{
		GameObject tempGameObject;
		
		// Hides everything under ITEM_LIST, then shows only the SHORT_VIEW of the selected pack.
		// Child names are one-based, so index 0 finds "1".
		itemListGo.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		currentItem = Utils.FindChildByName(itemListGo, (currentItemIndex+1).ToString()); //one-based
		tempGameObject = Utils.FindChildByName(currentItem, "SHORT_VIEW");
		tempGameObject.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Hides the whole item, lets ShowShortview bring back only its short view, and moves the back
	/// delegates from HideDetailView to OnBack.
	/// </summary>
	void HideDetailView()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		
		currentItem.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		ShowShortview();
		
		detailViewOn = false;
		
		// Change Nav back to original ones
		RRXperiaController.xperiaDeviceBack -= HideDetailView;
		RRXperiaController.xperiaReturn -= HideDetailView;
		RRXperiaController.xperiaReturn += OnBack;
		RRXperiaController.xperiaDeviceBack += OnBack;
	}
	
	
	/// <summary>
	/// Subscribes to static events, so each one needs a matching removal in OnDisable. A cancelled
	/// purchase goes to the same handler as a failure. If the keypad is already visible, navigation
	/// focus is set after half a second.
	/// </summary>
	void OnEnable()
	{
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;	
		IABAndroidManager.purchaseCancelledEvent += purchaseFailedEvent;
		
		RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
		RRXperiaController.xperiaPadOpened += OnGamePadOpen;
		RRXperiaController.xperiaPadClosed += OnGamePadClose;
		RRXperiaController.xperiaSelect += OnItemSelect;
		
		RRXperiaController.xperiaReturn += OnBack;
		RRXperiaController.xperiaDeviceBack += OnBack;
		
		if(RRXperiaController.KeypadVisible)
		{
			Invoke ("OnGamePadOpen", 0.5f);
		}
	}
	
	void OnDisable()
	{
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;	
		IABAndroidManager.purchaseCancelledEvent -= purchaseFailedEvent;
		
		RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;	
		RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed -= OnGamePadClose;
		RRXperiaController.xperiaSelect -= OnItemSelect;
		
		RRXperiaController.xperiaReturn -= OnBack;
		RRXperiaController.xperiaDeviceBack -= OnBack;
		// Both pairs are removed because which pair is attached depends on whether the detail view
		// was open when the object was disabled.
		RRXperiaController.xperiaReturn -= HideDetailView;
		RRXperiaController.xperiaDeviceBack -= HideDetailView;
	}
	
	/// <summary>
	/// navIndex and navButtonList come from the base class and choose the first highlighted button.
	/// Nothing happens while a popup is active.
	/// </summary>
	void OnGamePadOpen()
	{
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{
			currentNav = (UIButtonNavigation) navButtonList[navIndex];
			
			// set nav focus
			currentNav.owner.SendMessage("SetControlState", (int)BasicControlState.NAV);
		}
	}
	
	/// <summary>
	/// Puts the highlighted button back to the FOCUS state. It relies on currentNav having been set
	/// by an earlier OnGamePadOpen.
	/// </summary>
	void OnGamePadClose()
	{
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{
			// turn off nav
			currentNav.owner.SendMessage("SetControlState", (int)BasicControlState.FOCUS);
		}
	}
	
	/// <summary>
	/// While a detail view is open, select closes it. Otherwise the focused navigation entry's
	/// callback name is sent as a message to this object.
	/// </summary>
	void OnItemSelect()
	{
		print ("OnItemSelect -> currentNav.callBack");
		
		if(!PopUpController.GetInstance().IsPopupActive())
		{
			if(detailViewOn)
			{
				SendMessage("HideDetailView");
			}
			else
			{
				this.SendMessage(currentNav.callBack);
			}
		}
	}
	
	/// <summary>
	/// A null result means there is no neighbour in that direction, so focus stays where it is.
	/// </summary>
	void OnChangeNavigation(XperiaNavDirection direction)
	{
		// handle navigation
		if(navButtonList.Count > 0 &&  !PopUpController.GetInstance().IsPopupActive() && !detailViewOn)
		{
			UIButtonNavigation next = GetNavigationObject(currentNav.owner, direction);
			
			if(next != null)
			{
				// turn off current nav
				currentNav.owner.SendMessage("SetControlState", (int)BasicControlState.FOCUS);
				
				currentNav = next;
				
				// turn on new nav
				currentNav.owner.SendMessage("SetControlState", (int)BasicControlState.NAV);
			}
			else
			{
				
				print("OnChangeNavigation -> " + direction.ToString() + " no Nav!");
			}
		}
	}
	
	/// <summary>
	/// A false response shows the in-app error popup; a true response does nothing.
	/// </summary>
	void SyncWithResponse(bool response)
	{
		if(!response)
		{
			PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.IN_APP_ERROR, 
		                                             EN_LANG.WARNING_TEXT,
		                                             this, null);
		}
	}
	
	void purchaseSucceededEvent(string productId)
	{
		Debug.Log("purchaseSucceededEvent: " + productId);
		
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		// bundleNames[bundleIndex] names the bundle picked by the most recent buy handler, not the
		// productId received here.
		attributes.Add("In-App_Sales", bundleNames[bundleIndex]);
		LocalyticsAndroid.tagEventWithAttributes("SkateshopIn-AppSuccessful", attributes);
		
		// Reruns ConfigProfile after 0.5 seconds to refresh the name and EXP text.
		Invoke("ConfigProfile", 0.5f);
	}
	
	/// <summary>
	/// Called for both cancelled and failed purchases, and shows the same error popup as a false
	/// SyncWithResponse.
	/// </summary>
	void purchaseFailedEvent(string productId)
	{
		Debug.Log("purchaseFailedEvent: " + productId);
		
		PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.IN_APP_ERROR, 
		                                             EN_LANG.WARNING_TEXT,
		                                             this, null);
	}
}
