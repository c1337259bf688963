/*
 * Builds the card slot board: one SlotBoard per box slot, up to CardSaveData.BOX_SLOT_COUNT, each
 * given its index and the listener that receives its taps. Unlocked slots show their card and its
 * description, or the deck label when empty. Locked slots show a lock, the level that opens them
 * and their price.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSlotMgr : MonoBehaviour
{
	[SerializeField]	private GameObject SlotBoardPrefab;

	private CardSaveData mCardSaveData;
	private int iSlotCount;
	private GameObject[] mSlotBoard;
	void Awake()
	{
		iSlotCount				= CardSaveData.BOX_SLOT_COUNT;
		mSlotBoard				= new GameObject[iSlotCount];
		mCardSaveData			= GlobalData.getCardData();
	}
	public void makeCardSlot(CardSlotListener listener)
	{
		GameObject parent		= MainHandlerMgr.GetTransformInChildren(this.gameObject,"SlotLayoutGroup").gameObject;
		for(int i=0; i<iSlotCount; ++i)
		{
			mSlotBoard[i]	= Instantiate(SlotBoardPrefab,parent.transform);
			mSlotBoard[i].SetActive(true);
			SlotBoardMgr script					= mSlotBoard[i].GetComponent<SlotBoardMgr>();
			script.setSlotIndex(i);
			script.setCardSlotListener(listener);
			// Slots below the unlocked count are open, e.g. with 2 unlocked, slots 0 and 1 show
			// their cards and the rest are locked.
			if(i < mCardSaveData.getBoxSlotCount())		// 카드 슬롯 해금이 풀려 있으면 해당 카드가 보여진다.
			{
				CardDataUnit card_data	= GlobalData.getCardData().getCardDataByCardID(mCardSaveData.getCardBoxID(i));
				if(card_data != null)
				{
					script.setCard(card_data);
				}
				else
				{
					script.setCardDeckLabelActive(true);
				}
				script.setLockImageActive(false);
				script.setExplainActive(true);
				// An empty unlocked slot gets null explain text.
				string text	= null;
				if(card_data != null)
				{
					text	= MenuString.getCardText(card_data.getCardID(),card_data.getClassLevel(),card_data.getLevel());
				}
				script.setExplainText(text);
			}
			else
			{
				script.setLockImageActive(true);
				script.setCardDeckLabelActive(false);
				ChargeUnit charge_unit	= ChargeData.getCardBoxSocket();
				string str				= string.Format("Level <Color=green>{0}</color> OPEN",CardDefine.getCardSocketOpen(i));
				// The price is looked up by slot number, matching the purchase prompt in
				// CardPageMgr.onCardSlotClick.
				string price			= MenuString.getAssetString(charge_unit.getPriceType(i),charge_unit.getPrice(i));
				script.setExplainActive(true);
				script.setExplainText(str,price);
			}
		}
	}
}
