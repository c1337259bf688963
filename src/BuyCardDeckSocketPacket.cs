/// <summary>
/// Buys price_count more deck places for the price, up to 52.
/// </summary>
public class BuyCardDeckSocketPacket
{
	public BuyCardDeckSocketPacket() { }
	public void send(int price_count, int price_type, int price, DataQueue queue)
	{
		string error	= BuyItemPacket.pay(price_type,price);
		if(error != null)
		{
			queue.Add(0);
			queue.Add(error);
			return;
		}
		CardSaveData save_data	= GlobalData.getCardData();
		save_data.setDeckSlotCount(System.Math.Min(save_data.getDeckSlotCount() + price_count,52));
		DataStoreHandler.save();
		queue.Add(1);
	}
}
