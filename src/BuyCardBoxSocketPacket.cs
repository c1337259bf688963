/// <summary>
/// Opens the next card box slot for its price.
/// </summary>
public class BuyCardBoxSocketPacket
{
	public BuyCardBoxSocketPacket() { }
	public void send(int price_count, int price_type, int price, DataQueue queue)
	{
		string error	= pay(price_type,price);
		if(error != null)
		{
			queue.Add(0);
			queue.Add(error);
			return;
		}
		CardSaveData save_data	= GlobalData.getCardData();
		save_data.setBoxSlotCount(save_data.getBoxSlotCount() + price_count);
		DataStoreHandler.save();
		queue.Add(1);
	}
	/// <summary>
	/// Takes the price in diamonds (type 2) or coins; answers null when paid, else the message.
	/// </summary>
	public static string pay(int price_type, int price)
	{
		if(price_type == 2)
		{
			if(GlobalData.getDiamondCount() < price)
			{
				return "Not enough diamonds. Buy more in the shop?";
			}
			GlobalData.calDiamondCount(-price);
		}
		else
		{
			if(GlobalData.getCoinCount() < price)
			{
				return "Not enough coins. Buy more in the shop?";
			}
			GlobalData.calCoinCount(-price);
		}
		return null;
	}
}
