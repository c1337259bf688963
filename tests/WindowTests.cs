/*
 * Takes a player past the tutorial to the main menu and checks the windows opened from it:
 * missions, mail and membership gifts, stage and login rewards, ranking, options and the support
 * reward desk. ToMenu starts the menu scene and skips the more-games page if it shows. It then
 * forces the tutorial to its end, runs an optional hook at the title, enters the menu and by
 * default answers queued confirms. Tests use the hook to plant a finished game's results, which
 * the menu pays on entry. Passing new_save false restarts on the same save to check what was kept.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Missions, mail, ranking and options, from the main menu.
public class WindowTests
{
	private static bool Active(string name) => Host.Find(name) != null;

	/// <summary>
	/// Looks a name up under a holder, so names repeated in every row, such as Title in each
	/// mission, are told apart by their row.
	/// </summary>
	private static string Text(string holder, string name) => MainHandlerMgr.GetTransformInChildren(Host.Find(holder), name).GetComponent<Text>().text;

	/// <summary>
	/// activeSelf reads the mark's own flag, so it can be on even while its parent is hidden.
	/// </summary>
	private static bool Mark(string holder) => MainHandlerMgr.GetTransformInChildren(Host.Find(holder), "Mark").gameObject.activeSelf;

	private static void Tap(string name)
	{
		Assert.True(Host.Tap(name), name);
		Host.Step(2);
	}

	private static void StepUntil(Func<bool> done, float seconds)
	{
		// Allows seconds * 60 steps, so 10 seconds gives up to 600, and stops early once done
		// holds. The assert afterwards fails the test if it never does.
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Host.Step();
		Assert.True(done());
	}

	// A player past the tutorial on the main menu, with the start's popups answered.
	private static void ToMenu(bool new_save = true, Action at_title = null, bool close = true)
	{
		if (new_save)
			TestGame.NewSave();
		TestGame.Start("Menu");
		// A save's third start shows the more-games page instead of the title button, so either
		// one ends the wait.
		StepUntil(() => Active("TitleStartButton") || Active("MoreGamePage(Clone)"), 10);
		if (Active("MoreGamePage(Clone)"))
			Tap("CloseButton");
		StepUntil(() => Active("TitleStartButton"), 2);
		// Advances the tutorial one state at a time until it reports its end.
		while (!GlobalData.getTutorialHandler().isTutorialEnd())
			GlobalData.getTutorialHandler().setNextState();
		// The hook runs after the tutorial is skipped and before the menu is entered, so anything
		// it sets is handled on entry.
		at_title?.Invoke();
		Tap("TitleStartButton");
		// With close false the entry popups stay up for the caller to check.
		if (close)
			CloseConfirms();
		Assert.True(Active("MainMenu(Clone)"));
	}

	private static void CloseConfirms()
	{
		// It makes at most five OK taps while a popup shows. Tap asserts each hit, so a popup
		// without an OK button fails the test.
		for (int i = 0; i < 5 && PopupWindowHandler.getInstance().isShowing(); i++)
			Tap("OKButton");
	}

	[Fact]
	public void MissionTabsListAndAKillCompletesAMissionThatPays()
	{
		ToMenu();
		// The kill record is set to 299 of 300, so a single kill in a stage completes mission 17.
		GlobalData.getMissionHandler().setRecordCount(17, 299, false);
		Tap("MissionButton");
		Assert.Equal("Kill 300 zombies", Text("Mission_17", "Title"));
		Assert.Equal("299/300", Text("Mission_17", "Progress"));
		Assert.False(Active("Mission_23"));
		// Each tab lists only its own rows: mission 17 on one, mission 23 on the other.
		Tap("AchievementTab");
		Assert.Equal("Diamond x 10", Text("Mission_23", "Reward"));
		Assert.False(Active("Mission_17"));
		Tap("BackButton");
		Assert.False(Mark("MissionButton"));

		// Starts a stage game directly, then holds RightScreen pressed until the kill count rises.
		MainHandlerMgr.getInstance().startStageGame(GameDefine.GAMETYPE.STAGE, 0, 0, false);
		StepUntil(() => GameProcess.GetInstance() != null && GameProcess.GetInstance().GetPlayer() != null, 5);
		Host.Press("RightScreen");
		StepUntil(() => GameResultData.mKill > 0, 20);
		Assert.True(Active("MissionComplete(Clone)"));
		// Leaving through the pause menu returns to the main menu, where the mission mark is now
		// on.
		Tap("PauseButton");
		Tap("MainMenuButton");
		Tap("YesButton");
		StepUntil(() => Active("MainMenu(Clone)"), 5);
		CloseConfirms();
		Assert.True(Mark("MissionButton"));

		long coins = GlobalData.getCoinCount();
		Tap("MissionButton");
		Assert.True(Mark("MissionTab"));
		// Receiving pays 2000 coins, shows DONE and clears both the tab mark and the button mark.
		Tap("ReceiveButton");
		Assert.Equal(coins + 2000, GlobalData.getCoinCount());
		Assert.Equal("DONE", Text("Mission_17", "Progress"));
		Assert.False(Mark("MissionTab"));
		Assert.False(Active("ReceiveButton"));
		Tap("BackButton");
		Assert.False(Mark("MissionButton"));
	}

	[Fact]
	public void AFinishedGameRecordsItsBestWaveAndCombo()
	{
		MissionSaveData missions = null;
		// These results are planted at the title and handled when the menu opens. Wave 20 sets
		// record 27, while record 26 stays at 9 after a combo of 5.
		ToMenu(true, () =>
		{
			missions = GlobalData.getMissionHandler();
			missions.setRecordCount(26, 9, false);
			GameStartDataMgr.set(GameDefine.GAMETYPE.SURVIVAL, 0, 0, false);
			GameResultData.mResultCode = GameResultData.RESULTCODE.GAMEOVER;
			GameResultData.mWave = 20;
			GameResultData.mCombo = 5;
		});
		Assert.Equal(20, missions.getMissionDataByID(27).getRecordCount());
		Assert.Equal(9, missions.getMissionDataByID(26).getRecordCount());
		Assert.True(Mark("MissionButton"));
	}

	[Fact]
	public void MembershipGiftsArriveOnceADayAndAreReceived()
	{
		ToMenu();
		// The expiry is one minute short of 14 days ahead. Opening mail delivers the gifts due,
		// which makes 10 mails and a receive count of 2.
		GlobalData.setMembershipExpiredDate(Times.getNowTime() + 14 * 86400000L - 60000);
		Tap("MailButton");
		Assert.Equal(10, GlobalData.getMailData().getCount());
		Assert.Equal(2, GlobalData.getMembershipReceiveCount());
		Assert.Equal("Diamond x 100", Text("Mail_0", "Gift"));
		Assert.Equal("Exp Up x 7", Text("Mail_9", "Gift"));

		// The tap receives mail 9, adding its 7 Exp Up to item 9 and leaving 9 mails.
		Tap("ReceiveButton");
		Assert.Equal(7, GlobalData.getItemData().get(9));
		Assert.Equal(9, GlobalData.getMailData().getCount());
		Assert.False(Active("Mail_9"));
		Assert.Equal(1, Host.Find("ScrollView").GetComponent<MailScrollViewMgr>().GetReceivedCount());
		Tap("BackButton");
		Assert.False(Active("MailWindow(Clone)"));
		Assert.True(Active("MainButtons"));

		// A restart on the same save delivers no more gifts, so the count stays 9.
		ToMenu(false);
		Tap("MailButton");
		Assert.Equal(9, GlobalData.getMailData().getCount());
	}

	// Stage 3 cleared for 127 coins and half a level, at level 2: back in the menu, then again after a restart
	// (leveling up), then a restart: each game is paid once and each window shows once.
	[Fact]
	public void AStageGameIsPaidOnceAndItsWindowsShowOnce()
	{
		// Inits stages 0 to 2 of the first group with (1, 0, 1, 0), then plants a cleared stage 3
		// run with 127 coins and half of LEVEL_POINT.
		Action stage_3 = () =>
		{
			for (int i = 0; i < 3; i++)
				GlobalData.getStageHandler().getStageData(0, i).init(1, 0, 1, 0);
			GameStartDataMgr.set(GameDefine.GAMETYPE.STAGE, 0, 3, false);
			GameResultData.mResultCode = GameResultData.RESULTCODE.GAMECLEAR;
			GameResultData.mCoin = 127;
			GameResultData.mScore = GlobalData.LEVEL_POINT / 2;
		};
		ToMenu(true, () =>
		{
			// Turns off the login and attendance rewards so that only the stage windows queue. It
			// also adds a full LEVEL_POINT without the level-up flag.
			GlobalData.setRecvLoginReward(false);
			GlobalData.getCardData().setAttendance(false);
			GlobalData.calLevelPoint(GlobalData.LEVEL_POINT);
			GlobalData.setLevelUp(false);
			stage_3();
		}, false);
		// The run unlocks a weapon first, then shows the stage reward, and closing both pays 127.
		Assert.True(Active("WeaponUnlockWindow(Clone)"));
		Tap("OKButton");
		Assert.True(Active("StageRewardWindow(Clone)"));
		Tap("OKButton");
		Assert.Equal(127, GlobalData.getCoinCount());

		// The leaderboard sign-in goes back to the title. Entering the menu again must not pay the
		// same run twice.
		Tap("OptionButton");
		Tap("LeaderboardButton");
		Tap("YesButton");
		Tap("TitleStartButton");
		Assert.Equal(127, GlobalData.getCoinCount());
		Assert.False(PopupWindowHandler.getInstance().isShowing());

		// Planting the run again pays another 127, making 254, and the second half level brings a
		// level-up window.
		ToMenu(false, stage_3, false);
		Assert.Equal(254, GlobalData.getCoinCount());
		Assert.True(Active("LevelUpWindow(Clone)"));
		Tap("OKButton");
		Assert.False(PopupWindowHandler.getInstance().isShowing());

		// A plain restart shows no windows because the run's results were already used.
		ToMenu(false, null, false);
		Assert.False(PopupWindowHandler.getInstance().isShowing());
	}

	[Fact]
	public void TheFirstStartOfADayPaysTheLoginAndAttendanceRewards()
	{
		// A new save's first start of the day shows the login reward, then the attendance card
		// ticket, each closed with OK.
		ToMenu(true, null, false);
		Assert.Equal("Coin x 500", Text("LoginRewardWindow(Clone)", "SubMessage"));
		Tap("OKButton");
		Assert.Equal("Card Ticket x 1", Text("RewardListWindow(Clone)", "SubMessage"));
		Tap("OKButton");
		Assert.Equal(500, GlobalData.getCoinCount());
		Assert.Equal(1, GlobalData.getCardTicketCount());
		// The coin label takes up to two seconds to reach 500.
		Host.Seconds(2);
		Assert.Equal("500", Text("TopMenu(Clone)", "CoinLabel"));
	}

	[Fact]
	public void MembershipGiftsDueAtTheStartShowTheMailMark()
	{
		// Gifts due at the start are delivered before the menu shows, so the mail mark is on
		// without opening mail.
		ToMenu(true, () => GlobalData.setMembershipExpiredDate(Times.getNowTime() + 14 * 86400000L - 60000));
		Assert.Equal(10, GlobalData.getMailData().getCount());
		Assert.True(Mark("MailButton"));
	}

	[Fact]
	public void RankingTabsLoadTheirRows()
	{
		ToMenu();
		MainHandlerMgr.getInstance().makeRankingWindow();
		Host.Step(2);
		// The stage tab has a cell 5 but no cell 6, the survival tab a cell 1 but no cell 2.
		Assert.True(Active("RankingCell_5"));
		Assert.False(Active("RankingCell_6"));
		Tap("SurvivalTab");
		Assert.True(Active("RankingCell_1"));
		Assert.False(Active("RankingCell_2"));
		Tap("PvPTab");
		Assert.True(Active("RankingCell_11"));
		Tap("BackButton");
		Assert.False(Active("RankingWindow(Clone)"));
	}

	[Fact]
	public void MusicOffStopsTheMenuMusicAndStaysOffAfterARestart()
	{
		ToMenu();
		Assert.Contains("MenuBGM", Host.Played);
		Tap("OptionButton");
		Tap("MusicButtonOff");
		// Host.Played records a stop as "stop " plus the name, so the last entry shows the menu
		// music stopped.
		Assert.Equal("stop MenuBGM", Host.Played[^1]);
		Tap("BackButton");
		Assert.False(Active("OptionWindow(Clone)"));

		// The option is saved, so after a restart the menu music is not played at all.
		ToMenu(false);
		Assert.False(GlobalData.getOptionData().getOptionData().isMusicOn());
		Assert.DoesNotContain("MenuBGM", Host.Played);
	}

	[Fact]
	public void PauseMenuOptionsStopTheGameMusicAndGoBack()
	{
		TestGame.NewSave();
		// Starts the game scene directly on a new save. The pause menu's options window hides the
		// game menu until BackButton.
		TestGame.Start("CubeZombieGame");
		StepUntil(() => GameProcess.GetInstance().GetPlayer() != null, 2);
		Tap("PauseButton");
		Tap("OptionButton");
		Assert.False(Active("GameMenu"));
		Tap("MusicButtonOff");
		Assert.StartsWith("stop ", Host.Played[^1]);
		Tap("BackButton");
		Assert.False(Active("GameOptionWindow(Clone)"));
		Assert.True(Active("GameMenu"));
		Assert.False(GlobalData.getOptionData().getOptionData().isMusicOn());
	}

	[Fact]
	public void PushOffSchedulesNoNotification()
	{
		ToMenu();
		Host.Focus(false);
		Assert.Equal(2, NotificationMgr.Scheduled.Count);
		Host.Focus(true);
		Tap("OptionButton");
		// With push turned off in the options, losing focus schedules nothing, where it scheduled
		// two before.
		Tap("PushButtonOff");
		Tap("BackButton");
		Host.Focus(false);
		Assert.Empty(NotificationMgr.Scheduled);
	}

	[Fact]
	public void LanguageWindowOffersTheShippedTextsAndCloses()
	{
		ToMenu();
		Tap("OptionButton");
		Tap("LanguageButton");
		Assert.False(Active("OptionWindow(Clone)"));
		// Only the English text is offered. Choosing it closes the window, sets language 2 and
		// relabels the option window.
		Assert.True(Active("EN"));
		Assert.False(Active("KR"));
		Tap("EN");
		Assert.False(Active("LanguageWindow(Clone)"));
		Assert.Equal("Support Rewards", Text("OptionWindow(Clone)", "VelrovoDoorButtonLabel"));
		Assert.Equal(2, GlobalData.getOptionData().getLanguage());
	}

	[Fact]
	public void LeaderboardAsksToSignInAndYesGoesBackToTheTitleWhereSigningInFails()
	{
		ToMenu();
		Tap("OptionButton");
		Tap("LeaderboardButton");
		Assert.Contains("Google Play Service", Text("YesNoWindow(Clone)", "Message"));
		Tap("YesButton");
		Assert.True(Active("TitleStartButton"));
		Assert.False(Active("MainMenu(Clone)"));
		// The sign-in request is saved as an int of 1 in its own save file.
		Assert.Equal(1, new DataQueue(SaveFile.loadFile("pzh_signin.sav")).GetInt());

		Tap("TitleStartButton");
		Tap("OptionButton");
		Tap("LeaderboardButton");
		// On the next try at the menu the sign-in is reported failed and the leaderboard is never
		// opened.
		Assert.Contains("Signing in failed", Text("ConfirmWindow(Clone)", "Message"));
		Assert.DoesNotContain("leaderboard", SocialMgr.Calls);
	}

	// The support reward desk, answered by a server on this machine.
	private static long sDiamonds;

	/// <summary>
	/// Enters the menu and records the diamond balance. When answer is not null, it serves one HTTP
	/// reply with that body to the desk request. It then taps the desk button and returns the
	/// message shown. With null, no server is started and UNITY_WEB_HOST is not set.
	/// </summary>
	private static string Desk(string answer)
	{
		ToMenu();
		sDiamonds = GlobalData.getDiamondCount();
		string body = null;
		HttpListener server = null;
		if (answer != null)
		{
			// Binding port 0 lets the system pick a free port, which is released at once and
			// reused for the listener.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = new HttpListener();
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			// Points the desk request at the listener through this variable.
			Environment.SetEnvironmentVariable("UNITY_WEB_HOST", "http://127.0.0.1:" + port);
			// Answers exactly one request on a background task and keeps the request body for the
			// check below.
			Task.Run(() =>
			{
				HttpListenerContext context = server.GetContext();
				body = new StreamReader(context.Request.InputStream).ReadToEnd();
				byte[] reply = System.Text.Encoding.UTF8.GetBytes(answer);
				context.Response.OutputStream.Write(reply, 0, reply.Length);
				context.Response.Close();
			});
		}
		try
		{
			Tap("OptionButton");
			Tap("VelrovoDoorButton");
			Host.Step(2);
		}
		finally
		{
			// Clears the address and closes the listener even if a tap fails, so later tests do
			// not reach a closed server.
			Environment.SetEnvironmentVariable("UNITY_WEB_HOST", null);
			server?.Close();
		}
		if (answer != null)
			Assert.Contains("gameid=1332", body);
		return Text("ConfirmWindow(Clone)", "Message");
	}

	[Fact]
	public void SupportDeskAnswering5Adds5Diamonds()
	{
		// Answer 5 adds exactly 5 diamonds to the balance recorded in Desk.
		Assert.Equal("You received a support reward.", Desk("5"));
		Assert.Equal(5, GlobalData.getDiamondCount() - sDiamonds);
		Assert.Equal("Diamond x 5", Text("ConfirmWindow(Clone)", "SubMessage"));
	}

	[Fact]
	public void SupportDeskAnswering0OrFailingShowsTheNotice()
	{
		// An answer of 0 and no server both show the same notice, and the balance recorded by the
		// last Desk call stays unchanged.
		Assert.Equal("There is no reward for you right now.", Desk("0"));
		Assert.Equal("There is no reward for you right now.", Desk(null));
		Assert.Equal(sDiamonds, GlobalData.getDiamondCount());
	}
}
