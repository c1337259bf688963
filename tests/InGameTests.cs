/*
 * Tests in-game systems through the Host harness: grenades, shields and bleeding, the first
 * stage's tutorial, mission counts, start items, bullet time, pause, paid continues, supply cards
 * and the result ad. Games are entered either directly in test mode or from the main menu with
 * chosen items, diamonds and save changes. Checks read live state through the GP and Player
 * shortcuts, the HUD texts, and the sounds and scenes that Host records.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// In the game: grenade, bullet time, pause, continue, supplies, the result ad and the first stage's tutorial.
public class InGameTests
{
	/// <summary>
	/// Read again on each use, so after a restart these point at the current GameProcess and
	/// player.
	/// </summary>
	private static GameProcess GP => GameProcess.GetInstance();

	private static Player Player => GP.GetPlayerScript();

	private static bool Active(string name) => Host.Find(name) != null;

	private static string Text(string name) => Host.Find(name).GetComponent<Text>().text;

	private static void StepUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Host.Step();
		Assert.True(done());
	}

	// The editor's test mode: the game scene entered directly.
	private static void StartTestMode(int seed = 1)
	{
		TestGame.NewSave();
		TestGame.Start("CubeZombieGame", seed);
		StepUntil(() => GP.GetPlayer() != null, 1);
	}

	// A game started from the main menu with the saved items given (and what stock sets in the save).
	private static void StartFromMenu(GameDefine.GAMETYPE type, bool tutorialEnd, int grenades = 0, int diamonds = 0, Action stock = null)
	{
		TestGame.NewSave();
		TestGame.Start("Menu");
		StepUntil(() => Active("TitleStartButton"), 10);
		while (tutorialEnd && !GlobalData.getTutorialHandler().isTutorialEnd())
			GlobalData.getTutorialHandler().setNextState();
		// Item 4 holds the grenade count; it, the diamonds and whatever stock sets are in the save
		// before the title tap.
		GlobalData.getItemData().calItemValue(4, grenades);
		GlobalData.calDiamondCount(diamonds);
		stock?.Invoke();
		Host.Tap("TitleStartButton");
		Host.Step();
		// Up to five popups shown on opening are closed with OK; any still left fails the test.
		for (int i = 0; i < 5 && PopupWindowHandler.getInstance().isShowing(); i++)
		{
			Host.Tap("OKButton");
			Host.Step();
		}
		Assert.False(PopupWindowHandler.getInstance().isShowing());
		// The game is started by a direct call with 0, 0 and false rather than by tapping through
		// the stage page.
		MainHandlerMgr.getInstance().startStageGame(type, 0, 0, false);
		// GP is checked for null first, since the game scene may not have an instance yet.
		StepUntil(() => GP != null && GP.GetPlayer() != null, 5);
	}

	/// <summary>
	/// Living enemies whose x, z position lies within 30 of the point at the stage centre's x and
	/// -5.
	/// </summary>
	private static Enemy[] InGrenadeRange() => GP.GetEnemyList().Where(e => e.GetHp() > 0 && Tools.Angle.GetDistance(GP.GetStageCenter().x, -5, e.transform.position.x, e.transform.position.z) <= 30).ToArray();

	[Fact]
	public void GrenadeDamagesZombiesInRangeAndTakesOne()
	{
		StartFromMenu(GameDefine.GAMETYPE.STAGE, true, 2);
		Assert.Equal("2", Text("GrenadeCount"));
		StepUntil(() => InGrenadeRange().Length > 0, 10);
		// Taken before the tap, so the enemies checked are those in range when the grenade is
		// thrown.
		Enemy[] hit = InGrenadeRange();

		Assert.True(Host.Tap("GrenadeButton"));
		// The tap hurts at once, before any step: every enemy in range drops to 0 hp or below, and
		// the grenade stat, the saved item 4 and the label all fall from 2 to 1.
		Assert.All(hit, e => Assert.True(e.GetHp() <= 0));
		Assert.Equal(1, Player.mStat_Grenade);
		Assert.Equal(1, GlobalData.getItemData().get(4));
		Assert.Equal("1", Text("GrenadeCount"));
		Assert.Contains("Bomb", Host.Played);
		// The blast's effect objects appear only after one step.
		Host.Step();
		Assert.True(Active("ExplosionArea(Clone)"));
		Assert.True(Active("Spark(Clone)"));
		Assert.True(Active("EnemyDamage(Clone)"));

		// While the game is paused the blast's effects wait.
		Host.Tap("PauseButton");
		Host.Seconds(2);
		Assert.True(Active("Spark(Clone)"));
		Host.Tap("ResumeButton");
		Host.Seconds(1);
		Assert.False(Active("ExplosionArea(Clone)"));
		Assert.False(Active("Spark(Clone)"));
		Assert.False(Active("EnemyDamage(Clone)"));
	}

	[Fact]
	public void ShieldThenBleedingFromAZombieHit()
	{
		StartFromMenu(GameDefine.GAMETYPE.STAGE, true, 0, 0, () => GlobalData.getItemData().calItemValue(7, 1));
		// The saved item 7 gives one shield; a zombie hit within 20 seconds uses it, the saved
		// count falls to 0 and no damage debuff is applied.
		Assert.Equal(1, Player.mStat_Shield);
		StepUntil(() => Player.mStat_Shield == 0, 20);
		Assert.Equal(0, GlobalData.getItemData().get(7));
		Assert.True(Active("ShieldEffect"));
		Assert.Null(Player.GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_DAMAGE));
		Host.Seconds(0.5f);
		Assert.False(Active("ShieldEffect"));

		// A hit after the shield is gone brings bleeding together with the damage debuff.
		StepUntil(() => Player.GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_BLEEDING) != null, 2);
		Assert.NotNull(Player.GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_DAMAGE));
		GP.Grenade(false);
		// Hp still falls within a second while bleeding lasts; bleeding ends within two more
		// seconds and hp then rises.
		float hp = Player.GetHp();
		Host.Seconds(1);
		Assert.True(Player.GetHp() < hp);
		Host.Seconds(2);
		Assert.Null(Player.GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_BLEEDING));
		hp = Player.GetHp();
		Host.Seconds(1);
		Assert.True(Player.GetHp() > hp);
	}

	[Fact]
	public void TutorialTalksFocusesThenWavesStart()
	{
		StartFromMenu(GameDefine.GAMETYPE.STAGE, false, 2);
		// With the menu tutorial not ended, the stage game runs as the tutorial: HUD hidden, talk
		// 0 shown, no zombie within three seconds.
		Assert.True(GameStartData.mTutorial);
		Assert.False(Active("MainUI"));
		Assert.Equal(GameProcess.LoadText(0), Text("TalkLabel"));
		Host.Seconds(3);
		Assert.Equal(0, GP.GetEnemyCount());

		Host.Tap("TalkButton");
		Host.Tap("TalkButton");
		Host.Step();
		Assert.True(Active("MainUI"));
		Assert.Equal(GameProcess.LoadText(2), Text("TalkLabel"));

		// No zombie lives while the lesson runs, so a grenade is refused and nothing is taken.
		Host.Tap("GrenadeButton");
		Assert.Equal(2, Player.mStat_Grenade);
		Assert.Equal(2, GlobalData.getItemData().get(4));
		Assert.DoesNotContain("Bomb", Host.Played);

		Host.Tap("TalkButton");
		Host.Step();
		// The focus lies over the grenade button, then talk 3 follows, then the focus moves to the
		// bullet time button; tapping it ends the lesson and starts the waves.
		Assert.Equal(GP.GetGrenadeButton().transform.position, Host.Find("Focus(Clone)").transform.position);
		Host.Tap("FocusButton");
		Host.Step();
		Assert.Equal(GameProcess.LoadText(3), Text("TalkLabel"));
		Host.Tap("TalkButton");
		Host.Step();
		Assert.Equal(GP.GetBulletTimeButton().transform.position, Host.Find("Focus(Clone)").transform.position);
		Host.Tap("FocusButton");
		Host.Step();

		Assert.False(Active("Tutorial"));
		Assert.Contains("WaveStart", Host.Played);
		StepUntil(() => GP.GetAliveEnemyCount() > 0, 3);

		// Missions count only once the whole tutorial is over.
		Host.Press("RightScreen");
		StepUntil(() => GameResultData.mKill > 0, 20);
		Assert.Equal(0, GlobalData.getMissionHandler().getMissionDataByID(11).getRecordCount());

		// With no grenade left after the first wave, a grenade is given; once 10 zombies crowd in, the lesson points at it.
		Host.Tap("GrenadeButton");
		Host.Tap("GrenadeButton");
		Host.Press("RightScreen");
		StepUntil(() => Active("TalkLabel") && Text("TalkLabel") == GameProcess.LoadText(19), 90);
		Assert.Equal(1, Player.mStat_Grenade);
		Assert.True(GP.GetAliveEnemyCount() >= 10);
		Host.Tap("TalkButton");
		Host.Step();
		Assert.Equal(GP.GetGrenadeButton().transform.position, Host.Find("Focus(Clone)").transform.position);
		Host.Tap("FocusButton");
		Assert.Equal(0, Player.mStat_Grenade);
		Assert.False(GP.IsPause());
	}

	[Fact]
	public void MissionsCountKillsByWeaponType()
	{
		StartFromMenu(GameDefine.GAMETYPE.STAGE, true);
		Host.Press("RightScreen");
		StepUntil(() => GameResultData.mKill > 0 && GameResultData.mHeadShot > 0, 20);
		// Missions 11, 17 and 23 each record every kill, while mission 12 records none of them.
		Assert.Equal(GameResultData.mKill, GlobalData.getMissionHandler().getMissionDataByID(11).getRecordCount());
		// The kill missions count kills, not headshots.
		Assert.Equal(GameResultData.mKill, GlobalData.getMissionHandler().getMissionDataByID(17).getRecordCount());
		Assert.Equal(GameResultData.mKill, GlobalData.getMissionHandler().getMissionDataByID(23).getRecordCount());
		Assert.Equal(0, GlobalData.getMissionHandler().getMissionDataByID(12).getRecordCount());
	}

	[Fact]
	public void PowerMagazineCriticalAndExpUpHoldForTheGame()
	{
		StartFromMenu(GameDefine.GAMETYPE.STAGE, true, 0, 0, () =>
		{
			foreach (int id in new[] { 2, 6, 8, 9 })
				GlobalData.getItemData().calItemValue(id, id == 2 ? 500 : 2);
			WeaponDataUnit uzi = GlobalData.getWeaponHandler().getWeaponDataByID(PrefabManager.WEAPON.UZI);
			uzi.setLevel(1);
			uzi.setBring(true);
		});
		// Power Lv.500 adds 500% attack at level 1; one magazine, critical and exp up item is used.
		Assert.Equal(new[] { 500, 1, 1, 1 }, new[] { 2, 6, 8, 9 }.Select(GlobalData.getItemData().get));
		// Attack equals the Power level, 500; critical is the level-1 base plus CRITICAL_ITEM; exp
		// up is EXP_UP_ITEM.
		Assert.Equal(500f, GameStartData.mPlayer.Attack);
		Assert.Equal(Player.GetStat_Critial(1) + GameStartDataMgr.CRITICAL_ITEM, GameStartData.mPlayer.Critical);
		Assert.Equal(GameStartDataMgr.EXP_UP_ITEM, GameStartData.mPlayer.ExpUp);
		// The UZI's 300 bullets at level 1 and one more magazine of 30.
		WeaponData uzi = Player.GetWeaponDataList().First(w => w.mWeaponIdx == PrefabManager.WEAPON.UZI);
		Assert.Equal(330, uzi.mMagazine + uzi.mLeftBullet);
	}

	[Fact]
	public void BulletTimeSlowsTintsAndEnds()
	{
		StartTestMode();
		Host.Seconds(4);
		Material stage = MaterialManager.GetInstance().mMaterialList[0];
		Assert.Equal("Mobile/Diffuse", stage.shader.name);

		Assert.True(Host.Tap("BulletTimeButton"));
		// The count drops at once after the tap, and a second tap during bullet time leaves it at
		// 2.
		Assert.Equal("2", Text("BulletTimeCount"));
		Host.Seconds(1);
		Assert.True(Player.IsBulletTime());
		Assert.Equal(1f, Player.GetBulletTimeAlpha());
		// Zombies animate at 0.3 speed while the stage material uses Legacy Shaders/Diffuse; five
		// seconds later all of it is undone.
		Assert.Equal(0.3f, GP.GetEnemyList()[0].GetAnimationSpeed());
		Assert.True(Active("Shot"));
		Assert.True(Active("Tail(Clone)"));
		Assert.Equal("Legacy Shaders/Diffuse", stage.shader.name);

		Host.Tap("BulletTimeButton");
		Assert.Equal("2", Text("BulletTimeCount"));

		Host.Seconds(5);
		Assert.False(Player.IsBulletTime());
		Assert.False(Active("Shot"));
		Assert.Equal("Mobile/Diffuse", stage.shader.name);
	}

	[Fact]
	public void PauseContinueEscapeAndMainMenu()
	{
		StartFromMenu(GameDefine.GAMETYPE.SURVIVAL, true);
		Host.Seconds(2);
		Assert.True(Host.Tap("PauseButton"));
		Assert.True(GP.IsPause());
		Vector3 at = GP.GetEnemyList()[0].transform.position;
		Host.Seconds(1);
		// A paused game moves no zombie over a whole second.
		Assert.Equal(at, GP.GetEnemyList()[0].transform.position);

		Assert.True(Host.Tap("ResumeButton"));
		Assert.False(GP.IsPause());
		Assert.False(Active("GameMenu"));

		Host.KeyEscape();
		Assert.True(Active("GameMenu"));
		Host.Tap("CloseButton");
		// After CloseButton, an app pause through Host.Pause(true) opens the game menu again.
		Host.Pause(true);
		Assert.True(Active("GameMenu"));

		Assert.True(Host.Tap("MainMenuButton"));
		Assert.True(Host.Tap("YesButton"));
		StepUntil(() => Active("MainMenu(Clone)"), 5);
	}

	[Fact]
	public void ContinueCostsMoreEachTimeThenOpensShop()
	{
		StartFromMenu(GameDefine.GAMETYPE.STAGE, true, 0, 500);
		Host.Seconds(3);
		// Continues cost 200 then 300 diamonds, each paid at once and restoring full hp and
		// control; from 500 diamonds that leaves 0.
		for (int price = 200; price <= 300; price += 100)
		{
			Player.Damage(GameProcess.MAX_DAMAGE, true);
			Assert.True(Active("Continue MainMenu"));
			Assert.Equal(price.ToString(), Text("Price"));
			long diamonds = GlobalData.getDiamondCount();
			Assert.True(Host.Tap("ContinueButton"));
			Assert.Equal(diamonds - price, GlobalData.getDiamondCount());
			Assert.False(Active("GameOver"));
			Assert.Equal(Player.mStat_Hp, Player.GetHp());
			Assert.True(Player.IsControlable());
			Host.Seconds(1);
		}

		Player.Damage(GameProcess.MAX_DAMAGE, true);
		// The third continue asks 400, more than the 0 left, so the tap opens the shop, takes
		// nothing and leaves the game over screen.
		Assert.Equal("400", Text("Price"));
		Assert.True(Host.Tap("ContinueButton"));
		Assert.True(Active("ShopWindow(Clone)"));
		Assert.Equal(0, GlobalData.getDiamondCount());
		Assert.True(Active("GameOver"));
	}

	[Fact]
	public void SupplyCardsShowThenHideAndPay()
	{
		// Whichever reward the card holds (coins, diamonds, a grenade, a bullet time or a card ticket).
		Func<long> rewards = () => GlobalData.getCoinCount() + GlobalData.getDiamondCount() + Player.mStat_Grenade + Player.mStat_BulletTime + GlobalData.getCardTicketCount();
		StartTestMode();
		long before = rewards();
		Host.Press("RightScreen");
		StepUntil(() => Active("PresentCard(Clone)"), 60);
		Assert.Equal(GameProcess.GAMESTATE.SUPPLY, GP.GetGameState());
		Assert.Equal("WAVE 1", Text("Wave"));
		// The card's Count text, without its first character, is the amount added to the rewards
		// sum, and it comes during wave 1.
		Assert.Equal(before + int.Parse(Text("Count").Substring(1)), rewards());

		// The card hides itself within five seconds with the Hide animation; one step later play
		// resumes at wave 2.
		StepUntil(() => !Active("PresentCard(Clone)"), 5);
		Assert.Contains("anim Hide", Host.Played);
		Host.Step();
		Assert.Equal(GameProcess.GAMESTATE.PLAY, GP.GetGameState());
		Assert.Equal("WAVE 2", Text("Wave"));
	}

	[Fact]
	public void ResultAdPaysOnlyWhenWatched()
	{
		StartFromMenu(GameDefine.GAMETYPE.SURVIVAL, true);
		Host.Seconds(3);
		Player.Damage(GameProcess.MAX_DAMAGE, true);
		Assert.True(Host.Tap("ResultButton"));
		Assert.False(Active("SimpleAdButton"));
		// The HUD is hidden behind the result, so Escape opens no pause menu.
		Host.KeyEscape();
		Assert.False(Active("GameMenu"));
		long coin = GlobalData.getCoinCount();

		// Without a successful ad answer nothing is paid and no card shows; with AdHandler.Answer
		// set to SUCCESS the game's coins are added once more and the present card shows.
		GP.OnGameClear_Ad();
		Assert.Equal(coin, GlobalData.getCoinCount());
		Assert.False(Active("PresentCard(Clone)"));

		AdHandler.Answer = AdHandler.RESULT.SUCCESS;
		GP.OnGameClear_Ad();
		Assert.Equal(coin + GameResultData.mCoin, GlobalData.getCoinCount());
		Assert.True(Active("PresentCard(Clone)"));
	}
}
