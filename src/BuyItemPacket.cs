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
		int price_type = item.getPriceType(index);
		int price = ItemDefine.isLevelItem(item_id) ? item.multiplePrice(index, level) : item.getPrice(index);
		bool is_diamond = (price_type == 2);

		if ((is_diamond ? GlobalData.getDiamondCount() : GlobalData.getCoinCount()) < price)
		{
			queue.Add(RESULT_SHORTAGE);
			queue.Add(is_diamond ? MSG_SHORTAGE_DIAMOND : MSG_SHORTAGE_COIN);
			return;
		}

		if (is_diamond)
			GlobalData.calDiamondCount(-price);
		else
			GlobalData.calCoinCount(-price);
		GlobalData.getItemData().plusItemValue(item_id, 1);
		DataStoreHandler.save();
		queue.Add(ChargeData.CHARGE_SUCCESS);
	}
}
