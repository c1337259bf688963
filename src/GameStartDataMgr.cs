using System.Collections.Generic;

/// <summary>
/// Fills GameStartData for a game started from the menu, from the saved player: level, items,
/// brought weapons and cards.
/// </summary>
public class GameStartDataMgr
{
	public static void set(GameDefine.GAMETYPE game_type, int area_index, int stage_index, bool is_auto)
	{
		GameStartData.mInit = true;
		GameStartData.mDebugMode = MainHandlerMgr.GAME_DEBUG;
		GameStartData.mTutorial = !GlobalData.getTutorialHandler().isTutorialEnd();
		GameStartData.mMenuSceneName = "Menu";
		GameStartData.mGameType = game_type;
		GameStartData.mAreaIndex = area_index;
		GameStartData.mStageIndex = stage_index;
		GameStartData.mBossLevel = GlobalData.getBossHandler().getBossLevel();

		StageDataUnit stage = game_type == GameDefine.GAMETYPE.STAGE ? GlobalData.getStageHandler().getStageData(area_index, stage_index) : null;
		GameStartData.mStageLosingStreak = stage != null ? stage.getLosingStreak() : 0;
		GameStartData.mStagePlayCount = stage != null ? stage.getPlayCount() : 0;

		GameStartData.mPlayer = makePlayer();
		GameStartData.mWeapon = makeWeapon();
		GameStartData.mCard = makeCard();
	}

	/// <summary>
	/// The player's stats at the player's level; the health and power items add 1% stamina and
	/// attack per level and the point item 1% points per level. Grenades, bullet times and
	/// shields come from the saved items.
	/// </summary>
	private static GameStartDataPlayer makePlayer()
	{
		Player player = PrefabManager.GetInstance().GetPlayerPrefab(PrefabManager.PLAYER.PLAYER_1).GetComponent<Player>();
		ItemDataUnit item = GlobalData.getItemData();
		int level = GlobalData.getLevel();
		return new GameStartDataPlayer("PLAYER", player.GetPlayerIdx(),
			player.GetStat_Attack(level) * (1 + item.get(2) / 100f), player.GetStat_Defense(level), 3000f * (1 + item.get(1) / 100f),
			player.GetStat_Recovery(level), player.GetStat_Resistance(level), player.GetStat_Critial(level), player.GetStat_Pierce(level),
			player.GetStat_ExpUp(level), player.GetStat_ScoreUp(level) + item.get(3),
			item.get(4), item.get(5), item.get(7));
	}

	private static GameStartDataWeapon[] makeWeapon()
	{
		WeaponSaveData weapon_handler = GlobalData.getWeaponHandler();
		List<GameStartDataWeapon> list = new List<GameStartDataWeapon>();
		for (int i = 0; i < weapon_handler.getWeaponCount(); i++)
		{
			WeaponDataUnit unit = weapon_handler.getWeaponData(i);
			if (!unit.isBring())
				continue;
			Weapon weapon = PrefabManager.GetInstance().GetWeaponPrefab(unit.getID()).GetComponent<Weapon>();
			int level = unit.getLevel();
			list.Add(new GameStartDataWeapon(unit.getID(), weapon.GetStat_Attack(level), weapon.GetStat_Cooldown(level), weapon.GetStat_Magazine(level), weapon.GetStat_Reload(level), weapon.GetStat_Bullet(level), weapon.GetStat_Critical(level), weapon.GetStat_Pierce(level), weapon.GetStat_Accuracy(level), weapon.GetStat_Multishot(level), unit.getDurability()));
		}
		return list.ToArray();
	}

	/// <summary>
	/// The effects of the cards in the box slots and of the owned cards with a possession effect.
	/// </summary>
	private static GameStartDataCard makeCard()
	{
		CardSaveData card_data = GlobalData.getCardData();
		GameStartDataCard card = new GameStartDataCard();
		for (int i = 0; i < card_data.getCardListCount(); i++)
		{
			CardDataUnit unit = card_data.getCardDataByIndex(i);
			if (card_data.isEquipCard(unit.getCardID()) || CardDefine.isPossessionEffect(unit.getCardID()))
				card.add(CardDefine.getEffect(unit.getCardID()), CardDefine.getEffectValue(unit.getClassLevel(), unit.getLevel()));
		}
		return card;
	}
}
