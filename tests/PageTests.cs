/*
 * Tests the main menu's weapon, stage and boss pages and the menu tutorial by tapping named
 * objects through Host. ToMenu builds a new save, ends the tutorial, clears the login reward and
 * attendance flags, runs an optional setup and opens the main menu. The tutorial tests instead
 * advance the tutorial state by hand before the title tap. A restart is TestGame.Start without
 * NewSave, so saved data carries over.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The weapon, stage and boss pages and the menu tutorial, reached from the main menu.
public class PageTests
{
	private static WeaponSaveData Weapons => GlobalData.getWeaponHandler();

	private static string Text(string name) => Host.Find(name).GetComponent<Text>().text;

	private static void Tap(string name)
	{
		Assert.True(Host.Tap(name), name);
		// Two steps after each tap let the page it opens appear before the next check.
		Host.Step(2);
	}

	// From the second start on, the more-games page comes first.
	private static void ToTitle()
	{
		// At most 600 steps, closing the more-games page whenever it shows.
		for (int i = 0; i < 600 && Host.Find("TitleStartButton") == null; i++)
		{
			if (Host.Find("MoreGamePage(Clone)") != null)
				Host.Tap("CloseButton");
			Host.Step();
		}
	}

	// A player past the menu tutorial, on the main menu; setup changes the data first.
	private static void ToMenu(Action setup = null)
	{
		TestGame.NewSave();
		TestGame.Start("Menu");
		ToTitle();
		TutorialHandler tutorial = GlobalData.getTutorialHandler();
		while (!tutorial.isTutorialEnd())
			tutorial.setNextState();
		// Cleared before setup runs, so a setup may still change them.
		GlobalData.setRecvLoginReward(false);
		GlobalData.getCardData().setAttendance(false);
		if (setup != null)
			setup();
		Tap("TitleStartButton");
	}

	[Fact]
	public void ALevelUpTakesCoinsShowsTheWaitImageAndEndsAfterItsTime()
	{
		ToMenu(() =>
		{
			Weapons.getWeaponDataByID(PrefabManager.WEAPON.IZH_43).setOpen(true);
			GlobalData.calCoinCount(35000);
		});
		Tap("WeaponButton");
		Tap("NextButton");
		Tap("NextButton");
		Assert.Equal("IZH 43 (Shotgun)", Text("NameLabel"));
		Assert.Equal("x 30,000", Text("PriceLabel"));

		Tap("LevelUpButton");
		WeaponDataUnit izh = Weapons.getWeaponDataByID(PrefabManager.WEAPON.IZH_43);
		// 35,000 less the 30,000 price leaves 5,000, with the end time 80,000 to 90,000 past now.
		Assert.Equal(5000, GlobalData.getCoinCount());
		Assert.NotNull(Host.Find("WaitImage"));
		Assert.True(izh.isDoingLevelUp());
		Assert.InRange(izh.getLevelUpEndTime() - Times.getNowTime(), 80000, 90000);

		// The level-up time has passed.
		izh.setLevelUpEndTime(Times.getNowTime() - 1);
		Host.Step(2);
		Assert.Equal(1, izh.getLevel());
		Assert.False(izh.isDoingLevelUp());
		Assert.Null(Host.Find("WaitImage"));
		Assert.Equal("Lv.1", Text("LevelLabel"));
		Assert.Equal("x 6,000", Text("PriceLabel"));

		// The next level costs 6,000: nothing is taken and the shortage shows.
		Tap("LevelUpButton");
		Assert.Equal(5000, GlobalData.getCoinCount());
		Assert.False(izh.isDoingLevelUp());
		Assert.Equal(BuyItemPacket.MSG_SHORTAGE_COIN, Text("Message"));

		// A restart keeps the level.
		TestGame.Start("Menu");
		ToTitle();
		Assert.Equal(1, Weapons.getWeaponDataByID(PrefabManager.WEAPON.IZH_43).getLevel());
	}

	[Fact]
	public void AWeaponIsBroughtOrLeftOutOfGames()
	{
		ToMenu();
		Tap("WeaponButton");
		Assert.Equal("BROUGHT", Text("BringLabel"));
		// Tapping Bring on the brought weapon leaves none brought.
		Tap("BringButton");
		Assert.Equal("BRING", Text("BringLabel"));
		Assert.Equal(0, Weapons.getBringWeaponCount());

		// A locked weapon cannot be brought.
		Tap("NextButton");
		Tap("BringButton");
		Assert.Equal(0, Weapons.getBringWeaponCount());
	}

	[Fact]
	public void AWeaponUnlockedByLevelQueuesItsPopupOnce()
	{
		ToMenu(() =>
		{
			// A full LEVEL_POINT with the level-up flag cleared opens the COLT1911 but not the IZH
			// 43 and shows its unlock popup.
			GlobalData.calLevelPoint(GlobalData.LEVEL_POINT);
			GlobalData.setLevelUp(false);
		});
		WeaponDataUnit colt = Weapons.getWeaponDataByID(PrefabManager.WEAPON.COLT1911);
		Assert.True(colt.isOpen());
		Assert.False(Weapons.getWeaponDataByID(PrefabManager.WEAPON.IZH_43).isOpen());
		Assert.Equal("COLT1911", Text("SubMessage"));

		Tap("OKButton");
		// Running the scheduler again shows no second popup, and the weapon's show state is 2.
		MainMenuPopupWindowScheduler.doPopupWindowScheduler();
		Host.Step(2);
		Assert.Null(Host.Find("WeaponUnlockWindow(Clone)"));
		Assert.Equal(2, colt.getShowState());
	}

	[Fact]
	public void ALockedWeaponIsUnlockedEarlierForDiamonds()
	{
		ToMenu(() => GlobalData.calDiamondCount(150));
		Tap("WeaponButton");
		Tap("NextButton");
		Tap("NextButton");
		// The IZH 43 asks 400 diamonds, more than the 150 held, so the shortage message shows and
		// it stays locked.
		Assert.Equal("UNLOCK x 400 (free at Lv.4)", Text("UnlockLabel"));
		Tap("UnlockButton");
		Assert.Equal(BuyItemPacket.MSG_SHORTAGE_DIAMOND, Text("Message"));
		Assert.False(Weapons.getWeaponDataByID(PrefabManager.WEAPON.IZH_43).isOpen());
		Tap("NoButton");

		Tap("PrevButton");
		// The COLT1911 takes 100: 150 less 100 leaves 50, and the label turns to OWNED.
		Tap("UnlockButton");
		Assert.Equal(50, GlobalData.getDiamondCount());
		Assert.True(Weapons.getWeaponDataByID(PrefabManager.WEAPON.COLT1911).isOpen());
		Assert.Equal("OWNED", Text("UnlockLabel"));
		Assert.Equal("COLT1911", Text("SubMessage"));
	}

	[Fact]
	public void TheFirstStageStartsAGameAndALockedStageDoesNothing()
	{
		ToMenu();
		Tap("StageButton");
		Tap("StartButton");
		Assert.NotNull(Host.Find("StageCell_11"));
		Assert.Null(Host.Find("StageCell_12"));

		// Stage 1 is not open on a new save, so tapping it loads nothing and the stage page stays.
		Tap("StageCell_1");
		Assert.DoesNotContain("Load", Host.Loaded);
		Assert.NotNull(Host.Find("StagePage(Clone)"));

		Tap("StageCell_0");
		Assert.Equal("Load", Host.Loaded[Host.Loaded.Count - 1]);
		Assert.Equal(GameDefine.GAMETYPE.STAGE, GameStartData.mGameType);
		Assert.Equal(0, GameStartData.mStageIndex);
	}

	[Fact]
	public void WithNoWeaponBroughtAStageLeadsToTheWeaponPage()
	{
		ToMenu(() => Weapons.getWeaponDataByID(PrefabManager.WEAPON.K_9).setBring(false));
		Tap("StageButton");
		Tap("StartButton");
		Tap("StageCell_0");
		// With no weapon brought, OK opens the weapon page instead of loading the game, and Back
		// returns to the main menu.
		Tap("OKButton");
		Assert.NotNull(Host.Find("WeaponPage(Clone)"));
		Assert.Null(Host.Find("StagePage(Clone)"));
		Assert.DoesNotContain("Load", Host.Loaded);

		Tap("BackButton");
		Assert.Null(Host.Find("WeaponPage(Clone)"));
		Assert.NotNull(Host.Find("StageButton"));
	}

	[Fact]
	public void WhileABossIsOnItsIconShowsAndYesStartsABossGame()
	{
		// EVENT_HOUR is the current hour before the menu opens, so a boss is on.
		ToMenu(() => EventAlarmHandler.EVENT_HOUR = new[] { DateTime.Now.Hour });
		Tap("BossButton");
		Assert.Equal("A boss is here! Fight it now?", Text("Message"));
		Tap("YesButton");
		Assert.Equal("Load", Host.Loaded[Host.Loaded.Count - 1]);
		Assert.Equal(GameDefine.GAMETYPE.BOSS, GameStartData.mGameType);
	}

	[Fact]
	public void WithNoBossTheIconHidesAndTheWindowSaysWhenTheNextComes()
	{
		// The next hour wraps past midnight: at 23 it is 0, shown as 00:00.
		int hour = (DateTime.Now.Hour + 1) % 24;
		ToMenu(() => EventAlarmHandler.EVENT_HOUR = new[] { hour });
		Assert.Null(Host.Find("BossButton"));

		// The window is opened by a direct call, since the icon is hidden, and its Yes only closes
		// it.
		MainHandlerMgr.getInstance().makeBossWindow();
		Host.Step(2);
		Assert.Equal(string.Format("The next boss comes at {0:00}:00.", hour), Text("Message"));
		Tap("YesButton");
		Assert.Null(Host.Find("BossWindow(Clone)"));
		Assert.DoesNotContain("Load", Host.Loaded);
	}

	[Fact]
	public void TheTutorialsBossStepHasItsBossAtAnyHour()
	{
		TestGame.NewSave();
		TestGame.Start("Menu");
		ToTitle();
		EventAlarmHandler.EVENT_HOUR = new[] { (DateTime.Now.Hour + 1) % 24 };
		// Sixteen advances reach the tutorial's boss step, whose boss icon shows though the event
		// hour is not now.
		for (int i = 0; i < 16; i++)
			GlobalData.getTutorialHandler().setNextState();
		Tap("TitleStartButton");

		Assert.NotNull(Host.Find("BossButton"));
		Tap("FocusButton");
		Assert.NotNull(Host.Find("BossWindow(Clone)"));
		Tap("FocusButton");
		Assert.Equal("Load", Host.Loaded[Host.Loaded.Count - 1]);
		Assert.Equal(GameDefine.GAMETYPE.BOSS, GameStartData.mGameType);
	}

	[Fact]
	public void TheTutorialLeadsANewPlayerToStageZeroAndResumesAfterARestart()
	{
		TestGame.NewSave();
		TestGame.Start("Menu");
		ToTitle();
		Tap("TitleStartButton");
		Assert.Equal("Welcome to Pixel Zombie Hunter!\nThe zombies are coming.", Text("TalkLabel"));
		Tap("TalkButton");
		Assert.Equal("Let's go to your first stage.", Text("TalkLabel"));
		Tap("TalkButton");
		Assert.Null(Host.Find("Talk(Clone)"));
		Assert.NotNull(Host.Find("Focus(Clone)"));

		// The talk is not shown again after a restart: the focus on the stage button is.
		TestGame.Start("Menu");
		ToTitle();
		Tap("TitleStartButton");
		Assert.Equal(1, GlobalData.getTutorialHandler().getState());
		Assert.Null(Host.Find("Talk(Clone)"));

		// Three focus taps go through the item page and stage cell 0 into the game, leaving the
		// state at 4.
		Tap("FocusButton");
		Assert.NotNull(Host.Find("ItemPage(Clone)"));
		Tap("FocusButton");
		Assert.NotNull(Host.Find("StageCell_0"));
		Tap("FocusButton");
		Assert.Equal("Load", Host.Loaded[Host.Loaded.Count - 1]);
		Assert.Equal(4, GlobalData.getTutorialHandler().getState());
	}

	[Fact]
	public void TheTutorialLevelsUpTheK9AndGivesTheIzh43()
	{
		TestGame.NewSave();
		TestGame.Start("Menu");
		ToTitle();
		// Six advances reach the weapon lesson: the focus opens the weapon page, then starts a
		// 30-second K-9 level-up.
		for (int i = 0; i < 6; i++)
			GlobalData.getTutorialHandler().setNextState();
		Tap("TitleStartButton");

		Tap("FocusButton");
		Assert.NotNull(Host.Find("WeaponPage(Clone)"));
		Tap("FocusButton");
		Assert.True(Weapons.getWeaponDataByID(PrefabManager.WEAPON.K_9).isDoingLevelUp());
		Assert.Equal("Your K-9 reaches level 1 in 00:00:30.", Text("TalkLabel"));
		Tap("TalkButton");
		Tap("TalkButton");
		// Two talks later the IZH 43 is opened with its unlock popup; after OK and one more talk
		// the page closes at state 11.
		Assert.True(Weapons.getWeaponDataByID(PrefabManager.WEAPON.IZH_43).isOpen());
		Assert.Equal("IZH 43", Text("SubMessage"));
		Tap("OKButton");
		Assert.Equal("Let's go back and play the next stage.", Text("TalkLabel"));
		Tap("TalkButton");
		Assert.Null(Host.Find("WeaponPage(Clone)"));
		Assert.Equal(11, GlobalData.getTutorialHandler().getState());
	}

	[Fact]
	public void BackFromTheTutorialsSecondStageTheK9LevelUpEnds()
	{
		TestGame.NewSave();
		TestGame.Start("Menu");
		ToTitle();
		for (int i = 0; i < 14; i++)
			GlobalData.getTutorialHandler().setNextState();
		WeaponDataUnit k9 = Weapons.getWeaponDataByID(PrefabManager.WEAPON.K_9);
		// The level-up still has 60,000 to run, yet with mGameType STAGE at state 14 the menu ends
		// it at once and moves the state to 15.
		k9.setLevelUpEndTime(Times.getNowTime() + 60000);
		GameStartData.mGameType = GameDefine.GAMETYPE.STAGE;
		Tap("TitleStartButton");

		Assert.Equal(1, k9.getLevel());
		Assert.False(k9.isDoingLevelUp());
		Assert.Equal(15, GlobalData.getTutorialHandler().getState());
		Assert.Equal("Your K-9 is stronger now.", Text("TalkLabel"));
	}
}
