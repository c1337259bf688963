/// <summary>
/// Opens the next card box slot for its price.
/// </summary>
public class BuyCardBoxSocketPacket
{
	public BuyCardBoxSocketPacket() { }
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
		save_data.setBoxSlotCount(save_data.getBoxSlotCount() + price_count);
		DataStoreHandler.save();
		queue.Add(1);
	}
}
