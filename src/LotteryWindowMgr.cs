/*
 * Each button ends in drawCard: a ticket button first takes one ticket from GlobalData, a gacha
 * button first pays through BuyItemPacket. drawCard picks the card, adds it or merges it, saves,
 * then refreshes the ticket labels. A payment that fails opens a yes/no popup with the error,
 * whose yes button opens the shop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lottery window: draws a card for a card ticket, a premium ticket or the gacha price. A new card
/// is added and shown; a card already owned takes the drawn card's exp, shown by the level-up event.
/// </summary>
public class LotteryWindowMgr : MonoBehaviour
{
	/// <summary>
	/// Indexes into ChargeData's gacha price tables; the coin row draws a normal card, the diamond
	/// row a premium one.
	/// </summary>
	const int GACHA_COIN	= 0;
	const int GACHA_DIAMOND	= 1;

	[SerializeField]	private Text TicketLabel;
	[SerializeField]	private Text PremiumTicketLabel;
	[SerializeField]	private GameObject NewCardEvent;
	[SerializeField]	private CardMgr NewCard;
	[SerializeField]	private CardLevelUpEventMgr LevelUpEvent;
	[SerializeField]	private GameObject LevelUpEffect;

	private MainHandlerMgr mMainHandler;

	void Start()
	{
		mMainHandler	= MainHandlerMgr.getInstance();
		LevelUpEvent.SetClose(() => LevelUpEvent.gameObject.SetActive(false));
		setTicketCount();
	}
	void setTicketCount()
	{
		TicketLabel.text		= "x " + GlobalData.getCardTicketCount();
		PremiumTicketLabel.text	= "x " + GlobalData.getCardPremiumTicketCount();
	}
	public void onTicketButtonClick()
	{
		// With no ticket left the click does nothing, so the count never goes below zero.
		if(GlobalData.getCardTicketCount() > 0)
		{
			GlobalData.addCardTicketCount(-1);
			drawCard(false);
		}
	}
	public void onPremiumTicketButtonClick()
	{
		if(GlobalData.getCardPremiumTicketCount() > 0)
		{
			GlobalData.addCardPremiumTicketCount(-1);
			drawCard(true);
		}
	}
	public void onCoinButtonClick()
	{
		buyCard(GACHA_COIN,false);
	}
	public void onDiamondButtonClick()
	{
		buyCard(GACHA_DIAMOND,true);
	}
	void buyCard(int index,bool premium)
	{
		int price_type	= ChargeData.getGacha().getPriceType(index);
		// A null error means the price was paid; any other value is the message shown in the
		// popup.
		string error	= BuyItemPacket.pay(price_type,ChargeData.getGacha().getPrice(index));
		if(error == null)
		{
			drawCard(premium);
			mMainHandler.updateTopMenu();
			return;
		}
		PopupWindowData data	= new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
		PopupWindowHandler.getInstance().addWindow(data, (window) =>
			{
				window.GetComponent<YesNoWindowMgr>().set(0,error,null,(script,button) =>
					{
						if(button == YesNoWindowMgr.BUTTON.YES)
						{
							// Price type 2 opens shop page 1, any other type page 2.
							mMainHandler.makeShopWindow(price_type == 2 ? 1 : 2,false,false,null);
						}
					});
			});
	}
	/// <summary>
	/// A premium draw gives a card of class level 1. A drawn card is worth its exp plus one level
	/// of its class when it merges into the same card already owned.
	/// </summary>
	void drawCard(bool premium)
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_CASH);
		List<CardDefine.CARD_ID> card_list	= new List<CardDefine.CARD_ID>();
		// The pool is every CARD_ID not marked deleted, each equally likely, since Random.Range
		// with ints excludes its upper bound.
		foreach(CardDefine.CARD_ID id in Enum.GetValues(typeof(CardDefine.CARD_ID)))
		{
			if(CardDefine.isDeleted(id) == false)
			{
				card_list.Add(id);
			}
		}
		CardDefine.CARD_ID card_id	= card_list[UnityEngine.Random.Range(0,card_list.Count)];
		CardDataUnit lottery_card	= new CardDataUnit(card_id,premium ? 1 : 0,0);
		CardSaveData save_data		= GlobalData.getCardData();
		CardDataUnit have_card		= save_data.getCardDataByCardID(card_id);
		if(have_card == null)
		{
			save_data.add(lottery_card);
			NewCardEvent.SetActive(true);
			NewCard.UpdateContent(card_id,lottery_card.getClassLevel(),lottery_card.getLevel());
		}
		else
		{
			// The copy is taken before the exp changes so the level-up event can show the card
			// before and after the merge.
			CardDataUnit old_card	= new CardDataUnit();
			old_card.copy(have_card);
			have_card.setTotalExp(have_card.getTotalExp() + lottery_card.getTotalExp() + CardLevelData.getExpByClassLevel(lottery_card.getClassLevel()));
			LevelUpEvent.gameObject.SetActive(true);
			LevelUpEvent.startEvent(lottery_card,old_card,have_card);
			LevelUpEffect.SetActive(true);
		}
		// This one save also keeps the ticket taken or the price paid by the caller.
		DataStoreHandler.save();
		setTicketCount();
	}
	public void onNewCardOKButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		NewCardEvent.SetActive(false);
	}
	public void onBackButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		// Leaving restores the full top menu that this window replaced.
		mMainHandler.destroyLotteryWindow();
		mMainHandler.setTopMenuType(TopMenuMgr.TYPE_ALL);
	}
}
