/*
 * Runs the card page, which has three tabs (card slots, card book, card deck) and shows one board
 * at a time under BoardBack. Each tab toggle plays a sound, updates its tab look and rebuilds the
 * board through updateBoard, which destroys the previous board and instantiates the chosen prefab.
 * The slot board reports taps back through onCardSlotClick. That method opens the deck board for
 * an unlocked slot, offers to buy the next slot, or tells the player the slot is not yet
 * available. Start opens the slot tab and may show the card tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CardPageMgr : MonoBehaviour ,CardSlotListener
{
	/// <summary>
	/// Board type ids, also used as indices into mCardTab.
	/// </summary>
	public const int CARD_SLOT	= 0;
	public const int CARD_BOOK	= 1;
	public const int CARD_DECK	= 2;

	[SerializeField]	private GameObject CardSlotPrefab;
	[SerializeField]	private GameObject CardDeckPrefab;
	[SerializeField]	private GameObject CardBookPrefab;

	private MainHandlerMgr mMainHandler;

	private int iTabCount;
	private GameObject[] mCardTab;
	private GameObject mCardBoard;

	private GameObject mCardBookWindow;
	void Awake()
	{
		iTabCount	= 3;
		mCardTab	= new GameObject[iTabCount];

		mMainHandler	= GameObject.Find("MainHandler").GetComponent<MainHandlerMgr>();

		mCardTab[CARD_SLOT]	= MainHandlerMgr.GetTransformInChildren(this.gameObject,"CardSlotTab").gameObject;
		mCardTab[CARD_SLOT].GetComponent<Toggle>().onValueChanged.AddListener
		(
			delegate(bool value)
			{
				// This runs on every value change of the toggle, both on and off.
				GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
				setTabState(mCardTab[CARD_SLOT],value);
				updateBoard(CARD_SLOT,0);
			}
		);
		mCardTab[CARD_BOOK]	= MainHandlerMgr.GetTransformInChildren(this.gameObject,"CardBookTab").gameObject;
		mCardTab[CARD_BOOK].GetComponent<Toggle>().onValueChanged.AddListener
		(
			delegate(bool value)
			{
				GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
				setTabState(mCardTab[CARD_BOOK],value);
				updateBoard(CARD_BOOK,0);
			}
		);
		mCardTab[CARD_DECK]	= MainHandlerMgr.GetTransformInChildren(this.gameObject,"CardDeckTab").gameObject;
		mCardTab[CARD_DECK].GetComponent<Toggle>().onValueChanged.AddListener
		(
			delegate(bool value)
			{
				GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
				setTabState(mCardTab[CARD_DECK],value);
				updateBoard(CARD_DECK,0);
			}
		);
	}
	void Start()
	{
		setTabState(mCardTab[CARD_SLOT],true);
		setTabState(mCardTab[CARD_BOOK],false);
		setTabState(mCardTab[CARD_DECK],false);

		updateBoard(CARD_SLOT,0);
	
		// The tutorial page is made only when a tutorial handler exists and the card tutorial is
		// not yet done.
		if(GlobalData.getTutorialHandler() != null)
		{
			if(GlobalData.getTutorialHandler().getTutorialCard() == false)
			{
				MainHandlerMgr.getInstance().makeTutorialPage(TutorialPageMgr.TUTORIAL_TYPE.CARD);
			}
		}
	}
	public void onBackButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		mMainHandler.destroyCard();
		mMainHandler.setTopMenuType(TopMenuMgr.TYPE_ALL);
		mMainHandler.makeMainMenu();
	}

	void setTabState(GameObject tabObject,bool state)
	{
		tabObject.GetComponent<TabMgr>().OnTabStateChanged(state);
	}

	void updateBoard(int type,int slot_index)
	{
		GameObject board		= null;
		// The previous board is destroyed first, so only one board lives under BoardBack.
		Destroy(mCardBoard);
		if(type == CARD_SLOT)
		{
			board				= CardSlotPrefab;
		}
		else if(type == CARD_BOOK)
		{
			board				= CardBookPrefab;
		}
		else if(type == CARD_DECK)
		{
			board				= CardDeckPrefab;
		}
		Transform parent		= MainHandlerMgr.GetTransformInChildren(this.gameObject,"BoardBack");
		mCardBoard				= Instantiate(board,parent);
		mCardBoard.SetActive(true);
		// Only two boards get a setup call: the slot board receives this page as its tap listener,
		// and the deck board receives the slot to edit. The book board gets none.
		if(type == CARD_SLOT)
		{
			mCardBoard.GetComponent<CardSlotMgr>().makeCardSlot(this);
		}
		else if(type == CARD_DECK)
		{
			mCardBoard.GetComponent<CardDeckMgr>().setCardSlotIndex(slot_index);
		}
	}
	public void onCardSlotClick(int slot_index)
	{
		// With 3 unlocked slots, for example, slots 0 to 2 open the deck board, slot 3 offers a
		// purchase, and slots 4 and up show the notice.
		CardSaveData save_data	= GlobalData.getCardData();
		if(slot_index < save_data.getBoxSlotCount())	// 해금 했으면 슬롯 설정 창으로 들어간다.
		{
			// The tab looks are switched here in code, since this change does not come from
			// tapping a toggle.
			setTabState(mCardTab[CARD_SLOT],false);
			setTabState(mCardTab[CARD_BOOK],false);
			setTabState(mCardTab[CARD_DECK],true);
			updateBoard(CARD_DECK,slot_index);
		}
		else if(slot_index == save_data.getBoxSlotCount())	// 오픈 가능한 카드 슬롯이면 오픈을 결정하는 창으로 간다.
		{
			PopupWindowData data	= new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
			PopupWindowHandler.getInstance().addWindow(data, (window) =>
				{
					// Prices are looked up by slot index, the same index CardSlotMgr uses for the
					// price shown on a locked slot.
					int price_count	= ChargeData.getCardBoxSocket().getPriceCount(slot_index);
					int price_type	= ChargeData.getCardBoxSocket().getPriceType(slot_index);
					int price		= ChargeData.getCardBoxSocket().getPrice(slot_index);
					string message					= MenuString.loadSourceText(6,20);
					message							= StaticTools.subNextStrig(message,"@@");
 					string check					= MenuString.getAssetString(price_type,price);
					window.GetComponent<YesNoWindowMgr>().set(0,message,check,(script,button) =>
						{
							if(button == YesNoWindowMgr.BUTTON.YES)
							{
								DataQueue queue	= new DataQueue(255);
								BuyCardBoxSocketPacket packet	= new BuyCardBoxSocketPacket();
								packet.send(price_count,price_type,price,queue);
								if(queue!=null)
								{
									// The reply is int 1 for success, else an error string. On
									// success the slot board is rebuilt so the new slot shows as
									// open; on failure, YES in the error window opens the shop.
									if(queue.GetInt() == 1)
									{
										string str	= MenuString.loadText(6,6);
										PopupWindowData data2	= new PopupWindowData((int)PopupWindowHandler.ID.TIMER_NOTIFY);
										PopupWindowHandler.getInstance().addWindow(data2, (window2) =>
											{
												window2.GetComponent<TimerWindowMgr>().set(0,str,2000.0f,null);
											});
										updateBoard(CARD_SLOT,0);
										MainHandlerMgr.getInstance().updateTopMenu();
									}
									else
									{
										string str	= queue.GetString();
										PopupWindowData data2	= new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
										PopupWindowHandler.getInstance().addWindow(data2, (window2) =>
											{
												window2.GetComponent<YesNoWindowMgr>().set(0,str,null,(script2,button2) =>
													{
														if(button2 == YesNoWindowMgr.BUTTON.YES)
														{
															mMainHandler.makeShopWindow(1,false,false,null);
														}
													});
											});
									}
								}
							}
						});
				});
		}
		else if(slot_index > save_data.getBoxSlotCount())	// 그 이상은 slot_index 만큼 더 올려야 하니까 "뭘 더 전투를 해야합니다"를 알리는 창으로 간다.
		{
			string message	= MenuString.loadText(6,12);
			// *00 in the message becomes the slot index.
			string str		= message.Replace("*00",slot_index.ToString());

			PopupWindowData data	= new PopupWindowData((int)PopupWindowHandler.ID.TIMER_NOTIFY);
			PopupWindowHandler.getInstance().addWindow(data, (window) =>
				{
					window.GetComponent<TimerWindowMgr>().set(0,str,2000.0f,null);
				});
		}
	}
}
