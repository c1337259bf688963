/*
 * Builds and manages the scrollable list of cards on the deck board, one fixed-size cell per deck
 * slot, plus a floating detail window opened by tapping a card. LoadData fills tableData from the
 * shared card save data, and the base TableViewController renders it. clickCard dims every other
 * cell and places a DeckWindow beside the tapped one. Button actions from that window go to the
 * parent CardDeckMgr, which then calls finishEquip or finishCardSell here to rebuild the list and
 * close the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class CardDeckScrollViewMgr : TableViewController<CardDeckCellData>, DeckWindowListener
{
	[SerializeField]	private GameObject Cell;
	[SerializeField]	private GameObject DeckWindowPrefab;

	private	float		CellWidth;
	private	float		CellHeight;

	private CardSaveData mCardSaveData;
	private GameObject mDeckWindow;

	protected override void Awake()
	{
		base.Awake();
		mCardSaveData	= GlobalData.getCardData();
		
		// The cell size is read once from the template cell and used for every index.
		CardDeckCellMgr cell_mgr			= Cell.GetComponent<CardDeckCellMgr>();
		CellWidth							= cell_mgr.CELL_WIDTH;
		CellHeight							= cell_mgr.CELL_HEIGHT;
	}
	protected override void Start()
	{
		base.Start();
		// The template cell is hidden so only the instances made by the table view appear.
		Cell.SetActive(false);
		LoadData();
	}
	public void LoadData()
	{
		int deck_slot				= mCardSaveData.getDeckSlotCount();
		CardDefine.CARD_ID equip_card_id		= transform.parent.GetComponent<CardDeckMgr>().getEquipCardID();
		Log.Print("MissionScrollViewMgr : LoadData() equip_card_id = " + equip_card_id);
		tableData						= new List<CardDeckCellData>();

		// Load
		int count					= 0;
		// Cards are packed from index 0 in their stored order. Deleted or equipped cards are
		// skipped without leaving a gap, so cell indices need not match save-data indices.
		for(int i=0; i<deck_slot; ++i)
		{
			CardDataUnit card_data = mCardSaveData.getCardDataByIndex(i);
			if(card_data != null)
			{
				if(CardDefine.isDeleted(card_data.getCardID()) == false &&		 // 삭제된 카드가 아니고
					mCardSaveData.isEquipCard(card_data.getCardID()) == false)	 // 현재 장착중이 카드가 아니어야 한다.
				{
					tableData.Add(new CardDeckCellData(count,card_data.getCardID(),false));
					count++;
				}
			}
		}
		// The remaining slots get empty cells that are created dark, e.g. 30 slots with 12
		// listable cards adds cells 12 to 29.
		for(int i=count; i<deck_slot; ++i)
		{
			tableData.Add(new CardDeckCellData(i,0,true));
		}

		setScrollPos(1.0f);
		UpdateContents();
	}
	public void reLoadData()
	{
		// Existing cells are destroyed before the data is cleared and rebuilt.
		destoryAllCells();
		tableData.Clear();
		LoadData();
	}
	protected override float CellWidthAtIndex(int index)
	{
		return CellWidth;
	}
	protected override float CellHeightAtIndex(int index)
	{
		return CellHeight;
	}
	protected override GameObject getCellObject(int index)
	{
		return Cell;
	}
	public void clickCard(int deck_index)
	{
		// The dark flag is read before closeDeckWindow clears all dim flags, so tapping a dimmed
		// cell while a window is open only closes that window.
		bool dark	= tableData[deck_index].isDark;
		if(mDeckWindow != null)
		{
			closeDeckWindow();
		}
		if(dark == false)
		{
			readyOpenDeckWindow(deck_index);
			makeDeckWindow(deck_index);
		}
	}
	void makeDeckWindow(int deck_index)
	{
		CardDeckCellData cell_data = tableData[deck_index];
		Vector2 size	= gameObject.GetComponent<RectTransform>().sizeDelta;

		float window_width	= 348.0f;
		float window_height	= 363.0f;
		float cardRightX	= getCellLeftX(deck_index)+CellWidthAtIndex(deck_index);
		float cardTopY	= getCellTopY(deck_index);
		float last_x	= cardRightX;
		float last_y	= cardTopY;

		// checking X Pos
		if(last_x+window_width>size.x)
		{
			// When the right side of the card would push the window past the view's width, the
			// window opens to the left of the card instead.
			last_x	= getCellLeftX(deck_index)-window_width;
		}
		// checking Y Pos
		if(cardTopY - visibleRect.y - window_height < -size.y)
		{
			// A window that would run past the bottom of the view is moved up by the overflow.
			// With a 600-high view and the card top 400 below the visible top, 400+363 overruns by
			// 163, so last_y rises by 163.
			last_y	+= -size.y - (cardTopY-visibleRect.y-window_height);
		}

		Transform content			= MainHandlerMgr.GetTransformInChildren(gameObject,"Content");
		mDeckWindow					= Instantiate(DeckWindowPrefab,content);
		mDeckWindow.transform.localPosition		= new Vector3(last_x,last_y);
		mDeckWindow.SetActive(true);
		mDeckWindow.GetComponent<DeckWindowMgr>().setCardData(cell_data,this);
	}
	void readyOpenDeckWindow(int deck_index)
	{
		int count	= tableData.Count;
		Log.Print("count : " + count);
		bool dark	= false;
		for(int i=0; i<count; ++i)
		{
			if(i == deck_index)
			{
				dark						= false;
			}
			else
			{
				dark						= true;
			}
			tableData[i].isDark				= dark;
		}
		UpdateContents();
	}
	void readyCloseDeckWindow()
	{
		int count	= tableData.Count;
		for(int i=0; i<count; ++i)
		{
			tableData[i].isDark				= false;
		}
		UpdateContents();
	}
	public void closeDeckWindow()
	{
		readyCloseDeckWindow();
		Destroy(mDeckWindow);
		mDeckWindow							= null;
	}
	public void onClosebuttonClick()
	{
		closeDeckWindow();
	}
	public void onSellButtonClick(CardDefine.CARD_ID card_id)
	{
		transform.parent.GetComponent<CardDeckMgr>().makeSellCardWindow(card_id);
	}
	public void onEquipButtonClick(CardDefine.CARD_ID card_id)
	{
		transform.parent.GetComponent<CardDeckMgr>().setEquipCard(card_id);
		closeDeckWindow();
	}
	public void finishCardSell()
	{
		reLoadData();
		closeDeckWindow();
	}
	public void finishEquip()
	{
		reLoadData();
		closeDeckWindow();
	}
}
