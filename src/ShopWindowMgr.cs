/*
 * Runs the shop window. On Awake it loads the shop sprites and wires the diamond, coin and special
 * tabs to reload a ShopScrollViewMgr list; init then picks which tabs are shown and which list
 * loads first. Cell taps come back through onBuyItem and onShowAds. onBuyItem saves the chosen
 * shop type and index in iShopType and iShopIndex, which makeBuyWindow and sendFunction read
 * later, so it must run before either. Diamond items go through an in-app purchase, coin items
 * through a yes/no confirm, and special items through a membership check and the special window; a
 * confirmed buy ends in sendFunction sending a BuyShopItemPacket.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopWindowMgr : TimerMonoBehaviour, ShopCellListener, TimerListener
{
    [SerializeField]
    GameObject BuyInfo;

    public delegate void OnWindowClose(ShopWindowMgr script);

    /// <summary>
    /// Only ID_SPECIAL_TIMER is checked, in onTimer; ID_BUY_SUCCESS_WINDOW and ID_BUY_CANCEL_WINDOW
    /// are passed to TimerWindowMgr.set as window ids.
    /// </summary>
    const int ID_SPECIAL_TIMER = 1;
    const int ID_BUY_SUCCESS_WINDOW = 2;
    const int ID_BUY_CANCEL_WINDOW = 3;
    const int ID_ASK_BUY_COIN_WINDOW = 4;
    const int ID_ASK_OPEN_DIAMOND_WINDOW = 5;
    /// <summary>
    /// Stays null when no object named MainHandler exists; popups and closing then fall back to
    /// prefabs instantiated under this window, or to destroying it.
    /// </summary>
    MainHandlerMgr mMainHandler = null;

    GameObject mDiamondTab = null;
    GameObject mCoinTab = null;
    GameObject mSpecialTab = null;

    GameObject mScrollView = null;
    GameObject mSpecialWindow = null;
    GameObject mTimerWindow = null;

    GameObject mTopMenu = null;
    GameObject mProgressBar = null;
    /// <summary>
    /// Shop type (1 diamond, 2 coin, 3 special, as the tab listeners use them) and cell index from
    /// the last onBuyItem call; later purchase steps read these instead of taking parameters.
    /// </summary>
    int iShopType = 0;
    int iShopIndex = 0;

    OnWindowClose mCallback = null;

    bool bShowMembershiopWindow = false;

    void Awake()
    {
        // Sprites are loaded before the scroll view is initialised; OnDestroy releases them.
        loadShopSprite();
        if (GameObject.Find("MainHandler") != null)
        {
            mMainHandler = GameObject.Find("MainHandler").GetComponent<MainHandlerMgr>();
        }

        // The top menu counts are set directly once here; later changes go through updateTopMenu.
        mTopMenu = (MainHandlerMgr.GetTransformInChildren(this.gameObject, "TopMenu")).gameObject;
        mTopMenu.GetComponent<TopMenuMgr>().setType(TopMenuMgr.TYPE_BASIC_NO_PLUS_BUTTON);
        showTopMenu();

        mDiamondTab = (MainHandlerMgr.GetTransformInChildren(this.gameObject, "DiamondTab")).gameObject;
        // Fires on every value change, both on and off, so each change plays the select sound and
        // reloads the list with this tab's type, 1.
        mDiamondTab.GetComponent<Toggle>().onValueChanged.AddListener((value) => {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            mDiamondTab.GetComponent<TabMgr>().OnTabStateChanged(value);

            updateShopScrollData(1);
        });

        mCoinTab = (MainHandlerMgr.GetTransformInChildren(this.gameObject, "CoinTab")).gameObject;
        // Same as the diamond tab, but reloads with type 2.
        mCoinTab.GetComponent<Toggle>().onValueChanged.AddListener((value) => {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            mCoinTab.GetComponent<TabMgr>().OnTabStateChanged(value);

            updateShopScrollData(2);
        });

        mSpecialTab = (MainHandlerMgr.GetTransformInChildren(this.gameObject, "SpecialTab")).gameObject;
        if (mSpecialTab != null)
        {
            // Same again, with type 3.
            mSpecialTab.GetComponent<Toggle>().onValueChanged.AddListener((value) => {
                GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
                mSpecialTab.GetComponent<TabMgr>().OnTabStateChanged(value);

                updateShopScrollData(3);
            });
        }

        mScrollView = (MainHandlerMgr.GetTransformInChildren(this.gameObject, "ShopScrollView")).gameObject;
        // The view gets this object as its ShopCellListener, which is how cell taps reach
        // onBuyItem and onShowAds.
        mScrollView.GetComponent<ShopScrollViewMgr>().init(this);
        // The purchase info strip is shown only when the option data reports Korean.
        if (GlobalData.getOptionData().isKorean() == true)
        {
            BuyInfo.SetActive(true);
            BuyInfo.GetComponentInChildren<Text>().text = MenuString.loadText(6, 69);
        }
        else
        {
            BuyInfo.SetActive(false);
        }

        setDarkBackground(true);
    }

    public void OnDestroy()
    {
        releaseShopSprite();
    }

    /// <summary>
    /// The close callback runs while the window still exists. With a MainHandler, the handler
    /// restores its own top menu and removes the shop; otherwise the object destroys itself.
    /// </summary>
    public void onBackButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        if (mCallback != null)
        {
            mCallback(this);
        }

        if (mMainHandler != null)
        {
            mMainHandler.setTopMenu();
            mMainHandler.destroyShopWindow();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void OnInfoButtonClick()
    {
        Application.OpenURL("http://www.velrovo.com/refundkr.html");
    }

    public void setCallBack(OnWindowClose callback)
    {
        mCallback = callback;
    }

    /// <summary>
    /// type picks the tab to select and the list to load. With is_show_all false, only that tab
    /// stays visible: for type 2 the first and third blocks are skipped, the coin tab is turned on,
    /// and the diamond and special tabs are hidden. With is_show_all true, every tab gets
    /// OnTabStateChanged (true only for the matching type) and none is hidden.
    /// </summary>
    public void init(int type, bool is_show_all, bool is_special_popup)
    {
        if (is_show_all || type == 1)
        {
            mDiamondTab.GetComponent<TabMgr>().OnTabStateChanged(((type == 1) ? true : false));
            if (is_show_all == false)
            {
                mCoinTab.SetActive(false);
                mSpecialTab.SetActive(false);
            }
        }

        if (is_show_all || type == 2)
        {
            mCoinTab.GetComponent<TabMgr>().OnTabStateChanged(((type == 2) ? true : false));
            if (is_show_all == false)
            {
                mDiamondTab.SetActive(false);
                mSpecialTab.SetActive(false);
            }
        }

        if (is_show_all || type == 3)
        {
            if (mSpecialTab != null)
            {
                mSpecialTab.GetComponent<TabMgr>().OnTabStateChanged(((type == 3) ? true : false));
                if (is_show_all == false)
                {
                    mDiamondTab.SetActive(false);
                    mCoinTab.SetActive(false);
                }
            }
        }
        updateShopScrollData(type);

        // The times are in milliseconds; 86400000 is the number of milliseconds in a day, and
        // left_count is the whole days of membership left. An expiry 30 hours away gives 1, so no
        // popup opens. An expiry 20 hours away, or an expired or unset date, gives 0 and schedules
        // the special window.
        if(is_special_popup == true)
        {
            long left_count = 0;
            if (GlobalData.getMembershipExpiredDate() > 0 && GlobalData.getMembershipExpiredDate() > Times.getNowTime())
            {
                left_count = (GlobalData.getMembershipExpiredDate() - Times.getNowTime()) / 86400000L;
            }
            if (left_count == 0)
            {
                // When the timer fires, onTimer opens the special window through
                // makeSpecailWindow.
                addTimer(ID_SPECIAL_TIMER, 700, this);
                bShowMembershiopWindow = true;
            }
        }
    }

    public void setDarkBackground(bool state)
    {
        (MainHandlerMgr.GetTransformInChildren(this.gameObject, "Background")).gameObject.SetActive(state);
    }

    /// <summary>
    /// Reloads the scroll list for one shop type; the tab listeners, init and the 2001 reply in
    /// sendFunction all call it.
    /// </summary>
    void updateShopScrollData(int type)
    {
        mScrollView.GetComponent<ShopScrollViewMgr>().reLoadData(type);
    }

    public void loadShopSprite()
    {
        SpriteMgr.LoadAssetSprites();
    }

    public void releaseShopSprite()
    {
        SpriteMgr.RemoveAssetSprietes();
    }

    //ShopCellListenerInterface
    public void onBuyItem(int shop_type, int index)
    {
        // The choice is saved first, because makeBuyWindow and sendFunction read iShopType and
        // iShopIndex rather than parameters.
        Log.Print("onBuyItem() : index = " + index);

        iShopType = shop_type;
        iShopIndex = index;

        if (shop_type == 3)
        {
            long left_membership_day = 0;       //남은 멤버십 기간
            int left_membership_count = 0;      //남은 수령 일차
            // Days left and deliveries left both stay 0 if the membership is unset or expired, or
            // has already been received 15 times; otherwise they are the whole days remaining and
            // 15 minus the received count.
            if (GlobalData.getMembershipExpiredDate() > 0
                && GlobalData.getMembershipExpiredDate() > Times.getNowTime()
                && GlobalData.getMembershipReceiveCount() < 15)
            {
                left_membership_day = (GlobalData.getMembershipExpiredDate() - Times.getNowTime()) / 86400000L;
                left_membership_count = 15 - GlobalData.getMembershipReceiveCount();
            }

            // left_count is the smaller of the two. Example: an expiry 5.5 days away with 12
            // received gives 5 days and 3 deliveries, so 3, and the notice replaces %d with 3. A
            // result of 0, which includes under one full day left, opens the purchase window
            // instead.
            int left_count;
            if (left_membership_day < left_membership_count)
            {
                left_count = (int)left_membership_day;
            }
            else
            {
                left_count = left_membership_count;
            }

            if (left_count > 0)
            {
                PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.NOTIFY_ALRAM);
                PopupWindowHandler.getInstance().addWindow(data, (window) =>
                {
                    string window_info_text = (MenuString.loadText(15, 2)).Replace("%d", left_count.ToString());
                    window.GetComponent<ConfirmWindowMgr>().set(window_info_text, null, () =>
                    {
                        PopupWindowHandler.getInstance().deleteWindow(data.iIndex);
                    });
                });
            }
            else
            {
                //스페셜패키지 구매확인창
                makeSpecailWindow();
            }
        }
        else if (shop_type == 1)
        {
            // A progress bar covers the in-app purchase. The callback removes it, then passes the
            // result on; the buy packet is sent only on success.
            ProgressManager.makeProgressBar();

            InApp.Purchase(ChargeData.getDiamondShop().getChargeCode(index), (productId, result) =>
            {
                ProgressManager.destoryProgressBar();
                Log.Print(productId + ", " + result);

                OnVelrovoPurchaseResult(productId, result);
            });
        }
        else if (shop_type == 2)
        {
            // Coin items need a yes/no confirmation before sendFunction runs.
            makeBuyWindow();
        }
    }

    public void onShowAds(int shop_type, int index)
    {
        // Music stops for the video. It is restarted here only for SKIP and CLOSE results, and the
        // progress bar is removed whatever the result.
        GlobalData.getOptionData().stopBGM();
        ProgressManager.makeProgressBar();
        AdHandler.GetInstance().showRewardVideo((result) =>
        {
            // SKIP counts as a success: both grant 3 diamonds, show the reward window and save the
            // data.
            if (result == AdHandler.RESULT.SUCCESS || result == AdHandler.RESULT.SKIP)
            {
                Log.Print("Admob onShowAds() : result = AdHandler.RESULT.SUCCESS");
                int gift_type = ItemDefine.DIAMOND;
                int gift_count = 3;

                makeAdsRewardEvent(gift_type, gift_count);
                //gift_type 괴수 1 다이아 2 골드 3
                GlobalData.plusDiamondCount(gift_count);
                DataStoreHandler.save(null);
                if (result == AdHandler.RESULT.SKIP)
                {
                    GlobalData.getOptionData().playBGM();
                }
            }
            else if (result == AdHandler.RESULT.CLOSE)
            {
                GlobalData.getOptionData().playBGM();
            }
            ProgressManager.destoryProgressBar();
        });
   }
   /// <summary>
   /// The reward window's close handler removes it and steps the top menu counters, so the shown
   /// balance is refreshed when the player closes it.
   /// </summary>
   public void makeAdsRewardEvent(int gift_type, int gift_count)
    {
        //광고 보상 윈도우
        PopupWindowData window_data = new PopupWindowData((int)PopupWindowHandler.ID.MULLET_REWARD);
        PopupWindowHandler.getInstance().addWindow(window_data, (window) =>
        {
                window.GetComponent<CardRewardWindowMgr>().addCardReward(gift_type, gift_count);
                window.GetComponent<CardRewardWindowMgr>().SetClose(() =>
                {
                    PopupWindowHandler.getInstance().deleteWindow(window_data.iIndex);
                    updateTopMenu();//현재 재화 표시를 갱신
                });
        });
    }
	
    /// <summary>
    /// Success moves on to sendFunction. Any other result shows the cancel message in a timer
    /// window with a timer value of 2000.
    /// </summary>
    public void OnVelrovoPurchaseResult(string itemId, InApp.RESULT resultcode)
    {
        if (resultcode == InApp.RESULT.SUCCESS)
        {
            sendFunction();
        }
        else
        {
            makeTimerWindow(ID_BUY_CANCEL_WINDOW, MenuString.loadText(6, 68), 2000, null);
        }
    }
	
    /// <summary>
    /// Maps the saved shop type to a packet product type: 3 becomes 21, 1 becomes 2 and 2 becomes
    /// 3, the same mapping as makeBuyWindow. The reply is then read from mBuff in order: a result
    /// int, followed by a product type int on 1 or a message string on 2001.
    /// </summary>
    public void sendFunction()
    {
        DataQueue mBuff = new DataQueue(125);

        BuyShopItemPacket packet = new BuyShopItemPacket();
        if (iShopType == 3)
        {
            packet.send(21, iShopIndex, false, mBuff);
        }
        else if (iShopType == 1)
        {
            packet.send(2, iShopIndex, false, mBuff);
        }
        else if (iShopType == 2)
        {
            packet.send(3, iShopIndex, false, mBuff);
        }

        // Result 1 is success. The next int picks the success message by product type; then the
        // sound, the weapon unlock check and the top menu refresh run.
        int result = mBuff.GetInt();
        Log.Print("result = " + result);
        if (result == 1)
        {
            int type = mBuff.GetInt();

            switch (type)
            {
                case 2:
                    makeTimerWindow(ID_BUY_SUCCESS_WINDOW, MenuString.loadText(6, 3), 2000, null);
                    break;
                case 3:
                    makeTimerWindow(ID_BUY_SUCCESS_WINDOW, MenuString.loadText(6, 4), 2000, null);
                    break;
                case 21:
                    makeTimerWindow(ID_BUY_SUCCESS_WINDOW, MenuString.loadText(6, 50), 2000, null);
                    break;
            }

            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_BUY_SUCCESS);
            MainMenuPopupWindowScheduler.checkUnlockWeapon();
            updateTopMenu();
            return;
        }

        // Result 2001 opens a yes/no window showing the reply's string; YES switches to the
        // diamond tab and reloads the diamond list. Other results show nothing.
        if (result == 2001)
        {
            PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
            PopupWindowHandler.getInstance().addWindow(data, (window) =>
            {
                // The message is read from the same buffer inside the window callback, after the
                // result int has already been taken.
                string str = mBuff.GetString();
                window.GetComponent<YesNoWindowMgr>().set(5, str, null, (script, button) =>
                {
                    if (button == YesNoWindowMgr.BUTTON.YES)
                    {
                        mDiamondTab.GetComponent<TabMgr>().OnTabStateChanged(true);
                        updateShopScrollData(1);
                    }
                });
            });
        }
    }

    /// <summary>
    /// Builds the confirm text for the saved item. Price type 1 selects text 26 and any other type
    /// selects 27. The template is cut at "@@" by subNextStrig, then *00 becomes the product type
    /// name and *01 the comma-formatted item count. The price string goes to the window separately,
    /// and YES calls sendFunction.
    /// </summary>
    public void makeBuyWindow()
    {
        PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
        PopupWindowHandler.getInstance().addWindow(data, (window) =>
        {
            ChargeUnit chargeUnit = null;
            int product_type = 0;

            Log.Print("iShopType = " + iShopType);
            if (iShopType == 3)
            {
                product_type = 21;
                chargeUnit = ChargeData.getSpecialShop();
            }
            if (iShopType == 1)
            {
                product_type = 2;
                chargeUnit = ChargeData.getDiamondShop();
            }
            else if (iShopType == 2)
            {
                product_type = 3;
                chargeUnit = ChargeData.getCoinShop();
            }

            string itemType = MenuString.getChargeTypeString(product_type);
            string count = StaticTools.getNumberCommaString(chargeUnit.getPriceCount(iShopIndex));

            int iPriceType = chargeUnit.getPriceType(iShopIndex);
            int iPrice = chargeUnit.getPrice(iShopIndex);

            int text_index = 27;
            if (iPriceType == 1)
            {
                text_index = 26;//다이아 차감문구
            }
            else
            {
                text_index = 27;//골드 차감문구
            }

            string text = (StaticTools.subNextStrig(MenuString.loadSourceText(6, text_index), "@@").Replace("*00", itemType)).Replace("*01", count);

            string textPrice = MenuString.getAssetString(iPriceType, iPrice);

            window.GetComponent<YesNoWindowMgr>().set(4, text, textPrice, (script, button) =>
            {
                if (button == YesNoWindowMgr.BUTTON.YES)
                {
                    sendFunction();
                }
            });
        });
    }

    /// <summary>
    /// Timer callback for the timer set in init.
    /// </summary>
    public void onTimer(int timer_id)
    {
        if (timer_id == ID_SPECIAL_TIMER)
        {
            makeSpecailWindow();
        }
    }

    /// <summary>
    /// With a MainHandler, the handler opens the window. Otherwise one instance is created under
    /// this window, and the null check prevents a second copy. After destorySpecialWindow, Unity
    /// treats the destroyed object as null, so a later call builds it again.
    /// </summary>
    public void makeSpecailWindow()
    {
        if (mMainHandler != null)
        {
            mMainHandler.makeSpecailWindow();
        }
        else
        {
            if (mSpecialWindow == null)
            {
                GameObject res = Resources.Load("Prefabs/Shop/SpecialWindow") as GameObject;
                mSpecialWindow = Instantiate(res, this.transform);
                mSpecialWindow.SetActive(true);
            }
        }
    }

    public void destorySpecialWindow()
    {
        Destroy(mSpecialWindow);
    }

    /// <summary>
    /// Without a MainHandler, the prefab is instantiated under this window and replaces the
    /// mTimerWindow reference, so destroyTimerWindow removes only the most recent one.
    /// </summary>
    public void makeTimerWindow(int window_id, string str, double timer_time, TimerWindowListener listener)
    {
        if (mMainHandler != null)
        {
            PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.TIMER_NOTIFY);
            PopupWindowHandler.getInstance().addWindow(data, (window) =>
            {
                window.GetComponent<TimerWindowMgr>().set(window_id, str, timer_time, listener);
            });
        }
        else
        {

            GameObject res = Resources.Load("Prefabs/Window/TimerWindow") as GameObject;
            mTimerWindow = Instantiate(res, this.transform);
            mTimerWindow.SetActive(true);
            mTimerWindow.GetComponent<TimerWindowMgr>().set(window_id, str, timer_time, listener);
        }
    }

    public void destroyTimerWindow()
    {
        Destroy(mTimerWindow);
    }

    /// <summary>
    /// Sets the counts straight from GlobalData; updateTopMenu uses the stepup calls instead after
    /// purchases and rewards.
    /// </summary>
    public void showTopMenu()
    {
        Log.Print("=============showTopMenu()");
        Log.Print("GlobalData.getDiamondCount() = " + GlobalData.getDiamondCount());
        Log.Print("GlobalData.getCoinCount() = " + GlobalData.getCoinCount());
        if (mTopMenu != null)
        {
            mTopMenu.GetComponent<TopMenuMgr>().setDiamondCount();
            mTopMenu.GetComponent<TopMenuMgr>().setCoinCount();
        }
    }

    public void updateTopMenu()
    {
        if (mTopMenu != null)
        {
            mTopMenu.GetComponent<TopMenuMgr>().stepupDiamondCount();
            mTopMenu.GetComponent<TopMenuMgr>().stepupCoinCount();
        }
    }
}
