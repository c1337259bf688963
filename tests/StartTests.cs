/*
 * Starts the menu scene under different device settings and save states and checks the start-up
 * order: logo, consent or terms, the more-games page, title, menus, the quit question, the popup
 * queue and focus handling. Device sets the country, language and auto-time through environment
 * variables before a start, and Dispose clears all three after each test. StartApp is one launch
 * on the current save and can be repeated to count starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start in the Menu scene: logo, consent, terms, more games, title, top and main menu, popups and focus.
public class StartTests : IDisposable
{
	public void Dispose() => Device(null, null, null);

	private static bool Active(string name) => Host.Find(name) != null;

	private static string Text(string name) => Host.Find(name).GetComponent<Text>().text;

	/// <summary>
	/// Setting a variable to null removes it, so any argument left out means that setting is absent
	/// on the device.
	/// </summary>
	private static void Device(string country = null, string language = null, string auto_time = null)
	{
		Environment.SetEnvironmentVariable("DEVICE_COUNTRY", country);
		Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", language);
		Environment.SetEnvironmentVariable("DEVICE_AUTO_TIME", auto_time);
	}

	// One app start on the current save, up to the first window after the logo.
	private static void StartApp()
	{
		TestGame.Start("Menu");
		Host.Step();
		// The logo shows one step after loading, and 3.1 seconds carries the start past it to the
		// next window.
		Assert.True(Active("LogoWindow(Clone)"));
		Host.Seconds(3.1f);
	}

	private static void ToMainMenu()
	{
		TestGame.NewSave();
		StartApp();
		// Callers first set a device with no country or language, so a new save reaches the title
		// button right after the logo.
		Assert.True(Host.Tap("TitleStartButton"));
		Host.Step(2);
		Assert.True(Active("MainMenu(Clone)"));
	}

	[Fact]
	public void FirstStartInGdprCountryShowsLogoConsentTitleAndMenus()
	{
		// A new save with country DE shows the consent page after the logo and holds back the
		// title.
		Device("DE");
		TestGame.NewSave();
		StartApp();
		Assert.True(Active("GDPR_Read"));
		Assert.False(Active("TitlePage(Clone)"));

		// Agreeing stores the consent in the save and closes the window, so a later start on that
		// save skips it.
		Assert.True(Host.Tap("AgreeButton"));
		Host.Step();
		Assert.True(VelrovoSave.IsAgreeGEPR());
		Assert.False(Active("GDPRWindow(Clone)"));
		Assert.True(Host.Tap("TitleStartButton"));
		Host.Step(2);

		Assert.True(Active("TopMenu(Clone)"));
		Assert.Equal(GlobalData.getCoinCount().ToString(), Text("CoinLabel"));
		Assert.Equal(GlobalData.getDiamondCount().ToString(), Text("DiamondLabel"));
		Assert.Contains("K 9", Text("WeaponNameLabel"));
		Assert.NotNull(Host.Find("Talk(Clone)").GetComponent<Talk>());
		// Host.Played lists the sound names played, so this checks that the menu music started.
		Assert.Contains("MenuBGM", Host.Played);

		TestGame.Start("Menu");
		Host.Seconds(3.1f);
		Assert.False(Active("GDPRWindow(Clone)"));
	}

	[Fact]
	public void GdprDisagreeThenNoShowsTheDisagreePageAndYesQuitsWithoutConsent()
	{
		// Lower-case fr also counts as a consent country.
		Device("fr");
		TestGame.NewSave();
		StartApp();
		Assert.True(Host.Tap("DisagreeButton"));
		Assert.True(Active("GDPR_Notice"));
		// No on the disagree notice goes back to the consent page in its disagree form.
		Assert.True(Host.Tap("NoButton"));
		Assert.True(Active("GDPR_ReadDisagree"));
		Assert.False(Active("GDPR_Notice"));

		Assert.True(Host.Tap("DisagreeButton"));
		// Disagreeing again and answering Yes asks the app to quit, and no consent is stored.
		Assert.True(Host.Tap("YesButton"));
		Assert.True(Host.QuitRequested);
		Assert.False(VelrovoSave.IsAgreeGEPR());
	}

	[Fact]
	public void KoreanDeviceIsAskedTheTermsUntilAgreed()
	{
		// A Korean language setting asks for the terms instead. After agreeing the title shows,
		// and the next start on that save skips the terms.
		Device(language: "Korean");
		TestGame.NewSave();
		StartApp();
		Assert.True(Active("TermsWindow(Clone)"));
		Assert.True(Host.Tap("AgreeButton"));
		Host.Step();
		Assert.True(Active("TitlePage(Clone)"));

		StartApp();
		Assert.False(Active("TermsWindow(Clone)"));
	}

	[Fact]
	public void ThirdStartShowsMoreGamesAndCloseGoesOnToTheTitle()
	{
		Device();
		TestGame.NewSave();
		StartApp();
		Assert.True(Active("TitlePage(Clone)"));
		// Starts are counted on the save. The first goes straight to the title, and the third
		// shows the more-games page with three icons.
		StartApp();
		StartApp();

		GameObject page = Host.Find("MoreGamePage(Clone)");
		Assert.Equal(3, page.GetComponentsInChildren<MoreGameIcon>().Length);
		// Tapping an icon opens a store link, which is recorded last in Host.Opened.
		Assert.True(Host.Tap("MoreGameIcon(Clone)"));
		Assert.StartsWith("market://details?id=com.example.", Host.Opened[Host.Opened.Count - 1]);

		Assert.True(Host.Tap("CloseButton"));
		Host.Step();
		Assert.False(Active("MoreGamePage(Clone)"));
		Assert.True(Active("TitlePage(Clone)"));
	}

	[Fact]
	public void EscapeOnTheMainMenuAsksToQuitAndNoClosesTheQuestion()
	{
		Device();
		ToMainMenu();
		// Escape on the main menu opens the quit question along with a banner ad. A second Escape
		// adds no second yes/no window.
		Host.KeyEscape();
		Assert.Equal(MenuString.loadText(6, 36), Text("Message"));
		Assert.True(AdHandler.BannerShown);

		Host.KeyEscape();
		Assert.Single(Host.Find("MainHandler").GetComponentsInChildren<YesNoWindowMgr>());

		// No closes the question and hides the banner without quitting.
		Assert.True(Host.Tap("NoButton"));
		Host.Step();
		Assert.False(Active("YesNoWindow(Clone)"));
		Assert.False(AdHandler.BannerShown);
		Assert.False(Host.QuitRequested);
	}

	[Fact]
	public void QueuedPopupShowsAfterTheOneBeforeIsDeleted()
	{
		Device();
		ToMainMenu();
		PopupWindowData first = new PopupWindowData(11);
		// Window 11 is a confirm whose OK deletes its own entry by index. The timer window added
		// after it waits in the queue until that delete.
		PopupWindowHandler.getInstance().addWindow(first, window =>
			window.GetComponent<ConfirmWindowMgr>().set("first", null, () => PopupWindowHandler.getInstance().deleteWindow(first.iIndex)));
		PopupWindowHandler.getInstance().addWindow(new PopupWindowData((int)PopupWindowHandler.ID.TIMER_NOTIFY), window =>
			window.GetComponent<TimerWindowMgr>().set(0, "second", 1000, null));

		Assert.Equal("first", Text("Message"));
		Assert.False(Active("TimerWindow(Clone)"));

		Assert.True(Host.Tap("OKButton"));
		Host.Step();
		Assert.False(Active("ConfirmWindow(Clone)"));
		Assert.Equal("second", Text("Message"));

		// The timer closes itself after its 1000 ms, and BackButtonMgr.Check then reports false.
		Host.Seconds(1.1f);
		Assert.False(Active("TimerWindow(Clone)"));
		Assert.False(BackButtonMgr.Check());
	}

	[Fact]
	public void LosingFocusSchedulesTwoNotificationsWhenPushIsOnAndNoneWhenOff()
	{
		Device();
		ToMainMenu();
		// Losing focus with push on schedules two notifications, the first holding text (24, 0).
		// Regaining focus clears them.
		Host.Focus(false);
		Assert.Equal(2, NotificationMgr.Scheduled.Count);
		Assert.Contains(MenuString.loadText(24, 0), NotificationMgr.Scheduled[0]);

		Host.Focus(true);
		Assert.Empty(NotificationMgr.Scheduled);
		Assert.False(Active("YesNoWindow(Clone)"));

		// With push turned off, losing focus schedules none.
		GlobalData.getOptionData().getOptionData().setPushOn(false);
		Host.Focus(false);
		Assert.Empty(NotificationMgr.Scheduled);
	}

	[Fact]
	public void RegainingFocusWithAutoTimeOffAsksForTheDateSettings()
	{
		// An auto-time of 0 makes regaining focus ask to open the date settings, and Yes opens
		// them.
		Device(auto_time: "0");
		ToMainMenu();
		Host.Focus(true);
		Assert.Equal(MenuString.loadText(6, 55), Text("Message"));
		Assert.True(Host.Tap("YesButton"));
		Assert.Contains("settings://date", Host.Opened);
	}
}
