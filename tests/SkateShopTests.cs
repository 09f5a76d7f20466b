/*
 * Tests the skate shop scene by feeding scripted commands and checking the text they return: the
 * profile and panel titles, the billing request behind each buy button, the pack arrows and detail
 * view, back-key handling and gamepad movement. Every test first enters the shop through OpenShop.
 * Most assertions search the string returned by Run("show") or by the commands themselves.
 */
using UnityEngine;
using Xunit;

public class SkateShopTests : GameTest
{
	/// <summary>
	/// Extra commands run only after the shop scene is confirmed loaded, so a failed entry fails
	/// here and not in a later assertion.
	/// </summary>
	private void OpenShop(params string[] commands)
	{
		StartNamed("tap BUY_POINT", "wait 0.2");
		Assert.Equal(CONST.SKATE_SHOP, Application.loadedLevelName);
		Run(commands);
	}

	[Fact]
	public void TheShopShowsTheProfileAndTitlesWithOnlyPackOnesShortView()
	{
		OpenShop();
		string shown = Run("show");
		Assert.Contains("PROFILE_INFO/NAME \"NAME: Tony\"", shown);
		Assert.Contains("PROFILE_INFO/PTS \"0 EXP\"", shown);
		Assert.Contains("PANEL_BUY_EXP/TEXT_TITLE \"" + EN_LANG.BUY_EXP_TITLE + "\"", shown);
		Assert.Contains("PANEL_PURCHASE/TEXT_TITLE \"" + EN_LANG.ITEM_PURCHASE_TITLE + "\"", shown);
		Assert.Contains("ITEM_LIST/1/SHORT_VIEW", shown);
		Assert.DoesNotContain("TEXT_EXP_ADD", shown);
		Assert.DoesNotContain("OVERLAY", shown);
		Assert.DoesNotContain("DETAIL_VIEW", shown);
		Assert.DoesNotContain("ITEM_LIST/2", shown);
	}

	[Fact]
	public void EachBuyButtonAsksBillingForItsProductAndUnpaidShowsTheError()
	{
		OpenShop();
		// Each row holds a button name, the click label expected in the log, and the product id
		// expected at billing. The last two rows expect the same click label but different
		// products.
		string[][] buttons = new string[][] {
			new string[] { "BTN_100_EXP", "In-App_1_Clicked", CONST.BUNDEL1 },
			new string[] { "BTN_250_EXP", "In-App_2_Clicked", CONST.BUNDEL2 },
			new string[] { "BTN_500_EXP", "In-App_3_Clicked", CONST.BUNDEL3 },
			new string[] { "BTN_700_EXP", "In-App_4_Clicked", CONST.BUNDEL4 },
			new string[] { "BTN_UNLIM_EXP", "In-App_5_Clicked", CONST.BUNDEL7 },
			new string[] { "BTN_UNLOCK_ALL", "In-App_5_Clicked", CONST.BUNDEL8 } };
		foreach(string[] button in buttons)
		{
			string output = Run("tap " + button[0]);
			Assert.Contains("AudioSource plays CLICK_SOUND", output);
			Assert.Contains("SkateshopIn-AppClicked In-App_Clicked=" + button[1], output);
			Assert.Contains("IABAndroid.purchaseProduct: " + button[2], output);
			Assert.Equal(PopUpType.LARGE_INFO, Popup.currentPopUp);
			Assert.Equal(EN_LANG.IN_APP_ERROR, Find("TEXT").GetComponent<SpriteText>().Text);

			// Back closes an info popup and stays in the shop.
			Run("key Escape", "wait 0.2");
			Assert.False(Popup.IsPopupActive());
			Assert.Equal(CONST.SKATE_SHOP, Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheArrowsWrapOverThePacksAndPurchaseAsksForTheShownOne()
	{
		// From pack 1 the left arrow goes to pack 2. The Escape after each purchase tap closes the
		// error popup so the next tap reaches the shop.
		OpenShop("tap BTN_LEFT_ARROW");
		Assert.Contains("ITEM_LIST/2/SHORT_VIEW", Run("show"));
		Assert.Contains("IABAndroid.purchaseProduct: " + CONST.BUNDEL6, Run("tap BTN_PURCHASE", "key Escape"));

		string shown = Run("tap BTN_RIGHT_ARROW", "show");
		Assert.Contains("ITEM_LIST/1/SHORT_VIEW", shown);
		Assert.DoesNotContain("ITEM_LIST/2", shown);
		// Pack 1's purchase is checked through its logged click label rather than a product id.
		Assert.Contains("In-App_Clicked=In-App_IndoorPark_Clicked", Run("tap BTN_PURCHASE", "key Escape"));
	}

	[Fact]
	public void ViewDetailsShowsThePacksDetailAndSnapshotUntilSnapshotOrBack()
	{
		OpenShop("tap BTN_VIEW_DETAILS");
		string shown = Run("show");
		Assert.Contains("ITEM_LIST/1/DETAIL_VIEW/SNAP_SHOT", shown);
		Assert.Contains("ITEM_LIST/1/SHORT_VIEW", shown);

		// Tapping the snapshot alone is enough to close the detail view.
		Assert.DoesNotContain("DETAIL_VIEW", Run("tap SNAP_SHOT", "show"));

		// With the detail view open, the first Escape only closes it and the shop stays loaded.
		Run("tap BTN_VIEW_DETAILS", "key Escape", "wait 0.2");
		Assert.DoesNotContain("DETAIL_VIEW", Run("show"));
		Assert.Equal(CONST.SKATE_SHOP, Application.loadedLevelName);

		// With the detail view gone, back leaves the shop again.
		Run("key Escape", "wait 0.2");
		Assert.Equal(CONST.MAIN_MENU, Application.loadedLevelName);
	}

	[Fact]
	public void LeavingByTheBackButtonWithTheDetailViewOpenLeavesNoHandlerOnTheShop()
	{
		// There is no assertion after this Escape, so the test passes as long as that key press in
		// the main menu does not throw.
		OpenShop("tap BTN_VIEW_DETAILS", "tap BTN_BACK", "wait 0.2");
		Assert.Equal(CONST.MAIN_MENU, Application.loadedLevelName);
		Run("key Escape", "wait 0.2");
	}

	[Fact]
	public void APaidPurchaseNamesTheLastBundleAndRebuildsTheProfileText()
	{
		OpenShop("tap BTN_250_EXP", "key Escape");
		SpriteText points = Find("PTS").GetComponent<SpriteText>();
		// The text is cleared so the rebuild can be seen. It is still empty right after the
		// purchase call and reads "0 EXP" once 0.6 seconds have been waited.
		points.Text = "";

		// The expected sale label is "Buy 500 EXP", although both the tapped button and the
		// reported product are the 250 ones.
		IABAndroidManager.purchaseSucceeded(CONST.BUNDEL2);
		Assert.Contains("SkateshopIn-AppSuccessful In-App_Sales=Buy 500 EXP", Printed);
		Assert.Equal("", points.Text);
		Run("wait 0.6");
		Assert.Equal("0 EXP", points.Text);
	}

	[Fact]
	public void BackPlaysTheLockedSoundUnderAYesNoPopupAndReturnsToTheStoredScene()
	{
		OpenShop();
		Popup.ShowLargeYesNoPopup(EN_LANG.QUIT_APP, EN_LANG.WARNING_TEXT, Find(CONST.SKATE_SHOP).GetComponent<SkateShopHandler>(), null);
		Assert.Contains("LOCKED_SOUND", Run("key Escape", "wait 0.2"));
		Assert.Equal(PopUpType.LARGE_YES_NO, Popup.currentPopUp);

		Run("tap NO");
		// The stored previous scene decides where back goes. Here it is the leaderboard, not the
		// main menu.
		PlayerPrefs.SetString(CONST.KEY_PREV_SCENE, CONST.LEADER_BOARD);
		string output = Run("tap BTN_BACK", "tap BTN_BACK", "wait 0.2");
		// Splitting on "BACK_SOUND" gives 2 parts for exactly one occurrence, so the second back
		// tap plays no sound.
		Assert.Equal(2, output.Split("BACK_SOUND").Length);
		Assert.Equal(CONST.LEADER_BOARD, Application.loadedLevelName);
	}

	[Fact]
	public void TheGamepadMovesAlongTheShopGraphAndSelectHidesTheDetailView()
	{
		OpenShop("pad mConnection 1", "wait 0.6");
		Assert.Equal(1, State("BTN_100_EXP"));

		// After two right presses from BTN_100_EXP, the left arrow has state 1 and BTN_250_EXP has
		// 0. Joystick button 0 then acts on the arrow, and pack 2 is shown.
		Press("mPadRight");
		Press("mPadRight");
		Assert.Equal(0, State("BTN_250_EXP"));
		Assert.Equal(1, State("BTN_LEFT_ARROW"));
		Run("key joystick button 0");
		Assert.Contains("ITEM_LIST/2/SHORT_VIEW", Run("show"));

		Press("mPadDown");
		Assert.Equal(1, State("BTN_VIEW_DETAILS"));
		Press("mButtonA");
		Assert.Contains("ITEM_LIST/2/DETAIL_VIEW", Run("show"));
		// Pad up from the detail view returns to BTN_VIEW_DETAILS, so the next A press toggles the
		// view off.
		Press("mPadUp");
		Assert.Equal(1, State("BTN_VIEW_DETAILS"));
		Press("mButtonA");
		Assert.DoesNotContain("DETAIL_VIEW", Run("show"));

		Press("mButtonB");
		Run("wait 0.2");
		Assert.Equal(CONST.MAIN_MENU, Application.loadedLevelName);
	}
}
