/*
 * Drives the main menu through Program commands ("tap", "wait", "key", "pad", "type", "show") and
 * checks it. The checks cover the loading screen, whose artwork index lives in PlayerPrefs under
 * CONST.KEY_LOADING_INDEX and goes round four artworks, the slide-in, the name popup on a first
 * start, the licence refusal on a later start, each button's scene, the exit popup, and gamepad
 * highlight moves read through each button's controlState. StartNamed wipes PlayerPrefs and names
 * the profile, so one test can restart the game several times.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void EachLoadShowsTheNextArtworkAndATipInCapitalsUntilTheNextMenuIsUp()
	{
		// Starting from index 0, the first load shows LOADING_02 and stores 1, so the stored index
		// is one behind the number in the artwork's name. The next load, from BTN_BACK, shows
		// LOADING_03.
		StartNamed("tap BUY_POINT", "show");
		Assert.Equal("LOADING_02", Find("TIPS").transform.parent.name);
		string tip = Find("TIPS").GetComponent<SpriteText>().Text;
		Assert.Contains(tip, EN_LANG.TIPS_STRING.Select(t => t.ToUpper()));
		Assert.Equal(1, PlayerPrefs.GetInt(CONST.KEY_LOADING_INDEX, 0));

		Run("wait 0.2");
		Assert.Equal(CONST.SKATE_SHOP, Application.loadedLevelName);
		Assert.DoesNotContain("LOADING_SCREEN", Run("show"));

		Run("tap BTN_BACK");
		Assert.Equal("LOADING_03", Find("TIPS").transform.parent.name);
	}

	[Fact]
	public void TheArtworkAfterTheFourthIsTheFirst()
	{
		StartNamed();
		// With index 3 the next load wraps: it shows LOADING_01 and stores 0.
		PlayerPrefs.SetInt(CONST.KEY_LOADING_INDEX, 3);
		Run("tap OPTIONS");
		Assert.Equal("LOADING_01", Find("TIPS").transform.parent.name);
		Assert.Equal(0, PlayerPrefs.GetInt(CONST.KEY_LOADING_INDEX, 0));
	}

	[Fact]
	public void TheMenuSlidesIntoPlacePlaysMusicAndWiresEveryButton()
	{
		// Right after the start, the buttons sit 20 units off to either side. After 0.6 s every
		// element is expected to be at the origin.
		string output = Start();
		Assert.Equal(20f, Find("CAREER").transform.localPosition.x);
		Assert.Equal(-20f, Find("EXIT_GAME").transform.localPosition.x);
		Assert.Contains("AudioSource plays MENU_MUSIC (loop)", output);

		Run("wait 0.6");
		foreach(string element in new string[] { "BLACK_TOP_BAR", "LOGO", "BLACK_BOTTOM_BAR", "MIKE_V_CUT", "EXIT_GAME", "CAREER", "COPYRIGHT" })
		{
			Assert.Equal(0f, Find(element).transform.localPosition.x);
			Assert.Equal(0f, Find(element).transform.localPosition.y);
		}
		MainMenuHandler menu = Find(CONST.MAIN_MENU).GetComponent<MainMenuHandler>();
		// Each button under MAIN_MENU_480 must call into this same MainMenuHandler instance.
		foreach(RRUIButton button in UnityEngine.Object.FindObjectsOfType(typeof(RRUIButton)).Cast<RRUIButton>().Where(b => b.transform.parent.name == "MAIN_MENU_480"))
		{
			Assert.Same(menu, button.scriptWithMethodToInvoke);
		}
	}

	[Fact]
	public void TheFirstStartAsksForANameUntilOneIsGivenThenRestoresPurchases()
	{
		Start();
		Assert.Equal(PopUpType.USER_NAME, Popup.currentPopUp);
		Assert.Null(PlayerProfileManager.GetInstance().GetCurrentProfile());

		// A name made only of spaces is refused and the popup stays open. " Tony " is stored
		// trimmed, and only then is the purchase restore printed.
		Run("type   ");
		Assert.Equal(PopUpType.USER_NAME, Popup.currentPopUp);
		Assert.Null(PlayerProfileManager.GetInstance().GetCurrentProfile());

		string output = Run("type  Tony ");
		Assert.False(Popup.IsPopupActive());
		Assert.Equal("Tony", PlayerProfileManager.GetInstance().GetCurrentProfile().Name);
		Assert.Contains("IABAndroid.restoreTransactions", output);
	}

	[Fact]
	public void ALaterStartIsRefusedByTheLicenceCheckAndOnlyThePopupTakesTaps()
	{
		// The profile exists before the boot, so this is a later start. The licence popup appears
		// and the CAREER tap loads nothing.
		PlayerProfileManager.GetInstance().CreateNewProfile("Tony", 0);
		Start("tap CAREER", "wait 0.2");
		Assert.Equal(PopUpType.LARGE_INFO, Popup.currentPopUp);
		Assert.Equal(EN_LANG.INVALID_APP, Find("TEXT").GetComponent<SpriteText>().Text);
		Assert.Equal(CONST.MAIN_MENU, Application.loadedLevelName);
		Assert.Equal("Tony", PlayerProfileManager.GetInstance().GetCurrentProfile().Name);
	}

	[Fact]
	public void CareerAndFreeSkateSetTheModeThenLoadTheCharacterSelect()
	{
		StartNamed();
		// The mode is set to FreeSkate first, so switching to Career is visible. The loading
		// screen is up before the character select scene replaces it.
		CONST.GAME_MODE = GameMode.FreeSkate;
		string output = Run("tap CAREER");
		Assert.Equal(GameMode.Career, CONST.GAME_MODE);
		Assert.Contains("SkateboardModesUsed=Career_Mode", output);
		Assert.Contains("LOADING_SCREEN", Run("show"));
		Run("wait 0.1");
		Assert.Equal(CONST.CHARA_MOD, Application.loadedLevelName);

		StartNamed("tap FREE_SKATE", "wait 0.1");
		Assert.Equal(GameMode.FreeSkate, CONST.GAME_MODE);
		Assert.Equal(CONST.CHARA_MOD, Application.loadedLevelName);
	}

	[Fact]
	public void SkateShopOptionsAndLeaderboardLoadTheirScenes()
	{
		// Each button is tested with a fresh start, so every tap comes from the main menu.
		foreach(string[] pair in new string[][] { new string[] { "BUY_POINT", CONST.SKATE_SHOP }, new string[] { "OPTIONS", CONST.OPTION_MENU }, new string[] { "HIGH_SCORE", CONST.LEADER_BOARD } })
		{
			StartNamed("tap " + pair[0], "wait 0.1");
			Assert.Equal(pair[1], Application.loadedLevelName);
		}
	}

	[Fact]
	public void ExitAsksOnceAndNoClosesThePopup()
	{
		StartNamed("tap EXIT_GAME");
		Assert.Equal(PopUpType.LARGE_YES_NO, Popup.currentPopUp);
		Assert.Contains("POPUP/YES", Run("show"));

		// While the exit popup is open, Escape and the menu buttons play no sound and load no
		// scene. Once NO has closed it, Escape opens it again.
		Assert.DoesNotContain("CONTINUE_SOUND", Run("key Escape", "tap EXIT_GAME", "tap CAREER", "wait 0.1"));
		Assert.Equal(CONST.MAIN_MENU, Application.loadedLevelName);

		Run("tap NO");
		Assert.False(Popup.IsPopupActive());
		Run("key Escape");
		Assert.Equal(PopUpType.LARGE_YES_NO, Popup.currentPopUp);
	}

	[Fact]
	public void TheGamepadMovesTheHighlightAlongTheGraphAndSelectRunsIt()
	{
		// Connecting the pad highlights CAREER, where 1 is highlighted and 0 is not. Right from
		// CAREER goes nowhere, Down leads to FREE_SKATE, Left to EXIT_GAME, then Right to OPTIONS,
		// and joystick button 0 selects it.
		StartNamed("pad mConnection 1");
		Assert.Equal(1, State("CAREER"));

		Press("mPadRight");
		Assert.Equal(1, State("CAREER"));
		Press("mPadDown");
		Assert.Equal(0, State("CAREER"));
		Assert.Equal(1, State("FREE_SKATE"));
		Press("mPadLeft");
		Assert.Equal(1, State("EXIT_GAME"));
		Press("mPadRight");
		Assert.Equal(1, State("OPTIONS"));

		Run("key joystick button 0", "wait 0.1");
		Assert.Equal(CONST.OPTION_MENU, Application.loadedLevelName);
	}

	[Fact]
	public void ClosingThePadClearsTheHighlightAndAPopupFreezesIt()
	{
		// Escape opens the exit popup. While it is up, neither Down nor button 0 moves the
		// highlight off CAREER. After NO, disconnecting the pad clears the highlight.
		StartNamed("pad mConnection 1", "key Escape");
		Press("mPadDown");
		Run("key joystick button 0");
		Assert.Equal(1, State("CAREER"));
		Assert.Equal(PopUpType.LARGE_YES_NO, Popup.currentPopUp);

		Run("tap NO", "pad mConnection 0");
		Assert.Equal(0, State("CAREER"));
	}
}
