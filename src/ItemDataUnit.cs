/// <summary>
/// The player's items by id: the level of a level item, the count of a counted item. A new player
/// has none.
/// </summary>
public class ItemDataUnit
{
	private int[] mValue = new int[ItemDefine.ITEM_COUNT];

	public int get(int item_id)
	{
		return mValue[ItemDefine.getItemIndex(item_id)];
	}

	public int getLevel(int item_id)
	{
		return get(item_id);
	}

	public bool isMaxValue(int item_id)
	{
		return get(item_id) >= (ItemDefine.isLevelItem(item_id) ? ItemDefine.MAX_LEVEL : ItemDefine.MAX_COUNT);
	}

	/// <summary>
	/// Adds value (negative to use items up), kept within 0 and the item's maximum.
	/// </summary>
	public void calItemValue(int item_id, int value)
	{
		int max = ItemDefine.isLevelItem(item_id) ? ItemDefine.MAX_LEVEL : ItemDefine.MAX_COUNT;
		int index = ItemDefine.getItemIndex(item_id);
		mValue[index] = System.Math.Clamp(mValue[index] + value, 0, max);
	}

	public void plusItemValue(int item_id, int value)
	{
		calItemValue(item_id, value);
	}

	public void write(DataQueue queue)
	{
		for (int i = 0; i < mValue.Length; i++)
			queue.Add(mValue[i]);
	}

	public void read(DataQueue queue)
	{
		for (int i = 0; i < mValue.Length; i++)
			mValue[i] = queue.GetInt();
	}
}
