/*
 * Shows the special package offer and buys it. Awake fills the explanation from ChargeData entry 0
 * and text templates, and Start shows the info button and label only for Korean. Buying runs an
 * in-app purchase of special shop code 0; on success it sends a BuyShopItemPacket for product type
 * 21, index 0, and reports the outcome in a timer popup. The window closes through MainHandlerMgr
 * when one is found, otherwise by destroying itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpecialWindowMgr : MonoBehaviour
{
    [SerializeField]
    Text ExplainLabel;
    [SerializeField]
    Text InfoLabel;

    /// <summary>
    /// Window ids handed to TimerWindowMgr.set for the success and cancel popups.
    /// </summary>
    const int ID_BUY_SUCCESS_WINDOW = 1;
    const int ID_BUY_CANCEL_WINDOW = 2;

    MainHandlerMgr mMainHandler;

    private void Awake()
    {
        if (GameObject.Find("MainHandler") != null)
        {
            mMainHandler = GameObject.Find("MainHandler").GetComponent<MainHandlerMgr>();
        }

        // Every ChargeData lookup here uses entry 0.
        int ch = 0;
        int specialDay = ChargeData.getSpecialDay(ch);
        int specialDiamond = ChargeData.getSpecialDiamond(ch);
        int specialDiamondDay = ChargeData.getSpecialDiamondDaily(ch);
        int specialCoinDay = ChargeData.getSpecialCoinDaily(ch);
        int specialAutoPlayDay = ChargeData.getSpecialAutoPlayDaily(ch);
        int specialGrenadeDaily = ChargeData.getSpecialGrenadeDaily(ch);
        int specialMagazineDaily = ChargeData.getSpecialMagazineDaily(ch);
        int specialExpUpDaily = ChargeData.getSpecialExpUpDaily(ch);

        // Template 15,3 has slots *00 to *03, filled with the one-off diamonds, daily diamonds,
        // daily auto-play and number of days.
        string temp = MenuString.loadText(15, 3);
        string text = temp.Replace("*00", specialDiamond.ToString());
        text = text.Replace("*01", specialDiamondDay.ToString());
        text = text.Replace("*02", specialAutoPlayDay.ToString());
        text = text.Replace("*03", specialDay.ToString());

        // Text 1,10 is used as a format string: {0} takes an item name and {1} the daily count.
        string coinString = string.Format(MenuString.loadText(1, 10), MenuString.loadText(1, 2), specialCoinDay.ToString());
        string grenadeString = string.Format(MenuString.loadText(1, 10), MenuString.loadText(4, 3), specialGrenadeDaily.ToString());
        string magazineString = string.Format(MenuString.loadText(1, 10), MenuString.loadText(4, 5), specialMagazineDaily.ToString());
        string expUpString = string.Format(MenuString.loadText(1, 10), MenuString.loadText(4, 8), specialExpUpDaily.ToString());

        temp = string.Format("{0} + {1} + {2} + {3} + {4}", text, coinString, grenadeString, magazineString, expUpString);
        ExplainLabel.text = temp;

        InfoLabel.text = MenuString.loadText(15, 1);
}

    void Start()
    {
        // GameObject.Find searches the whole scene by name and returns only active objects.
        bool result = GlobalData.getOptionData().isKorean();
        GameObject.Find("InfoButton").SetActive(result);
        GameObject.Find("InfoLabel").SetActive(result);
    }

    /// <summary>
    /// With a MainHandler, the handler removes the window; without one, the window destroys itself.
    /// </summary>
    public void onBackButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        if (mMainHandler != null)
        {
            Log.Print("onBackButtonClick()1");
            mMainHandler.destroySpecialWindow();
        }
        else
        {
            Log.Print("onBackButtonClick()2");
            Destroy(this.gameObject);
        }
    }

    public void onBuyButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        Log.Print("onBuyButtonClick()");

        string chargeCode = ChargeData.getSpecialShop().getChargeCode(0);

        ProgressManager.makeProgressBar();

        InApp.Purchase(chargeCode, (productId, result) =>
        {
            ProgressManager.destoryProgressBar();
            Log.Print(productId + ", " + result);

            OnVelrovoPurchaseResult(productId, result);
        });
    }

    public void onCancelButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        Log.Print("onCancelButtonClick()");
        onBackButtonClick();
    }

    public void OnInfoButtonClick()
    {
        Application.OpenURL("http://www.velrovo.com/refundkr.html");
    }

    /// <summary>
    /// Only a reply of 1 shows the success popup, checks weapon unlocks, refreshes the top menu
    /// through MainHandlerMgr.getInstance and destroys the window. Any other reply leaves it open
    /// with no message.
    /// </summary>
    public void OnVelrovoPurchaseResult(string itemId, InApp.RESULT resultcode)
    {
        if (resultcode == InApp.RESULT.SUCCESS)
        {
            int productType = 21;
            int index = 0;

            DataQueue mBuff = new DataQueue(255);
            BuyShopItemPacket packet = new BuyShopItemPacket();
            // Product type 21, index 0 is the special package, the same code the shop window's
            // sendFunction uses for shop type 3.
            packet.send(productType, index, false, mBuff);
            if (mBuff.GetInt() == 1)
            {
                PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.TIMER_NOTIFY);
                PopupWindowHandler.getInstance().addWindow(data, (window) =>
                {
                    window.GetComponent<TimerWindowMgr>().set(ID_BUY_SUCCESS_WINDOW, MenuString.loadText(6, 50), 2000, null);
                });

                MainMenuPopupWindowScheduler.checkUnlockWeapon();
                MainHandlerMgr.getInstance().updateTopMenu();
                Destroy(this.gameObject);
            }
             
        }
        else
        {
            // A failed or cancelled purchase shows the cancel message and keeps the window open.
            PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.TIMER_NOTIFY);
            PopupWindowHandler.getInstance().addWindow(data, (window) =>
            {
                window.GetComponent<TimerWindowMgr>().set(ID_BUY_CANCEL_WINDOW, MenuString.loadText(6, 68), 2000, null);
            });
        }
    }
}
