/*
 * Drives the card deck board for one card box slot: it shows the card equipped in that slot
 * (level, experience bar, preview card, description) and handles equipping, unequipping, selling
 * and buying more deck space. CardPageMgr instantiates the board and calls setCardSlotIndex, which
 * reads the slot's card from the shared card save data and hands it to setSelectCard for every
 * display update. The child CardDeckScrollViewMgr lists the deck and calls back into setEquipCard
 * and makeSellCardWindow. After each equip, unequip or sale this class calls the list's
 * finishEquip or finishCardSell so the list is rebuilt. Server changes go through packets that
 * write their replies into a DataQueue, read right after each send.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CardDeckMgr : MonoBehaviour, YesNoWindowListener
{
	/// <summary>
	/// Window ids passed to the sell window and matched in onYesClick and onNoClick, so a reply
	/// carrying any other id does nothing here.
	/// </summary>
	const int ID_SELL_CARD_WINDOW = 1;
	const int ID_ERROR_WINDOW	= 2;

	[SerializeField]	private Text SlotNumberLabel;
	[SerializeField]	private Text CardLevel;
	[SerializeField]	private Image CardExpBar;
	[SerializeField]	private GameObject CardDeck;
	[SerializeField]	private GameObject CardPrefab;
	[SerializeField]	private Text CardExplainLabel;
	[SerializeField]	private GameObject SellButton;
	[SerializeField]	private GameObject UnEquipButton;
	[SerializeField]	private Text CardCountLabel;
	[SerializeField]	private GameObject PlusButton;

	/// <summary>
	/// Box slot being edited. It is set by setCardSlotIndex and sent with every SaveCardBoxPacket,
	/// so it must be set before any equip or unequip.
	/// </summary>
	private int iCardSlotIndex;
	private MainHandlerMgr mMainHandler;
	private CardSaveData mCardSaveData;
	/// <summary>
	/// Card currently shown as equipped in the slot. onYesClick compares it with iSellCardID to
	/// clear the slot when the equipped card is sold.
	/// </summary>
	private CardDefine.CARD_ID iEquipCardID;
	/// <summary>
	/// Card chosen in makeSellCardWindow, kept until the user confirms so onYesClick knows which
	/// card to sell.
	/// </summary>
	private CardDefine.CARD_ID iSellCardID;

	private GameObject mSellCardWindow;
	private GameObject mCard;


	void Awake()
	{
		// Finds the MainHandler object by name whenever this board is created; it later parents
		// the sell window and serves top-menu and shop calls.
		mMainHandler	= GameObject.Find("MainHandler").GetComponent<MainHandlerMgr>();
		mCardSaveData	= GlobalData.getCardData();

		setCardCount();
	}
	public void setCardSlotIndex(int slot_index)
	{
		iCardSlotIndex				= slot_index;
		// The label is one-based: slot index 0 shows "Slot No.1".
		SlotNumberLabel.text		= string.Format("Slot No.{0}",(slot_index+1));
		CardDefine.CARD_ID card_id	= mCardSaveData.getCardBoxID(iCardSlotIndex);
		setSelectCard(card_id);
	}
	public CardDefine.CARD_ID getEquipCardID()
	{
		return iEquipCardID;
	}
	/// <summary>
	/// Refreshes every part of the board from one card id. An id with no save data, such as NONE
	/// after unequipping, shows level 0/5, an empty bar, no card, no text and disabled sell and
	/// unequip buttons.
	/// </summary>
	public void setSelectCard(CardDefine.CARD_ID card_id)
	{
		iEquipCardID			= card_id;
		CardDataUnit card_data	= mCardSaveData.getCardDataByCardID(card_id);

		int level		= 0;
		int max_level	= 5;

		if(card_data != null)
		{
			level		= card_data.getLevel();
			max_level	= CardDefine.getMaxLevel(card_data.getClassLevel());
		}
		CardLevel.text	= string.Format("CARDLEVEL {0}/{1}",level,max_level);

		float exp_bar			= 0.0f;
		if(card_data != null)
		{
			// The fill is experience over the amount needed at the card's class level, e.g. 30 of
			// 120 gives 0.25.
			exp_bar					= (float)card_data.getExp() / (float)CardLevelData.getExpByClassLevel(card_data.getClassLevel());
		}
		CardExpBar.fillAmount	= exp_bar;

		setCard(card_data);

		if(card_data != null)
		{
			CardExplainLabel.text	= MenuString.getCardText(card_data.getCardID(),card_data.getClassLevel(),card_data.getLevel());
		}
		else
		{
			CardExplainLabel.text	= null;
		}
		if(card_data != null)
		{
			setButtonActive(SellButton,true);
			setButtonActive(UnEquipButton,true);
		}
		else
		{
			setButtonActive(SellButton,false);
			setButtonActive(UnEquipButton,false);
		}
	}
	/// <summary>
	/// Always removes the previous preview card first, so at most one card sits under CardDeck;
	/// with null data the preview is left empty.
	/// </summary>
	public void setCard(CardDataUnit card_data)
	{
		if(mCard != null)
		{
			Destroy(mCard);
		}
		if(card_data != null)
		{
			mCard = Instantiate(CardPrefab,CardDeck.transform);

			CardDefine.CARD_ID card_id	= card_data.getCardID();
			int class_level				= card_data.getClassLevel();
			int level					= card_data.getLevel();
			mCard.GetComponent<CardMgr>().UpdateContent(card_id,class_level,level);

			// Scales the 159-unit-wide card to the deck area's width less 8 units, e.g. a 167-wide
			// area gives scale 1.0 and a 326-wide area gives 2.0.
			float scale = (CardDeck.GetComponent<RectTransform>().sizeDelta.x-8.0f)/159.0f;
			mCard.transform.localScale = new Vector2(scale,scale);
			mCard.SetActive(true);
		}
	}
	public void onSelleButtonClick()
	{
		makeSellCardWindow(iEquipCardID);
	}
	public void onUnEquipButtonClick()
	{
		setUnEquipCard();
	}
	void setButtonActive(GameObject button_object,bool state)
	{
		if(state == true)
		{
			Log.Print("setSellButtonActive state == true");
			button_object.GetComponent<Button>().interactable							= true;
			MainHandlerMgr.GetTransformInChildren(button_object,"DisableImage").gameObject.SetActive(false);
		}
		else
		{
			Log.Print("setSellButtonActive state != true");
			button_object.GetComponent<Button>().interactable							= false;
			MainHandlerMgr.GetTransformInChildren(button_object,"DisableImage").gameObject.SetActive(true);
		}
	}
	public void setSellCard(CardDefine.CARD_ID card_id)
	{
		Log.Print("setSellCard() = " + card_id);
	}
	public void setEquipCard(CardDefine.CARD_ID card_id)
	{
		Log.Print("setEquipCard() = " + card_id);
		// Only ids ordered at or after INVINCIBLE_1 in the enum are equipped; any other id is only
		// logged.
		if(card_id >= CardDefine.CARD_ID.INVINCIBLE_1)
		{
			// The save data is updated and the slot saved before setSelectCard reads the card
			// back, and the list reload comes last so it sees the new equip state.
			equipCard(card_id);
			saveEquipCard(card_id);
			setSelectCard(card_id);
			GetComponentInChildren<CardDeckScrollViewMgr>().finishEquip();
		}
	}
	public void setUnEquipCard()
	{
		Log.Print("setUnEquipCard()");

		// Unequipping saves NONE into the slot, and setSelectCard's empty case then clears the
		// board.
		CardDefine.CARD_ID card_id	= CardDefine.CARD_ID.NONE;
		saveEquipCard(card_id);
		setSelectCard(card_id);
		GetComponentInChildren<CardDeckScrollViewMgr>().finishEquip();
	}
	public void makeSellCardWindow(CardDefine.CARD_ID card_id)
	{
		CardSaveData save_data	= GlobalData.getCardData();
		CardDataUnit card_data	= save_data.getCardDataByCardID(card_id);
		// Nothing opens when the card has no save data.
		if(card_data != null)
		{
			iSellCardID				= card_id;
			int class_level			= card_data.getClassLevel();

			// In the message, *00 becomes the card name and *01 the refund price for the card's
			// class level.
			string message			= MenuString.loadText(6,22)
										.Replace("*00",CardDefine.getCardName(card_data.getCardID()))
										.Replace("*01",ChargeData.getCardRefund().getPrice(class_level).ToString());

			GameObject prefab		= Resources.Load("Prefabs/Card/SellCardWindow") as GameObject;
			mSellCardWindow			= Instantiate(prefab, mMainHandler.transform);
			mSellCardWindow.SetActive(true);
			mSellCardWindow.GetComponent<SellCardWindowMgr>().set(ID_SELL_CARD_WINDOW,card_data,message,this);
		}
	}
	public void onYesClick(int window_id)
	{
		if(window_id == ID_SELL_CARD_WINDOW)
		{
			// The sale is sent with no reply read; afterwards the window is closed and the top
			// menu and card count are refreshed.
			DataQueue queue				= new DataQueue(255);
			SellCardPacket packet		= new SellCardPacket();
			packet.send(iSellCardID,queue);
			Destroy(mSellCardWindow);
			mMainHandler.updateTopMenu();
			setCardCount();
			// If the sold card was the equipped one, the slot is cleared through the unequip path,
			// which also saves NONE to the server.
			if(iSellCardID == iEquipCardID)
			{
				onUnEquipButtonClick();
			}
			GetComponentInChildren<CardDeckScrollViewMgr>().finishCardSell();
		}
	}
	public void onNoClick(int window_id)
	{
		if(window_id == ID_SELL_CARD_WINDOW)
		{
			Destroy(mSellCardWindow);
		}
	}

	public void equipCard(CardDefine.CARD_ID card_id)
	{
		// Replaces the card's save entry with a fresh copy. The entry is copied first because
		// deleteCardData removes the original, and the copy is then added back.
		CardDataUnit card_data	= mCardSaveData.getCardDataByCardID(card_id);
		if(card_data != null)
		{
			CardDataUnit new_data	= new CardDataUnit();
			new_data.copy(card_data);
			mCardSaveData.deleteCardData(card_id);
			mCardSaveData.add(new_data);
		}
	}

	void saveEquipCard(CardDefine.CARD_ID card_id)
	{
		DataQueue queue				= new DataQueue(255);
		SaveCardBoxPacket packet	= new SaveCardBoxPacket();
		packet.send(
			iCardSlotIndex,
			card_id,
			queue);
		// packet.send 할 때 변경되는 값들이 있을 수 있으니까 Queue에서 꼭 받아주어야 한다.
		queue.GetInt();
	}

	void setCardCount()
	{
		CardSaveData data	= GlobalData.getCardData();
		bool can_buy		= true;
		// At 52 or more deck slots the plus button is hidden, so no more space can be bought.
		if(data.getDeckSlotCount() >= 52)
		{
			can_buy			= false;
		}
		if(PlusButton != null)
		{
			PlusButton.SetActive(can_buy);
		}
		if(CardCountLabel != null)
		{
			CardCountLabel.text	= string.Format("{0} / {1}",data.getCardListCount(),data.getDeckSlotCount());
		}
	}
	public void OnPlusButtonClick()
	{
		int price_count	= GlobalData.getCardData().getDeckSlotCount();
		// Price row index taken from the current slot count, e.g. 28 slots gives (28-24)/4 = 1.
		// buyCardDeck repeats the same formula, so the confirmed price matches the one charged
		// while the count is unchanged.
		price_count		= (price_count - 24) / 4;

		int price_type	= ChargeData.getCardDeckSocket().getPriceType(price_count);
		int price		= ChargeData.getCardDeckSocket().getPrice(price_count);

		PopupWindowData data	= new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
		PopupWindowHandler.getInstance().addWindow(data, (window) =>
			{
				string message					= MenuString.loadSourceText(6,21);
				message							= StaticTools.subNextStrig(message,"@@[");
				message							= MenuString.replaceText(message);
 				string check					= MenuString.getAssetString(price_type,price);
				window.GetComponent<YesNoWindowMgr>().set(0,message,check,(script,button) =>
					{
						// Only the YES button leads to the purchase; any other button just closes
						// the window.
						if(button == YesNoWindowMgr.BUTTON.YES)
						{
							buyCardDeck();
						}
					});
			});
	}
	public void buyCardDeck()
	{
		int price_count	= GlobalData.getCardData().getDeckSlotCount();
		price_count		= (price_count - 24) / 4;
		DataQueue queue	= new DataQueue(255);
		BuyCardDeckSocketPacket packet	= new BuyCardDeckSocketPacket();
		int price_amount	= ChargeData.getCardDeckSocket().getPriceCount(price_count);
		int price_type		= ChargeData.getCardDeckSocket().getPriceType(price_count);
		int price			= ChargeData.getCardDeckSocket().getPrice(price_count);
		packet.send(price_amount,price_type,price,queue);
		if(queue!=null)
		{
			// The reply starts with an int where 1 means success. Otherwise a message string
			// follows, shown in a yes/no window whose YES opens the shop.
			if(queue.GetInt() == 1)
			{
				string str	= MenuString.loadText(6,14);
				PopupWindowData data	= new PopupWindowData((int)PopupWindowHandler.ID.TIMER_NOTIFY);
				PopupWindowHandler.getInstance().addWindow(data, (window) =>
					{
						window.GetComponent<TimerWindowMgr>().set(0,str,2000.0f,null);
					});
				MainHandlerMgr.getInstance().updateTopMenu();
				setCardCount();
			}
			else
			{
				string str	= queue.GetString();

				PopupWindowData data	= new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
				PopupWindowHandler.getInstance().addWindow(data, (window) =>
					{
						window.GetComponent<YesNoWindowMgr>().set(0,str,null,(script,button) =>
							{
								if(button == YesNoWindowMgr.BUTTON.YES)
								{
									mMainHandler.makeShopWindow(1,false,false,null);
								}
							});
					});
			}
		}
	}
}
