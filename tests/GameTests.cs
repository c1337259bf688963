/*
 * Drives whole games through the Host test harness: each test starts a scene, taps named objects
 * and steps frames, then checks HUD texts, GameResultData and the saved player data. StartFromMenu
 * and StepUntil carry most tests from the title to a running game. StepUntil treats 60 steps as
 * one second and fails the test if its condition never turns true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game scene: Load, CubeZombieGame with a stage, waves, shooting, game over, results and the way back to the menu.
public class GameTests
{
	private static bool Active(string name) => Host.Find(name) != null;

	/// <summary>
	/// True only once GameProcess has an instance and that instance has a player object.
	/// </summary>
	private static bool InGame() => GameProcess.GetInstance() != null && GameProcess.GetInstance().GetPlayer() != null;

	private static string Text(string name) => Host.Find(name).GetComponent<Text>().text;

	private static void StepUntil(Func<bool> done, float seconds)
	{
		// At most seconds × 60 steps, so 1.5 seconds allows 90; the loop stops early once done is
		// true, and the final assert fails on a timeout.
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Host.Step();
		Assert.True(done());
	}

	// A player past the menu tutorial starts a game from the main menu: survival and stage through the item page
	// (and the stage page), the boss game as the boss window's yes does.
	private static void StartFromMenu(GameDefine.GAMETYPE type, int seed = 1)
	{
		TestGame.NewSave();
		TestGame.Start("Menu", seed);
		StepUntil(() => Active("TitleStartButton"), 10);
		TutorialHandler tutorial = GlobalData.getTutorialHandler();
		// The menu tutorial is advanced to its end so the title tap opens the ordinary main menu.
		while (!tutorial.isTutorialEnd())
			tutorial.setNextState();
		Host.Tap("TitleStartButton");
		Host.Step();
		// The boss game is started by calling startStageGame directly, and the tap loop below is
		// skipped for it.
		if (type == GameDefine.GAMETYPE.BOSS)
			MainHandlerMgr.getInstance().startStageGame(type, 0, 0, false);
		string[] taps = type == GameDefine.GAMETYPE.SURVIVAL ? new[] { "SurvivalButton", "StartButton" } : new[] { "StageButton", "StartButton", "StageCell_0" };
		for (int i = 0; type != GameDefine.GAMETYPE.BOSS && i < taps.Length; i++)
		{
			Assert.True(Host.Tap(taps[i]), taps[i]);
			Host.Step();
		}
		// The weapon board must appear within a second; one more step lets its Weapon child exist
		// before the check.
		StepUntil(() => Active("WeaponBoard"), 1);
		Host.Step();
		Assert.NotNull(Host.Find("WeaponBoard").GetComponent<WeaponBoardMgr>().GetComponentInChildren<Weapon>());
		StepUntil(InGame, 5);
	}

	private static void BackToMenu(string button)
	{
		Assert.True(Host.Tap(button));
		StepUntil(() => Active("MainMenu(Clone)"), 5);
	}

	[Fact]
	public void SurvivalShootsWavesUntilGameOver()
	{
		StartFromMenu(GameDefine.GAMETYPE.SURVIVAL);
		Assert.Equal("WAVE 1", Text("Wave"));
		// Survival shows no Rank, unlike the stage game.
		Assert.False(Active("Rank"));

		Host.Press("RightScreen");
		Host.Seconds(20);
		Assert.True(GameResultData.mKill > 0);
		Assert.True(int.Parse(Text("Score")) > 0);
		Assert.NotEqual("WAVE 1", Text("Wave"));
		Assert.True(GameProcess.GetInstance().GetRankScore() > 0);

		// Up to 150 seconds for the player to die; the survival continue window is the Result
		// variant, priced 200 in Price2.
		StepUntil(() => Active("Continue Result"), 150);
		Assert.Equal(0f, GameProcess.GetInstance().GetPlayerScript().GetHp());
		Assert.Equal("200", Text("Price2"));
		Assert.False(Active("Continue MainMenu"));

		long coin = GlobalData.getCoinCount();
		int earned = GameResultData.mCoin;
		Assert.True(Host.Tap("ResultButton"));
		Host.Step();
		Assert.Equal(GameResultData.mKill.ToString(), Text("SimpleKill"));
		// No first-clear reward outside a stage.
		Assert.Equal(earned.ToString(), Text("SimpleCoin"));
		BackToMenu("XButton");
		Assert.True(GlobalData.getCoinCount() > coin);
	}

	[Fact]
	public void StageClearShowsResultAndOpensNextStage()
	{
		StartFromMenu(GameDefine.GAMETYPE.STAGE);
		Assert.True(Active("Rank"));
		Host.Press("RightScreen");
		StepUntil(() => Active("GameResult"), 180);
		Assert.Equal("WAVE 3", Text("Wave"));
		int coin = GameResultData.mCoin;
		Assert.True(coin >= StageDefine.getRewardCount(0, 0));
		Assert.Equal(GameResultData.mKill.ToString(), Text("Kill"));
		Assert.Equal(GameResultData.mHeadShot.ToString(), Text("Headshots"));
		Assert.Equal(((int) GameResultData.mScore).ToString(), Text("ResultScore"));
		Assert.Equal(coin.ToString(), Text("Coin"));
		// Substring(5) drops the first five characters of the rank's enum name, which is what the
		// label shows.
		Assert.Equal(GameResultData.mRank.ToString().Substring(5), Text("ResultRank"));

		long before = GlobalData.getCoinCount();
		BackToMenu("XButton");
		// Leaving the result pays exactly the game's coins, marks stage (0, 0) with state 1 and
		// opens stage index 1.
		Assert.Equal(before + coin, GlobalData.getCoinCount());
		Assert.True(GlobalData.getLevelPoint() > 0);
		StageSaveData stages = GlobalData.getStageHandler();
		Assert.Equal(1, stages.getStageData(0, 0).getState());
		Assert.Equal(1, stages.getLastOpenStageIndex());
	}

	[Fact]
	public void GameOverExitOpensNothing()
	{
		StartFromMenu(GameDefine.GAMETYPE.STAGE);
		StepUntil(() => Active("Continue MainMenu"), 120);
		Assert.Equal("200", Text("Price"));
		BackToMenu("ExitButton");
		StageDataUnit stage = GlobalData.getStageHandler().getStageData(0, 0);
		// Exiting from game over leaves the stage at state 0, counts one loss in its losing streak
		// and opens no further stage.
		Assert.Equal(0, stage.getState());
		Assert.Equal(1, stage.getLosingStreak());
		Assert.Equal(0, GlobalData.getStageHandler().getLastOpenStageIndex());
	}

	[Fact]
	public void RestartFromGameOverStartsWithFullHp()
	{
		StartFromMenu(GameDefine.GAMETYPE.STAGE);
		GameObject first = GameProcess.GetInstance().GetPlayer();
		StepUntil(() => Active("Continue MainMenu"), 120);
		Assert.True(Host.Tap("RestartButton"));
		Host.Step();
		Player player = GameProcess.GetInstance().GetPlayerScript();
		// Unity's == reports a destroyed GameObject as null, so this shows the restart replaced
		// the player.
		Assert.True(first == null);
		Assert.Equal(player.mStat_Hp, player.GetHp());
		Assert.False(Active("GameOver"));
		Assert.Equal("WAVE 1", Text("Wave"));
		Assert.Equal("0", Text("Score"));
		Assert.True(player.IsControlable());
	}

	[Fact]
	public void TestModeRestartsFromResult()
	{
		TestGame.NewSave();
		TestGame.Start("CubeZombieGame");
		StepUntil(InGame, 1);
		// Test mode, entered without the menu, gives the player five weapons, and ChangeButton
		// switches the shown one to the P90.
		Assert.Equal(5, GameProcess.GetInstance().GetPlayerScript().GetWeaponDataList().Length);
		Assert.True(Host.Tap("ChangeButton"));
		Host.Step();
		Assert.Equal("P90", Text("WeaponName"));
		StepUntil(() => Active("Continue Result"), 120);
		Host.Tap("ResultButton");
		Host.Step();
		Assert.True(Active("GameResult_Simple"));
		Host.Tap("XButton");
		Host.Step();
		Assert.False(Active("GameResult_Simple"));
		// Closing the simple result restarts the game in place with full hp, without loading the
		// Load scene.
		Assert.DoesNotContain("Load", Host.Loaded);
		Assert.Equal(GameProcess.GetInstance().GetPlayerScript().mStat_Hp, GameProcess.GetInstance().GetPlayerScript().GetHp());
	}

	[Fact]
	public void BossLeapsInThenTheHudShows()
	{
		StartFromMenu(GameDefine.GAMETYPE.BOSS);
		// The HUD stays hidden while the boss leaps in; after 1.1 seconds it has the boss
		// handler's level and is invincible, and three seconds later it is not, with MainUI and
		// BossHp shown.
		Assert.False(Active("MainUI"));
		Host.Seconds(1.1f);
		Enemy boss = GameProcess.GetInstance().GetBoss();
		Assert.Equal(GlobalData.getBossHandler().getBossLevel(), boss.mLevel);
		Assert.True(boss.IsInvincible());
		Host.Seconds(3);
		Assert.False(boss.IsInvincible());
		Assert.True(Active("MainUI"));
		Assert.True(Active("BossHp"));
	}

	[Fact]
	public void ShieldStopsHitsButNotBlasts()
	{
		TestGame.NewSave();
		TestGame.Start("CubeZombieGame");
		StepUntil(InGame, 1);
		Player player = GameProcess.GetInstance().GetPlayerScript();
		// With false the 100 damage is stopped and hp stays full; with true it gets through. The
		// Shield label reads 2 after both hits.
		player.Damage(100, false);
		Assert.Equal(player.mStat_Hp, player.GetHp());
		Assert.Equal("2", Text("Shield"));
		player.Damage(100, true);
		Assert.True(player.GetHp() < player.mStat_Hp);
		Assert.Equal("2", Text("Shield"));
	}
}
