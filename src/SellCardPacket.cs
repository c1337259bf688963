/// <summary>
/// Sells a card: pays the refund of its class level in coins and removes it.
/// </summary>
public class SellCardPacket
{
	public SellCardPacket() { }
	public void send(CardDefine.CARD_ID card_id, DataQueue queue)
	{
		CardDataUnit card_data	= GlobalData.getCardData().getCardDataByCardID(card_id);
		if(card_data == null)
		{
			queue.Add(0);
			queue.Add("This card is not in the deck.");
			return;
		}
		GlobalData.calCoinCount(ChargeData.getCardRefund().getPrice(card_data.getClassLevel()));
		GlobalData.getCardData().deleteCardData(card_id);
		DataStoreHandler.save();
		queue.Add(1);
	}
}
