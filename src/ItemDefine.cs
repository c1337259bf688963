/// <summary>
/// Items 1 to 9 (health, power, point, grenade, bullet time, magazine, shield, critical, exp up)
/// sit at indexes 0 to 8 of the item tables. Items 1 to 3 have levels, the others are counted.
/// </summary>
public class ItemDefine
{
	public const int DIAMOND = 2;
	public const int COIN = 3;

	public const int ITEM_COUNT = 9;
	public const int MAX_LEVEL = 1000;
	public const int MAX_COUNT = 999;

	public static int getItemIndex(int item_id)
	{
		return item_id - 1;
	}

	public static bool isLevelItem(int item_id)
	{
		return item_id >= 1 && item_id <= 3;
	}
}
