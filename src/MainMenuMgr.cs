/*
 * Drives the main menu: it sets up the character board, opens sub-screens from button clicks and
 * runs the reward-video buttons. Start must run before any click handler, because it fetches the
 * main handler they use and finds the two ad buttons that Update toggles every frame through
 * SetAdButton. Showing or hiding the menu fades three button groups and the character board, and
 * showing it also refreshes the notice marks. Ad rewards add diamonds, save and open a reward
 * popup.
 */
using UnityEngine;

public class MainMenuMgr : MonoBehaviour
{
	[SerializeField] private CharacterBoardMgr Character;


	//#################################################################################
	[SerializeField] private GameObject MainButtons;

	[SerializeField] private GameObject LeftButtons;
	[SerializeField] private GameObject RightButtons;
	[SerializeField] private GameObject Debug;
	GameObject AdButton;
	GameObject DoubleAdButton;
	BossHandler     mBossHandler;
	private MainHandlerMgr mMainHandler;

	/// <summary>
	/// Static, so it keeps its value across instances. It becomes true on the first shop open, so
	/// only that first call passes true as makeShopWindow's third argument.
	/// </summary>
	static bool bShowSpecialWindow = false;
	bool isReadyRewardedAd = false;
	void Start()
	{
		mMainHandler = MainHandlerMgr.getInstance();
		mBossHandler = GlobalData.getBossHandler();

		// The board starts on the first player; setPlayer also shows it.
		Character.setPlayer(PrefabManager.PLAYER.PLAYER_1);

		setMark();
		AdButton = MainHandlerMgr.GetTransformInChildren(this.gameObject, "AdButton").gameObject;
		DoubleAdButton = MainHandlerMgr.GetTransformInChildren(this.gameObject, "DoubleAdButton").gameObject;
		Debug.SetActive(false);
	}

	/// <summary>
	/// Only alpha changes, so the button groups stay active; the board hides through its own
	/// setShow.
	/// </summary>
	public void setMainMenuActive(bool state)
	{
		Character.setShow(state);

		float alpha = 0;
		if (state == true)
			alpha = 1f;
		
		MainButtons.GetComponent<CanvasGroup>().alpha = alpha;
		LeftButtons.GetComponent<CanvasGroup>().alpha = alpha;
		RightButtons.GetComponent<CanvasGroup>().alpha = alpha;

		if (state)
			setMark();
	}

	/// <summary>
	/// Marks stay untouched until the tutorial ends. The mission button is marked when any mission
	/// is complete, and the lottery button when normal plus premium tickets exceed zero. The second
	/// argument to set is always false here.
	/// </summary>
	public void setMark()
	{
		if (GlobalData.getTutorialHandler().isTutorialEnd() == false)
			return;

		bool state = false;
		if (GlobalData.getMissionHandler().getCompleteCount() > 0)
			state = true;
		MainHandlerMgr.GetTransformInChildren(this.gameObject, "MissionButton").gameObject.GetComponent<MarkMgr>().set(state, false);
		
		state = false;
		if (GlobalData.getCardTicketCount() + GlobalData.getCardPremiumTicketCount() > 0)
			state = true;
		MainHandlerMgr.GetTransformInChildren(this.gameObject, "LotteryButton").gameObject.GetComponent<MarkMgr>().set(state, false);
	}

	public void onStageButtonClick()
	{
		this.mMainHandler.setTopMenuType(TopMenuMgr.TYPE_BASIC);

		mMainHandler.makeItem(GameDefine.GAMETYPE.STAGE);
	}

    public void onSurvivalButtonClick()
    {
        this.mMainHandler.setTopMenuType(TopMenuMgr.TYPE_BASIC);

        mMainHandler.makeItem(GameDefine.GAMETYPE.SURVIVAL);
    }

    public void onPvPButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
    }

    public void onCharacterButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

        this.mMainHandler.setTopMenuType(TopMenuMgr.TYPE_BASIC);

        mMainHandler.makeCharacter();
    }

    public void onWeaponButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

        this.mMainHandler.setTopMenuType(TopMenuMgr.TYPE_BASIC);

        mMainHandler.makeWeapon();
    }

    /// <summary>
    /// The main menu is hidden while the shop is open and is shown again from the shop's close
    /// callback.
    /// </summary>
    public void onShopButtonClick()
    {
        mMainHandler.makeShopWindow(3, true, !bShowSpecialWindow, (script) =>
        {
            mMainHandler.SetMainMenuActive(true, true);
        });
        mMainHandler.SetMainMenuActive(false, false);
        bShowSpecialWindow = true;
        mMainHandler.setShopDarkBackground(false);
    }

    public void onMissionButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

        this.mMainHandler.setTopMenuType(TopMenuMgr.TYPE_BASIC);
        mMainHandler.makeMissionWindow();
    }

    public void onCardButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

        this.mMainHandler.setTopMenuType(TopMenuMgr.TYPE_BASIC);
        mMainHandler.makeCard();
    }

    public void onBonusButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

        mMainHandler.makeBonusWindow();
    }

    public void onLotteryButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

        this.mMainHandler.setTopMenuType(TopMenuMgr.TYPE_BASIC);
        mMainHandler.makeLotteryWindow();
    }

    public void onBossButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        mMainHandler.makeBossWindow();
    }
    //#################################################################################

    public void OnAdButtonClick()
    {
        // Music stops during the video, and the progress bar is removed for every result. SUCCESS
        // and SKIP both grant 3 diamonds, save with a null argument and open the reward popup. BGM
        // is restarted here only for SKIP and CLOSE.
        GlobalData.getOptionData().stopBGM();
        ProgressManager.makeProgressBar();
        AdHandler.GetInstance().showRewardVideo((AdHandler.RESULT result) =>
        {
            if (result == AdHandler.RESULT.SUCCESS || result == AdHandler.RESULT.SKIP)
            {
                // 광고성공
                int gift_type = ItemDefine.DIAMOND;
                int gift_count = 3;

                GlobalData.plusDiamondCount (gift_count);

                DataStoreHandler.save(null);

                makeAdsRewardEvent(gift_type, gift_count);
                if (result == AdHandler.RESULT.SKIP)
                    GlobalData.getOptionData().playBGM();
            }
            else if (result == AdHandler.RESULT.CLOSE)
            {
                GlobalData.getOptionData().playBGM();
            }
            ProgressManager.destoryProgressBar();
        });
    }

    /// <summary>
    /// Same flow as OnAdButtonClick, but it grants 6 diamonds and sets the double bonus value to 2;
    /// SetAdButton shows this button only when that value reads 1.
    /// </summary>
    public void OnDoubleAdButtonClick()
    {
        GlobalData.getOptionData().stopBGM();
        ProgressManager.makeProgressBar();
        AdHandler.GetInstance().showRewardVideo((AdHandler.RESULT result) =>
        {
            if (result == AdHandler.RESULT.SUCCESS || result == AdHandler.RESULT.SKIP)
            {
                // 광고성공
                int gift_type = ItemDefine.DIAMOND;
                int gift_count = 6;

                GlobalData.setDoubleBonus(2);
                GlobalData.plusDiamondCount(gift_count);

                DataStoreHandler.save(null);

                makeAdsRewardEvent(gift_type, gift_count);
                if (result == AdHandler.RESULT.SKIP)
                    GlobalData.getOptionData().playBGM();
            }
            else if (result == AdHandler.RESULT.CLOSE)
            {
                GlobalData.getOptionData().playBGM();
            }
            ProgressManager.destoryProgressBar();
        });
    }

    public void makeAdsRewardEvent(int gift_type, int gift_count)
    {
        // The reward popup's close callback removes it by its index and refreshes the top menu
        // for the new diamond count.
        PopupWindowData window_data = new PopupWindowData((int)PopupWindowHandler.ID.MULLET_REWARD);
        PopupWindowHandler.getInstance().addWindow(window_data, (window) => {
            window.GetComponent<CardRewardWindowMgr>().addCardReward (gift_type, gift_count);
            window.GetComponent<CardRewardWindowMgr>().SetClose(() =>
            {
                PopupWindowHandler.getInstance().deleteWindow(window_data.iIndex);

                MainHandlerMgr.getInstance().updateTopMenu ();
            });
        });
    }

    /// <summary>
    /// With no rewarded ad ready, both buttons hide. Otherwise exactly one shows: the double button
    /// when the double bonus reads 1, and the single one for any other value. The activeSelf checks
    /// skip SetActive when the state already matches.
    /// </summary>
    public void SetAdButton()
    {
        isReadyRewardedAd = AdHandler.GetInstance().IsReadyRewaredAd();
        if (isReadyRewardedAd == false)
        {
            if (AdButton.activeSelf == true)
                AdButton.SetActive(false);
            if (DoubleAdButton.activeSelf == true)
                DoubleAdButton.SetActive(false);
        }
        else if (isReadyRewardedAd == true)
        {
            if (GlobalData.getDoubleBonus() == 1)
            {
                if (DoubleAdButton.activeSelf == false)
                    DoubleAdButton.SetActive(true);
                if (AdButton.activeSelf == true)
                    AdButton.SetActive(false);
            }
            else
            {
                if (AdButton.activeSelf == false)
                    AdButton.SetActive(true);
                if (DoubleAdButton.activeSelf == true)
                    DoubleAdButton.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Polled every frame. The boss icon is turned on only while LeftButtons is inactive and a boss
    /// is active now; this code only ever turns it on.
    /// </summary>
    void Update()
    {
        if (mBossHandler != null && LeftButtons.activeSelf == false) { 
               if (mBossHandler.isBoss(Times.getNowTime()) == true)
               {
                LeftButtons.GetComponent<LeftButtonMgr>().setBossIconActive(true);
               }
        }
        SetAdButton();
    }

    /// <summary>
    /// Lets outside code refresh the board's wait image and weapon label.
    /// </summary>
    public void updateWeaponWaitImage()
    {
        Character.setWaitImage();
        Character.setWeaponName();
    }
}
