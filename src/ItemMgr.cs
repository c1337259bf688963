/*
 * Drives the item screen shown before a game starts. Awake maps each of the nine item ids to its
 * tab button and wires each Toggle to setItemButtonState, which records the current item and
 * refreshes the preview, buy button and text labels. Buying runs buyItem, then a confirm window,
 * then onYesClick, which sends a BuyItemPacket. On success it refreshes counts, plays an effect
 * and updates the top menu; on failure it shows the returned message with an offer to open the
 * shop. The effect is removed by a 2-second timer, by a newer purchase or when this component is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemMgr : TimerMonoBehaviour, YesNoWindowListener, TimerListener
{
    [SerializeField]
    GameObject EffectPrefab = null;
    [SerializeField]
	private Text GameButtonLabel = null;

    MainHandlerMgr mMainHandler;
	private GameDefine.GAMETYPE iGameType;
    int iLevelItemCount;
    int iCountItemCount;
    GameObject[] mItem;
    int iCurrentItemID;
    private const int ID_SUCCESS_WINDOW = 1;
    private const int ID_FAIL_WINDOW = 2;
    private const int ID_SHORTAGE_COIN_WINDOW = 3;
    private const int ID_UPGRADE_WINDOW = 4;
    private const int ID_EFFECT_TIMER = 5;
    GameObject mEffect;

    private void Awake()
    {
        // Requires a scene object named "MainHandler" with a MainHandlerMgr, or Awake fails here.
        mMainHandler = GameObject.Find("MainHandler").GetComponent<MainHandlerMgr>();
        iLevelItemCount = 3;
        iCountItemCount = 6;
        // There are 3 level items and 6 count items, giving 9 slots. Ids 1 to 9 go into whatever
        // index getItemIndex returns, so that mapping must stay within 0 to 8.
        int alloc_size = iLevelItemCount + iCountItemCount;
        int index = ItemDefine.getItemIndex(1);
        mItem = new GameObject[alloc_size];
        mItem[index] = MainHandlerMgr.GetTransformInChildren(this.gameObject, "HealthItemButton").gameObject;
        // Each listener captures its own literal id, so toggling a button plays the select sound
        // and selects exactly that item.
        mItem[index].GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setItemButtonState(1, value);
        });
        index = ItemDefine.getItemIndex(2);
        mItem[index] = MainHandlerMgr.GetTransformInChildren(this.gameObject, "PowerItemButton").gameObject;
        mItem[index].GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setItemButtonState(2, value);
        });
        index = ItemDefine.getItemIndex(3);
        mItem[index] = MainHandlerMgr.GetTransformInChildren(this.gameObject, "PointItemButton").gameObject;
        mItem[index].GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setItemButtonState(3, value);
        });
        index = ItemDefine.getItemIndex(4);
        mItem[index] = MainHandlerMgr.GetTransformInChildren(this.gameObject, "GrenadeItemButton").gameObject;
        mItem[index].GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setItemButtonState(4, value);
        });
        index = ItemDefine.getItemIndex(5);
        mItem[index] = MainHandlerMgr.GetTransformInChildren(this.gameObject, "BulletTimeItemButton").gameObject;
        mItem[index].GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setItemButtonState(5, value);
        });
        index = ItemDefine.getItemIndex(6);
        mItem[index] = MainHandlerMgr.GetTransformInChildren(this.gameObject, "MagazineItemButton").gameObject;
        mItem[index].GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setItemButtonState(6, value);
        });
        index = ItemDefine.getItemIndex(7);
        mItem[index] = MainHandlerMgr.GetTransformInChildren(this.gameObject, "ShieldItemButton").gameObject;
        mItem[index].GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setItemButtonState(7, value);
        });
        index = ItemDefine.getItemIndex(8);
        mItem[index] = MainHandlerMgr.GetTransformInChildren(this.gameObject, "CriticalItemButton").gameObject;
        mItem[index].GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setItemButtonState(8, value);
        });
        index = ItemDefine.getItemIndex(9);
        mItem[index] = MainHandlerMgr.GetTransformInChildren(this.gameObject, "ExpUpItemButton").gameObject;
        mItem[index].GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setItemButtonState(9, value);
        });
    }

    void Start()
    {
        ItemDataUnit item_data = GlobalData.getItemData();
        // Fills the count labels for ids 1 to ITEM_COUNT, so every id in that range needs a slot
        // in mItem.
        for (int id = 1; id <= ItemDefine.ITEM_COUNT; id++)
        {
            setItemNumber(id, item_data.get(id));
        }
        // Item 1 is selected at start so the preview, buy button and labels show its data
        // immediately.
        setItemButtonState(1, true);
    }

    private void OnDestroy()
    {
        // The effect is instantiated without a parent, so it must be removed explicitly when this
        // screen goes away.
        Destroy(mEffect);
    
    }

    public void onBackButtonClick()
	{
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        // Going back closes the item screen and restores the full top menu.
        mMainHandler.destroyItem();
		mMainHandler.setTopMenuType(TopMenuMgr.TYPE_ALL);
	}
	public void onGameStartButtonClick()
	{
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        // STAGE closes this screen and hides the main menu before building the stage select.
        // SURVIVAL starts a game directly with zero arguments. PVP and other types do nothing
        // here.
        if (iGameType == GameDefine.GAMETYPE.STAGE)
		{
			mMainHandler.destroyItem();
			mMainHandler.SetMainMenuActive(false, false);
			mMainHandler.makeStage();
		}
		else if (iGameType == GameDefine.GAMETYPE.SURVIVAL)
		{
			mMainHandler.startStageGame(iGameType, 0, 0, false);
		}
	}
    public void onBuyButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        buyItem();
    }
	public void setGameType(GameDefine.GAMETYPE game_type)
	{
		// A type other than the three listed leaves the button label unchanged.
		this.iGameType = game_type;
        if(iGameType == GameDefine.GAMETYPE.STAGE)
        {
            GameButtonLabel.text = "STAGE";
        }
        else if(iGameType == GameDefine.GAMETYPE.SURVIVAL)
        {
            GameButtonLabel.text = "SURVIVAL";
        }
        else if(iGameType == GameDefine.GAMETYPE.PVP)
        {
            GameButtonLabel.text = "PVP";
        }
		setTutorial();
	}
	
    /// <summary>
    /// Opens a tutorial page only when a tutorial handler exists and the survival or PvP tutorial
    /// for the current type is not yet marked done. STAGE never opens one here.
    /// </summary>
    public void setTutorial()
    {
        TutorialHandler tutorial_handler = GlobalData.getTutorialHandler();
        if (tutorial_handler != null)
        {
			Log.Print("AAA");
            TutorialPageMgr.TUTORIAL_TYPE tutorial_type = TutorialPageMgr.TUTORIAL_TYPE.INVALID;
            if (iGameType == GameDefine.GAMETYPE.SURVIVAL)
			{
				Log.Print("BBB");
                if(!tutorial_handler.getTutorialSurvival())
                {
					Log.Print("CCC");
					tutorial_type = TutorialPageMgr.TUTORIAL_TYPE.SURVIVAL;
                }
            }
            else if (iGameType == GameDefine.GAMETYPE.PVP)
            {
                if (!tutorial_handler.getTutorialPvP())
                {
                    tutorial_type = TutorialPageMgr.TUTORIAL_TYPE.PVP;
                }
            }
            // INVALID means no tutorial is needed for this type or it has already been seen.
            if (tutorial_type != TutorialPageMgr.TUTORIAL_TYPE.INVALID)
            {
                MainHandlerMgr.getInstance().makeTutorialPage(tutorial_type);
            }
        }
    }

    private void setItemNumber(int item_id, int number)
	{
		int index = ItemDefine.getItemIndex(item_id);
		mItem[index].GetComponent<ItemButtonMgr>().setNumber(item_id, number);
	}
	private void setSelectItem(int item_id)
	{
		int index = ItemDefine.getItemIndex(item_id);
		// The "SelectedItem" child shows a copy of the chosen tab button.
		GameObject obj = MainHandlerMgr.GetTransformInChildren(this.gameObject, "SelectedItem").gameObject;
		SelectItemMgr script = obj.GetComponent<SelectItemMgr>();
		script.selectedItem(mItem[index]);
	}

	/// <summary>
	/// Listeners call this with both true and false. Only true changes the current item and
	/// refreshes the labels.
	/// </summary>
	private void setItemButtonState(int item_id, bool state)
	{
		int index = ItemDefine.getItemIndex(item_id);
		mItem[index].GetComponent<ItemButtonMgr>().OnTabStateChanged(state);
        if (state)
		{
			iCurrentItemID = item_id;
			setSelectItem(iCurrentItemID);
            setBuyButton(iCurrentItemID);
            // Level items look up their name with the stored level, and other items use 0.
            int level = 0;
            if (ItemDefine.isLevelItem(iCurrentItemID))
            {
    			level = GlobalData.getItemData().get(iCurrentItemID);
            }
            string name = MenuString.getItemName(iCurrentItemID, level);

			//Item Name Label
			Text item_name_label = MainHandlerMgr.GetTransformInChildren(this.gameObject, "ItemNameLabel").gameObject.GetComponent<Text>();
			item_name_label.text = name;

			//Title Label
			Text title_label = MainHandlerMgr.GetTransformInChildren(this.gameObject, "TitleLabel").gameObject.GetComponent<Text>();
            title_label.text = MenuString.getExplain1(iCurrentItemID);

			//Explain Label
			Text explain_label = MainHandlerMgr.GetTransformInChildren(this.gameObject, "ExplainLebel").gameObject.GetComponent<Text>();
			explain_label.text = MenuString.getExplain2(iCurrentItemID);
		}
	}
    /// <summary>
    /// Level items' price comes from multiplePrice at the current level, and other items use a
    /// fixed price. The stored value is passed on so BuyButtonMgr can swap the price for the max
    /// label.
    /// </summary>
    private void setBuyButton(int item_id)
    {
        int level = GlobalData.getItemData().get(item_id);
        int index = ItemDefine.getItemIndex(item_id);
        bool is_level_item = ItemDefine.isLevelItem(item_id);
        int price_type = ChargeData.getItem().getPriceType(index);
        int price = 0;
        if (is_level_item)
        {
            price = ChargeData.getItem().multiplePrice(index, level);
        }
        else
        {
            price = ChargeData.getItem().getPrice(index);
        }

        GameObject obj = MainHandlerMgr.GetTransformInChildren(this.gameObject, "BuyButton").gameObject;
        BuyButtonMgr script = obj.GetComponent<BuyButtonMgr>();
		script.setButton(item_id, price_type, price, level);
	}


	private void buyItem()
	{
        // When the current item is already at its max value, nothing happens and no confirm window
        // opens.
        if (!GlobalData.getItemData().isMaxValue(iCurrentItemID))
        {
            {
                int index = ItemDefine.getItemIndex(iCurrentItemID);
                int price_type = ChargeData.getItem().getPriceType(index);
                int price = 0;
                bool is_level_item = ItemDefine.isLevelItem(iCurrentItemID);
                int level = GlobalData.getItemData().getLevel(iCurrentItemID);
                if (is_level_item)
                {
                    price = ChargeData.getItem().multiplePrice(index, level);
                }
                else
                {
                    price = ChargeData.getItem().getPrice(index);
                }
                string body = null;
                // The confirmation text differs between a level upgrade and a count purchase.
                if (is_level_item)
                {
                    body = MenuString.loadText(6, 34);
                }
                else
                {
                    body = MenuString.loadText(6, 35);
                }
                string price_string = string.Format("~ x {0}", StaticTools.getNumberCommaString(price));
                // The window's answer is routed to onYesClick or onNoClick with ID_UPGRADE_WINDOW,
                // the same entry points the YesNoWindowListener interface exposes.
                mMainHandler.makeYesNoWindow(ID_UPGRADE_WINDOW, body, price_string, (YesNoWindowMgr script, YesNoWindowMgr.BUTTON button)=>
                {
                    if(button == YesNoWindowMgr.BUTTON.YES)
                    {
                        onYesClick(ID_UPGRADE_WINDOW);
                    }
                    else
                    {
                        onNoClick(ID_UPGRADE_WINDOW);
                    }
                });
            }
        }
	}
	public void onYesClick(int window_id)
	{
		// Only the upgrade window id is handled; other ids are ignored.
		if (window_id == ID_UPGRADE_WINDOW)
		{
            mMainHandler.destroyYesNoWindow();
            Log.Print("onYesClick!!");
            ItemDataUnit item_data = GlobalData.getItemData();
            int item_id = iCurrentItemID;
            int level = item_data.getLevel(item_id);

			//upgrade packet
			DataQueue data = new DataQueue(125);
			BuyItemPacket packet = new BuyItemPacket();
            // packet.send fills data with the reply, which is read back in order: first an int
            // result, then a message on failure.
            packet.send(item_id, level, data);

			//result convert
			int result = data.GetInt();
			Log.Print("result = "+ result);
			// A result of 1 means success. Any other value is followed by a message string that is
			// shown in a popup.
			if (result == 1)
			{
                GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_CLICK_GAMEBUTTON);
                // Values are re-read from item data after the send, so the count label, price and
                // name reflect the new level or count.
                setItemNumber(iCurrentItemID, item_data.get(iCurrentItemID));
				setItemButtonState(iCurrentItemID, true);
                // The effect is placed at the purchased item's tab button.
                startEffect(ItemDefine.getItemIndex(iCurrentItemID));
                mMainHandler.updateTopMenu();
                MainMenuPopupWindowScheduler.checkUnlockWeapon();
            }
            else
            {
                string body = data.GetString();
                PopupWindowData popup_data = new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
                PopupWindowHandler.getInstance().addWindow(popup_data, (GameObject window)=>
                {
                    // On failure, answering Yes opens the shop window; No just closes the popup.
                    window.GetComponent<YesNoWindowMgr>().set(0, body, null, (YesNoWindowMgr script, YesNoWindowMgr.BUTTON button)=>
                    {
                        if (button == YesNoWindowMgr.BUTTON.YES)
                        {
                            mMainHandler.makeShopWindow(2, false, false, null);
                        }
                    });
                });
            }
		}
	}
	public void onNoClick(int window_id)
	{
		if (window_id == ID_UPGRADE_WINDOW)
		{
            mMainHandler.destroyYesNoWindow();
		}
	}


    //Effect
    public void startEffect(int item_index)
    {
        // The old effect is destroyed before a new one is made, so at most one effect object is
        // held in mEffect.
        addTimer(ID_EFFECT_TIMER, 2000, this);
        Destroy(mEffect);
        Transform item_transform = mItem[item_index].transform;
        Vector3 position = item_transform.position;
        // z is forced to 0 so the effect sits on the z = 0 plane whatever the button's depth.
        position.z = 0;
        mEffect = Instantiate(EffectPrefab, position, item_transform.rotation);
    }

    public void onTimer(int timer_id)
    {
        // Only the effect timer is handled; any other id is ignored.
        if(timer_id == ID_EFFECT_TIMER)
        {
            Destroy(mEffect);
        }
    }
}
