using System.Collections.Generic;

/// <summary>
/// Fills GameStartData for a game started from the menu, from the saved player: level, items,
/// brought weapons and cards.
/// </summary>
public class GameStartDataMgr
{
	// The critical and exp up items add these percents to the critical chance and the exp of the game that uses one.
	public const float CRITICAL_ITEM = 10f;
	public const float EXP_UP_ITEM = 50f;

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
	/// shields come from the saved items; a critical and an exp up item in stock are used.
	/// </summary>
	private static GameStartDataPlayer makePlayer()
	{
		Player player = PrefabManager.GetInstance().GetPlayerPrefab(PrefabManager.PLAYER.PLAYER_1).GetComponent<Player>();
		ItemDataUnit item = GlobalData.getItemData();
		int level = GlobalData.getLevel();
		return new GameStartDataPlayer("PLAYER", player.GetPlayerIdx(),
			player.GetStat_Attack(level) + item.get(2), player.GetStat_Defense(level), 3000f * (1 + item.get(1) / 100f),
			player.GetStat_Recovery(level), player.GetStat_Resistance(level), player.GetStat_Critial(level) + (useItem(8) ? CRITICAL_ITEM : 0), player.GetStat_Pierce(level),
			player.GetStat_ExpUp(level) + (useItem(9) ? EXP_UP_ITEM : 0), player.GetStat_ScoreUp(level) + item.get(3),
			item.get(4), item.get(5), item.get(7));
	}

	/// <summary>
	/// The brought weapons at their levels; a magazine item in stock is used and gives each weapon
	/// with a bullet reserve one more magazine.
	/// </summary>
	private static GameStartDataWeapon[] makeWeapon()
	{
		WeaponSaveData weapon_handler = GlobalData.getWeaponHandler();
		bool magazine = useItem(6);
		List<GameStartDataWeapon> list = new List<GameStartDataWeapon>();
		for (int i = 0; i < weapon_handler.getWeaponCount(); i++)
		{
			WeaponDataUnit unit = weapon_handler.getWeaponData(i);
			if (!unit.isBring())
				continue;
			Weapon weapon = PrefabManager.GetInstance().GetWeaponPrefab(unit.getID()).GetComponent<Weapon>();
			int level = unit.getLevel();
			float bullet = weapon.GetStat_Bullet(level);
			if (magazine && bullet >= 0)
				bullet += weapon.GetStat_Magazine(level);
			list.Add(new GameStartDataWeapon(unit.getID(), weapon.GetStat_Attack(level), weapon.GetStat_Cooldown(level), weapon.GetStat_Magazine(level), weapon.GetStat_Reload(level), bullet, weapon.GetStat_Critical(level), weapon.GetStat_Pierce(level), weapon.GetStat_Accuracy(level), weapon.GetStat_Multishot(level), unit.getDurability()));
		}
		return list.ToArray();
	}

	/// <summary>
	/// Uses one of a counted item for this game if one is in stock.
	/// </summary>
	private static bool useItem(int item_id)
	{
		ItemDataUnit item = GlobalData.getItemData();
		if (item.get(item_id) <= 0)
			return false;
		item.calItemValue(item_id, -1);
		return true;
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
