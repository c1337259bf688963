using System.Collections.Generic;

/// <summary>
/// The player's cards (one per id, in the order they were added), the five box slots with the card
/// each holds, how many box slots are open, how many cards the deck may hold, and whether today's
/// attendance reward is waiting. A new player has no card, one open slot and 24 deck places.
/// </summary>
public class CardSaveData
{
	public const int BOX_SLOT_COUNT = 5;

	private List<CardDataUnit> mCardList = new List<CardDataUnit>();
	private CardDefine.CARD_ID[] mBoxID = new CardDefine.CARD_ID[BOX_SLOT_COUNT];
	private int iBoxSlotCount = 1;
	private int iDeckSlotCount = 24;
	private bool bAttendance;

	public void add(CardDataUnit data)
	{
		mCardList.Add(data);
	}

	public void deleteCardData(CardDefine.CARD_ID card_id)
	{
		mCardList.RemoveAll(card => card.getCardID() == card_id);
	}

	public CardDataUnit getCardDataByCardID(CardDefine.CARD_ID card_id)
	{
		return mCardList.Find(card => card.getCardID() == card_id);
	}

	public CardDataUnit getCardDataByIndex(int index)
	{
		return index < mCardList.Count ? mCardList[index] : null;
	}

	public int getCardListCount()
	{
		return mCardList.Count;
	}

	public int getBoxSlotCount()				{	return iBoxSlotCount;	}
	public void setBoxSlotCount(int count)		{	iBoxSlotCount = count;	}
	public int getDeckSlotCount()				{	return iDeckSlotCount;	}
	public void setDeckSlotCount(int count)		{	iDeckSlotCount = count;	}
	public bool isAttendance()					{	return bAttendance;		}
	public void setAttendance(bool state)		{	bAttendance = state;	}

	public CardDefine.CARD_ID getCardBoxID(int slot_index)
	{
		return mBoxID[slot_index];
	}

	public void setCardBoxID(int slot_index, CardDefine.CARD_ID card_id)
	{
		mBoxID[slot_index] = card_id;
	}

	public bool isEquipCard(CardDefine.CARD_ID card_id)
	{
		return System.Array.IndexOf(mBoxID, card_id) >= 0;
	}

	public void write(DataQueue queue)
	{
		queue.Add(mCardList.Count);
		foreach (CardDataUnit card in mCardList)
		{
			queue.Add((int)card.getCardID());
			queue.Add(card.getTotalExp());
		}
		foreach (CardDefine.CARD_ID card_id in mBoxID)
			queue.Add((int)card_id);
		queue.Add(iBoxSlotCount);
		queue.Add(iDeckSlotCount);
		queue.Add(bAttendance);
	}

	public void read(DataQueue queue)
	{
		mCardList.Clear();
		for (int i = queue.GetInt(); i > 0; i--)
			mCardList.Add(new CardDataUnit((CardDefine.CARD_ID)queue.GetInt(), 0, queue.GetInt()));
		for (int i = 0; i < BOX_SLOT_COUNT; i++)
			mBoxID[i] = (CardDefine.CARD_ID)queue.GetInt();
		iBoxSlotCount = queue.GetInt();
		iDeckSlotCount = queue.GetInt();
		bAttendance = queue.GetBoolean();
	}
}
