/// <summary>
/// Buys one of a count item or one level of a level item at ChargeData.getItem's price.
/// Answers 1, or 2001 and the message to show.
/// </summary>
public class BuyItemPacket
{
	public const int RESULT_SHORTAGE = 2001;
	public const string MSG_SHORTAGE_COIN = "Not enough coins.\nBuy coins in the shop?";
	public const string MSG_SHORTAGE_DIAMOND = "Not enough diamonds.\nBuy diamonds in the shop?";

	public void send(int item_id, int level, DataQueue queue)
	{
		int index = ItemDefine.getItemIndex(item_id);
		ChargeUnit item = ChargeData.getItem();
		int price = ItemDefine.isLevelItem(item_id) ? item.multiplePrice(index, level) : item.getPrice(index);
		string error = pay(item.getPriceType(index), price);
		if (error != null)
		{
			queue.Add(RESULT_SHORTAGE);
			queue.Add(error);
			return;
		}

		GlobalData.getItemData().plusItemValue(item_id, 1);
		DataStoreHandler.save();
		queue.Add(ChargeData.CHARGE_SUCCESS);
	}

	/// <summary>
	/// Takes the price in diamonds (ItemDefine.DIAMOND) or coins; answers null when paid, else the shortage message.
	/// </summary>
	public static string pay(int price_type, int price)
	{
		bool is_diamond = (price_type == ItemDefine.DIAMOND);
		if ((is_diamond ? GlobalData.getDiamondCount() : GlobalData.getCoinCount()) < price)
			return is_diamond ? MSG_SHORTAGE_DIAMOND : MSG_SHORTAGE_COIN;

		if (is_diamond)
			GlobalData.calDiamondCount(-price);
		else
			GlobalData.calCoinCount(-price);
		return null;
	}
}
