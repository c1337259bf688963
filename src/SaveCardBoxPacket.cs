/// <summary>
/// Puts a card in a box slot; NONE empties it.
/// </summary>
public class SaveCardBoxPacket
{
	public SaveCardBoxPacket() { }
	public void send(int slot_index, CardDefine.CARD_ID card_id, DataQueue queue)
	{
		GlobalData.getCardData().setCardBoxID(slot_index,card_id);
		DataStoreHandler.save();
		queue.Add(1);
	}
}
