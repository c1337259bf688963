/// <summary>
/// The cards: each adds one GameStartDataCard effect, in percent, while it sits in a box slot, or
/// just by being owned when it has a possession effect. Class levels run 0 to MAX_CLASS_LEVEL.
/// </summary>
public class CardDefine
{
	public enum CARD_ID
	{
		NONE = 0,
		INVINCIBLE_1,
		BOMBER_1,
		SUPPLY_1,
		GOLD_1,
		SNIPER_1,
		TANK_BUSTER_1,
		LAST,
	}

	public const int MAX_CLASS_LEVEL = 4;

	private static readonly string[] NAME = { "Invincible", "Bomber", "Supply", "Gold", "Sniper", "Tank Buster" };
	private static readonly GameStartDataCard.CARD[] EFFECT =
	{
		GameStartDataCard.CARD.POINT, GameStartDataCard.CARD.BOOM_DAMAGE, GameStartDataCard.CARD.BULLET_DROP,
		GameStartDataCard.CARD.COIN, GameStartDataCard.CARD.HEADSHOT_POINT, GameStartDataCard.CARD.TANK_POINT,
	};

	public static string getCardName(CARD_ID card_id)
	{
		return isDeleted(card_id) ? null : NAME[(int)card_id - 1];
	}

	public static GameStartDataCard.CARD getEffect(CARD_ID card_id)
	{
		return EFFECT[(int)card_id - 1];
	}

	/// <summary>
	/// Percent a card adds: 5 per class level step plus its level, e.g. class 0 level 3 gives 8.
	/// </summary>
	public static int getEffectValue(int class_level, int level)
	{
		return 5 * (class_level + 1) + level;
	}

	/// <summary>
	/// The player level shown as opening a box slot: 0, 5, 10, ...
	/// </summary>
	public static int getCardSocketOpen(int slot_index)
	{
		return slot_index * 5;
	}

	public static int getMaxLevel(int class_level)
	{
		return 5 * (class_level + 1);
	}

	/// <summary>
	/// True for ids that are not cards (NONE and anything past the table).
	/// </summary>
	public static bool isDeleted(CARD_ID card_id)
	{
		return card_id <= CARD_ID.NONE || card_id >= CARD_ID.LAST;
	}

	public static bool isPossessionEffect(CARD_ID card_id)
	{
		return card_id == CARD_ID.INVINCIBLE_1;
	}
}
