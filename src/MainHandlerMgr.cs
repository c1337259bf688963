using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainHandlerMgr : MonoBehaviour
{
    private static bool bInit = false;
    private static bool bTitle = false;
    private static bool bLogo = false;
    private static bool bMainMenu = false;
    bool bMoregameDownloaded = false;
    static private bool bShowMoregame = false;
    private bool bCheckMoreGame = false;

    public const int WIDTH = 1280;
    public const int HEIGHT = 800;

    public const bool MENU_DEBUG = false;
    public const bool GAME_DEBUG = false;
    public const bool TRY_MODE = false;
    public const bool TEST_DEBUG = false;
    public const bool AUTOPLAY = false;
    public const bool bCheatOn = false;

    [SerializeField]
    private GameObject[] Stage=null;

    private GameObject mBackground =	null;
	private GameObject mTitlePage = null;

	private GameObject menuTop = null;
    private GameObject mMainMenu = null;
    private GameObject menuItem = null;
	private GameObject menuStage = null;
	private GameObject menuCharacter = null;
	private GameObject menuWeapon = null;
	private GameObject menuCard = null;
    private GameObject mShopWindow = null;
    private GameObject mSpecialWindow = null;
	private GameObject menuMission = null;
    private GameObject menuMail = null;
    private GameObject menuLottery = null;
	private GameObject menuOption = null;
    private GameObject menuBonus = null;
    private GameObject mBossWindow = null;
    private GameObject menuReward = null;
    private GameObject menuRanking = null;
    private GameObject menuDailyWindow = null;
    private GameObject yesnoWindow = null;
    private GameObject mTimerWindow = null;
    private GameObject mWeaponEventWindow = null;
    private GameObject mStageRewardWindow = null;
    private GameObject mLevelUpWindow = null;

    private GameObject mRewardWindow = null;
    private GameObject mRewardListWindow = null;

    private GameObject mWeaponUpgradeWindow = null;

    private GameObject mTutorialPage = null;
	private GameObject mProgressBar = null;

    private static MainHandlerMgr Instance;

    void Awake()
    {
        QualitySettings.vSyncCount = 0;

        Application.targetFrameRate = 60;

        if (Instance != null) {
            Destroy(this.gameObject);
            return;
        }
        else
            Instance = this;
    }

    public static MainHandlerMgr getInstance()
    {
        return Instance;
    }

	void Start()
    {
        setCanvasSize();

        Init();

        setStageActive();
    }

    void setCanvasSize()
    {
        float ratio = (float)Screen.height / (float)Screen.width;

        if (10f / 16f <= ratio){
            GetComponentInParent<CanvasScaler>().referenceResolution = new Vector2(WIDTH, WIDTH * ratio);

        }
    }

    private void OnDestroy()
    {
    }

    void LateUpdate()
	{
		if ( !BackButtonMgr.Check() && Input.GetKeyDown( KeyCode.Escape ) )
		{
			PopupWindowData window_data = new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
			PopupWindowHandler.getInstance().addWindow( window_data, window =>
			{
                string str = MenuString.loadText( 6, 36 );

                window.GetComponent<YesNoWindowMgr>().set(0, str, null, ( script, button ) =>
                {
                    if ( button == YesNoWindowMgr.BUTTON.YES )
                    {
                        Application.Quit();
                    }
                    else if ( button == YesNoWindowMgr.BUTTON.NO )
                    {
                        AdHandler.GetInstance().hideBanner();
                    }
                });

                AdHandler.GetInstance().showBanner();
            });
		}
	}

    void Update()
    {
    }

    public void Init()
    {
        if (!bInit)
        {
            bInit = true;

            GameStartData.Init();
            GameResultData.Init();

            GlobalData.Init();
            DataStoreHandler.Init();

            ChargeData.init();

            NotificationMgr.Init();
            FirebaseManager.Init();
            SocialMgr.init();

            VelrovoSave.loadFile();

            VelrovoCommon.GetCountryCode();
            VelrovoCommon.GetGDPRCountryCode();
            VelrovoCommon.GetTermsAgree();

            VelrovoSave.addPlayCount();

            makeBackground();
            
            StartMoreGame();
            
        }

        ProgressManager.SetProgressBar(this.transform);

        if (!bLogo)
        {
            bLogo = true;

            PopupWindowData logo_data = new PopupWindowData(15);
            PopupWindowHandler.getInstance().addWindow(logo_data, window =>
            {
                window.GetComponent<LogoMgr>().SetClose(() =>
                {
                    PopupWindowHandler.getInstance().deleteWindow(logo_data.iIndex);

                    Init();
                });
            });
        }
        else
        {
            if (VelrovoCommon.checkGDPRCountry())
            {
                PopupWindowData gdpr_data = new PopupWindowData(12);
                PopupWindowHandler.getInstance().addWindow(gdpr_data, window =>
                {
                    window.GetComponent<GDPRManager>().ShowGDPRRead(() =>
                    {
                        Destroy(window);

                        Init();
                    });
                });
            }
            else if (!VelrovoCommon.isTermsAgree)
            {
                PopupWindowData terms_data = new PopupWindowData(14);
                PopupWindowHandler.getInstance().addWindow(terms_data, window =>
                {
                    window.GetComponent<TermsManager>().SetClose(() =>
                    {
                        VelrovoCommon.GetTermsAgree();

                        PopupWindowHandler.getInstance().deleteWindow(terms_data.iIndex);

                        Init();
                    });
                });
            }
            else
            {
                bCheckMoreGame = true;

                if (!bShowMoregame)
                {
                    if (!VelrovoCommon.isFirstShowMoreGame)
                    {
                        ProgressManager.makeProgressBar();
                    }
                    else
                    {
                        bShowMoregame = true;
                        ShowMoreGame();
                    }
                
                }
                else
                {
                    destroyBackground();

                    if (!bTitle)
                    {
                        bTitle = true;

                        makeTitlePage();
                    }
                    else
                    {
                        GlobalData.getOptionData().playBGM();

                        MailScrollViewMgr.receiveMembershipGift();
                        makeTopMenu(0);

                        makeMainMenu();
                        bMainMenu = true;

                        TutorialHandler tutorial_handler = GlobalData.getTutorialHandler();

                        if (tutorial_handler != null)
                        {
                            if (!GlobalData.getTutorialHandler().isTutorialEnd())
                                makeTutorialPage(TutorialPageMgr.TUTORIAL_TYPE.TUTORIAL);
                        }

                        GlobalData.getMissionHandler().SetMissionCompleteParent(gameObject.transform);

                        if (GameStartData.mGameType != GameDefine.GAMETYPE.NONE)
                        {
                            if (GameResultData.mResultCode != GameResultData.RESULTCODE.EXIT)
                            {
                                GlobalData.getMissionHandler().setGameResultAcheivement();

                                if (GlobalData.getDoubleBonus() == 0)
                                    GlobalData.setDoubleBonus(1);

                                DataQueue data = new DataQueue(125);

                                new GameEndPacket().send(GameStartData.mGameType, GameStartData.mAreaIndex, GameStartData.mStageIndex, data);
                            }
                            else
                                DataStoreHandler.save(null);

                            if (tutorial_handler != null)
                            {
                                if (!tutorial_handler.isTutorialEnd())
                                {
                                    tutorial_handler.setNextState();
                                    DataStoreHandler.save(null);
                                    GameStartData.mGameType = GameDefine.GAMETYPE.NONE;

                                    if(tutorial_handler.getState() == 15)
                                    {
                                        getInstance().gameObject.GetComponent<WeaponTimerHandler>().levelupProc(GlobalData.getWeaponHandler().getWeaponDataByID(PrefabManager.WEAPON.K_9));
                                    }

                                    updateTopMenu();
                                    return;
                                }
                            }
                        }

                        MainMenuPopupWindowScheduler.doPopupWindowScheduler();

                        if (GameStartData.mGameType == GameDefine.GAMETYPE.STAGE)
                        {
                            MainMenuPopupWindowScheduler.checkStageRewardWindow();

                            if (chekcReview())
                            {
                                makeReviewWindow();
                            }
                        }

                        GameStartData.mGameType = GameDefine.GAMETYPE.NONE;
                    
                    }
                }
            }
        }
    }

    public void resetTitle()
    {
        bTitle = false;
    }

    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            CancelAllNotification();

            SetNotification();

            Times.SetPauseTime();
        }
        else
        {
            CancelAllNotification();

#if !UNITY_EDITOR
            if (!PlatformToolsManager.Instance.IsAutoTimeEnabled())
            {
                PopupWindowData window_data = new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
			    PopupWindowHandler.getInstance().addWindow( window_data, window =>
			    {
                    string str = MenuString.loadText( 6, 55 );

                    window.GetComponent<YesNoWindowMgr>().set(0, str, null, ( script, button ) =>
                    {
                        if ( button == YesNoWindowMgr.BUTTON.YES )
                        {
                            PlatformToolsManager.Instance.OpenDateSettings();
                        }
                        else
                            Application.Quit();
                    });
                });
                
            }
            else if (!PlatformToolsManager.Instance.IsAutoTimeZoneEnabled())
            {
                PopupWindowData window_data = new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
			    PopupWindowHandler.getInstance().addWindow( window_data, window =>
                {
                    string str = MenuString.loadText( 6, 56 );

                    window.GetComponent<YesNoWindowMgr>().set(0, str, null, ( script, button ) =>
                    {
                        if ( button == YesNoWindowMgr.BUTTON.YES )
                        {
                            PlatformToolsManager.Instance.OpenDateSettings();
                        }
                        else
                            Application.Quit();
                    });
                });
            }
#endif
        }
    }

    private void OnApplicationQuit()
    {
        CancelAllNotification();
        SetNotification();
    }

    void CancelAllNotification()
    {
        NotificationMgr.Cancel();
    }

    void SetNotification()
    {
        if (!GlobalData.getOptionData().getOptionData().isPushOn())
            return;

        string text = MenuString.loadText(24, 0);

        int push_hour = EventAlarmHandler.EVENT_HOUR[0];
        NotificationMgr.Set(0, "Pixel Zombie Hunter", text, push_hour);

        text = MenuString.loadText(24, 1);
        push_hour = EventAlarmHandler.EVENT_HOUR[1];
        NotificationMgr.Set(1, "Pixel Zombie Hunter", text, push_hour);
    }

    void setStageActive()
    {

        int week = 0;
        
        for (int i = 0, cnt = Stage.Length; i < cnt; i++)
        {
            if(i == week)
            {
                Stage[week].SetActive(true);
            }
            else
            {
                Stage[i].SetActive(false);
            }
        }
    }
    #region BACKGROUND
    public void makeBackground()
    {
        if (mBackground != null) return;

        GameObject page = Resources.Load("Prefabs/DarkBackground") as GameObject;
        mBackground = Instantiate(page, transform);
        mBackground.SetActive(true);
    }

    public void destroyBackground()
    {
        Destroy(mBackground);
    }
    #endregion

    #region TITLE PAGE
    public void makeTitlePage()
    {
        if (mTitlePage != null) return;

        GameObject page = Resources.Load("Prefabs/TitlePage") as GameObject;
        mTitlePage = Instantiate(page, transform);
        mTitlePage.SetActive(true);
    }

    public void destroyTitlePage()
    {
        Destroy(mTitlePage);
    }
    #endregion

    #region TOP MENU
    public void makeTopMenu(int type)
    {
        if (menuTop != null) return;

        GameObject page = Resources.Load("Prefabs/TopMenu") as GameObject;
        menuTop = Instantiate(page, transform);
        menuTop.GetComponent<TopMenuMgr>().setType(type);
        menuTop.SetActive(true);

        setTopMenu();
    }


    public void destroyTopMenu()
    {
        Destroy(menuTop);
    }

    public void setTopMenuType(int type)
    {
        if (menuTop != null)
            menuTop.GetComponent<TopMenuMgr>().setType(type);
    }

    public void setTopMenuSetActive(bool state)
    {
        if (menuTop != null)
            menuTop.SetActive(state);
    }

    public void updateTopMenu()
    {
        if (menuTop != null)
        {
            menuTop.GetComponent<TopMenuMgr>().stepupLevel();
            menuTop.GetComponent<TopMenuMgr>().stepupCoinCount();
            menuTop.GetComponent<TopMenuMgr>().stepupDiamondCount();

            menuTop.GetComponent<TopMenuMgr>(). setMark();
        }
    }

    public void setTopMenu()
    {
        if (menuTop != null)
        {
            menuTop.GetComponent<TopMenuMgr>().setLevel();
            menuTop.GetComponent<TopMenuMgr>().setCoinCount();
            menuTop.GetComponent<TopMenuMgr>().setDiamondCount();

            menuTop.GetComponent<TopMenuMgr>(). setMark();
        }
    }

    public void setTopMenuLastSibling()
    {
        if (menuTop != null)
            menuTop.transform.SetAsLastSibling();
    }
    #endregion

    #region MAIN MENU
    public void makeMainMenu()
    {
        if (mMainMenu != null) return;

        GameObject page = Resources.Load("Prefabs/MainMenu/MainMenu") as GameObject;
        mMainMenu = Instantiate(page, transform);
        mMainMenu.SetActive(true);
    }

    public void destroyMainMenu()
    {
        Destroy(mMainMenu);
    }

    public static bool isMainMenuStarted()   { return bMainMenu; }

    public void SetMainMenuActive( bool main_menu_state, bool top_menu_state )
    {
        if (mMainMenu != null)
            mMainMenu.GetComponent<MainMenuMgr>().setMainMenuActive( main_menu_state );

        if ( menuTop != null )
        {
            menuTop.SetActive( top_menu_state );

            if ( top_menu_state )
                setTopMenuLastSibling();
        }
    }
    #endregion

    #region ITEM
    public void makeItem(GameDefine.GAMETYPE game_type)
    {
        if (menuItem == null)
        {
            GameObject page = Resources.Load("Prefabs/Item/ItemPage") as GameObject;
            menuItem = Instantiate(page, transform);
            menuItem.SetActive(true);

            menuItem.GetComponent<ItemMgr>().setGameType(game_type);
        }

        SetMainMenuActive( false, true );
    }

    public void destroyItem()
    {
        Destroy(menuItem);
        SetMainMenuActive( true, true );
    }
    #endregion

    #region STAGE
    public void makeStage()
    {
        if (menuStage != null) return;

        GameObject page = Resources.Load("Prefabs/Stage/StagePage") as GameObject;
        menuStage = Instantiate(page, transform);
        menuStage.SetActive(true);
    }

    public void destroyStage()
    {
        Destroy(menuStage);
    }
    #endregion

    #region CHARACTER
    public void makeCharacter()
    {
        if (menuCharacter != null) return;

        GameObject page = Resources.Load("Prefabs/Character/CharacterPage") as GameObject;
        menuCharacter = Instantiate(page, transform);
        menuCharacter.SetActive(true);
    }

    public void destroyCharacter()
    {
        Destroy(menuCharacter);
    }
    #endregion

    #region WEAPON
    public void makeWeapon()
    {
        if (menuWeapon == null)
        {
            GameObject page = Resources.Load("Prefabs/Weapon/WeaponPage") as GameObject;
            menuWeapon = Instantiate(page, transform);
            menuWeapon.SetActive(true);
        }

        SetMainMenuActive( false, true );
    }

    public void destroyWeapon()
    {
        Destroy(menuWeapon);
        SetMainMenuActive( true, true );
    }

    public bool isWeaponPage()
    {
        if (menuWeapon != null)
            return true;

        return false;
    }
	#endregion
	
    #region CARD
    public void makeCard()
    {
        if (menuCard == null)
        {
            GameObject page = Resources.Load("Prefabs/Card/CardPage") as GameObject;
            menuCard = Instantiate(page, transform);
            menuCard.SetActive(true);
        }

        SetMainMenuActive( false, true );
    }

    public void destroyCard()
    {
        Destroy(menuCard);
        SetMainMenuActive( true, true );
    }
    #endregion

    #region SHOP
    public void makeShopWindow( int type, bool is_show_all, bool is_special_popup, ShopWindowMgr.OnWindowClose callback )
    {
        if ( mShopWindow != null )
            return;

        GameObject page = Resources.Load("Prefabs/Shop/ShopWindow") as GameObject;
        mShopWindow = Instantiate(page, transform);
        mShopWindow.SetActive(true);
        mShopWindow.GetComponent<ShopWindowMgr>().init(type, is_show_all, is_special_popup);
        mShopWindow.GetComponent<ShopWindowMgr>().setCallBack( callback );
    }

    public void destroyShopWindow()
    {
        Destroy( mShopWindow );
    }

    public void setShopDarkBackground( bool state )
    {
        mShopWindow.GetComponent<ShopWindowMgr>().setDarkBackground( state );
    }
    #endregion


    #region SPECIAL WINDOW
    public void makeSpecailWindow()
    {
        if ( mSpecialWindow != null ) return;

        GameObject page = Resources.Load("Prefabs/Shop/SpecialWindow") as GameObject;
        mSpecialWindow = Instantiate(page, transform);
        mSpecialWindow.SetActive(true);
    }

    public void destroySpecialWindow()
    {
        Destroy( mSpecialWindow );
    }
    #endregion

    #region MISSION WINDOW
    public void makeMissionWindow()
    {
        if (menuMission == null)
        {
            GameObject page = Resources.Load("Prefabs/Mission/MissionWindow") as GameObject;
            menuMission = Instantiate(page, transform);
            menuMission.SetActive(true);
        }

        SetMainMenuActive( false, true );
    }

    public void destroyMissionWindow()
    {
        Destroy(menuMission);
        SetMainMenuActive( true, true );
    }
    #endregion

    #region MAIL WINDOW
    public void makeMailWindow()
    {
        if (menuMail == null)
        {
            GameObject page = Resources.Load("Prefabs/Mail/MailWindow") as GameObject;
            menuMail = Instantiate(page, transform);
            menuMail.SetActive(true);
        }

        SetMainMenuActive( false, true );
    }

    public void destroyMailWindow()
    {
        Destroy(menuMail);
        SetMainMenuActive( true, true );
    }
    #endregion
    
    #region LOTTERY WINDOW
    public void makeLotteryWindow()
    {
        if (menuLottery == null)
        {
            GameObject page = Resources.Load("Prefabs/Lottery/LotteryWindow") as GameObject;
            menuLottery = Instantiate(page, transform);
            menuLottery.SetActive(true);
        }

        SetMainMenuActive( false, true );
    }

    public void destroyLotteryWindow()
    {
        Destroy(menuLottery);
        SetMainMenuActive( true, true );
    }
    #endregion

    #region OPTION WINDOW
    public void makeOptionWindow()
	{
        if (menuOption == null)
        {
            GameObject page = Resources.Load("Prefabs/Window/OptionWindow") as GameObject;
            menuOption = Instantiate(page, transform);
            menuOption.SetActive(true);
            menuOption.GetComponent<OptionWindowMgr>().SetISMenu();
        }

        SetMainMenuActive( false, false );
	}

	public void destroyOptionWindow()
	{
		Destroy(menuOption);
        SetMainMenuActive( true, true );
	}
	#endregion

	#region BONUS WINDOW
	public void makeBonusWindow()
	{
		if (menuBonus == null)
		{
			GameObject page = Resources.Load("Prefabs/Window/BonusWindow") as GameObject;
			menuBonus = Instantiate(page, transform);
			menuBonus.SetActive(true);
		}

        SetMainMenuActive( false, false );
    }

    public void destroyBonusWindow()
	{
		Destroy(menuBonus);
        SetMainMenuActive( true, true );
    }
	#endregion

	#region BOSS WINDOW
	public void makeBossWindow()
	{
		if (mBossWindow == null)
		{
			GameObject page = Resources.Load("Prefabs/Window/BossWindow") as GameObject;
			mBossWindow = Instantiate(page, transform);
			mBossWindow.SetActive(true);
		}

        SetMainMenuActive( false, false );
    }

    public void destroyBossWindow()
	{
		Destroy(mBossWindow);
        SetMainMenuActive( true, true );
    }
	#endregion

	#region REWARD RANKING WINDOW
	public void makeRankingRewardWindow()
	{
		if (menuReward == null)
		{
			GameObject page = Resources.Load("Prefabs/RankingRewardWindow") as GameObject;
			menuReward = Instantiate(page, transform);
			menuReward.SetActive(true);
		}
	}

	public void destroyRankingRewardWindow()
	{
		Destroy(menuReward);
	}
	#endregion

	#region RANKING WINDOW
	public void makeRankingWindow()
	{
		if (menuRanking == null)
		{
			GameObject page = Resources.Load("Prefabs/RankingWindow") as GameObject;
			menuRanking = Instantiate(page, transform);
			menuRanking.SetActive(true);
		}
	}

	public void destroyRankingWindow()
	{
		Destroy(menuRanking);
	}
	#endregion

    public void startStageGame( GameDefine.GAMETYPE game_type, int area_index, int stage_index, bool is_auto )
	{
        if ( GlobalData.getWeaponHandler().getBringWeaponCount() <= 0 )
        {
            PopupWindowData window_data = new PopupWindowData((int)PopupWindowHandler.ID.NOTIFY_ALRAM);
            PopupWindowHandler.getInstance().addWindow( window_data, window =>
            {
                string str = StaticTools.subNextStrig( MenuString.loadSourceText( 6, 19 ), "@" );

                window.GetComponent<ConfirmWindowMgr>().set(str, null, () =>
                {
                    PopupWindowHandler.getInstance().deleteWindow( window_data.iIndex );

                    destroyStage();
                    destroyItem();
                    makeWeapon();
                });
            });
        }
        else
        {
            GameStartDataMgr.set(game_type, area_index, stage_index, is_auto);

            GlobalData.setGameLoad(true);

            SceneManager.LoadScene("Load");

            GlobalData.getOptionData().stopBGM();
        }
    }

    public void makeYesNoWindow(int window_id, string str_main, string str_icon, YesNoWindowMgr.OnButtonClick callback)
    {
        makeYesNoWindow(window_id, str_main, str_icon, null, null, callback);
    }

    public void makeYesNoWindow(int window_id, string str_main, string str_icon, string str_yes, string str_no, YesNoWindowMgr.OnButtonClick callback)
	{
		if (yesnoWindow == null)
		{
			GameObject page = Resources.Load("Prefabs/Window/YesNoWindow") as GameObject;
			yesnoWindow = Instantiate(page, transform);
			yesnoWindow.SetActive(true);
			yesnoWindow.GetComponent<YesNoWindowMgr>().set( window_id, str_main, str_icon, callback);

            if(str_yes != null || str_no != null)
                yesnoWindow.GetComponent<YesNoWindowMgr>().setButtonText(str_yes, str_no);
        }
	}

	public int getYesNoWindowID()
	{
		if( yesnoWindow != null )
			return yesnoWindow.GetComponent<YesNoWindowMgr>().getWindowID();

		return 0;
	}

	public void destroyYesNoWindow()
	{
		Destroy( yesnoWindow );
		yesnoWindow = null;
	}

	#region REWARD WINDOW
	public void makeRewardWindow( int window_id, string str_msg, string str_reward, RewardWindowListener listener )
    {
        GameObject page = Resources.Load("Prefabs/Window/RewardWindow") as GameObject;
        mRewardWindow = Instantiate(page, transform);
        mRewardWindow.SetActive(true);
        mRewardWindow.GetComponent<RewardWindowMgr>().set(window_id, str_msg, str_reward, listener);
    }
	
    public void destroyRewardWindow()
    {
        Destroy( mRewardWindow );
    }
    #endregion

    #region REWARD LIST WINDOW
	public void makeRewardListWindow( int window_id, int reward_type, RewardListWindowMgr.OnWindowClose callback )
    {
        GameObject page = Resources.Load("Prefabs/Window/RewardListWindow") as GameObject;
        mRewardListWindow = Instantiate(page, transform);
        mRewardListWindow.SetActive(true);
        mRewardListWindow.GetComponent<RewardListWindowMgr>().set(window_id, reward_type, callback);
    }
	
    public void destroyRewardListWindow()
    {
        Destroy( mRewardListWindow );
    }
    #endregion

    #region TUTORIAL
    public void makeTutorialPage(TutorialPageMgr.TUTORIAL_TYPE type)
	{
        GameObject page = Resources.Load("Prefabs/TutorialPage") as GameObject;
        mTutorialPage = Instantiate(page, transform);
        mTutorialPage.SetActive(true);

        mTutorialPage.GetComponent<TutorialPageMgr>().setTutorialType(type);
	}
	#endregion

    public bool chekcReview()
    {
        if (GlobalData.getPreviewWindow() == 0)
        {
            if (GlobalData.getStageHandler().getLastOpenAreaIndex() == 0 && GlobalData.getStageHandler().getLastOpenStageIndex() >= 5)
            {
                return true;
            }
        }

        return false;
    }

    public void makeReviewWindow()
    {
        PopupWindowData window_data = new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
        PopupWindowHandler.getInstance().addWindow( window_data, window =>
        {
            string text = MenuString.loadText(6, 64);
            text = text.Replace("%s", "Pixel Zombie Hunter");

            window.GetComponent<YesNoWindowMgr>().set(0, text, null, (script, button ) =>
            {
                if (button == YesNoWindowMgr.BUTTON.YES)
                {
                    Application.OpenURL("market://details?id=com.velrovo.pixelking");
                }

                GlobalData.setPreviewWindow(1);

                DataStoreHandler.save( null );
            });
        });
    }

    #region MoreGame

    public bool StartMoreGame ()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (!VelrovoCommon.isFirstShowMoreGame)
            {
                StartCoroutine(MoreGame());
                return true;
            }
            else
            {
                VelrovoCommon.isFirstShowMoreGame = true;
                bShowMoregame = true;
            }
        }
        else
        {
            VelrovoCommon.isFirstShowMoreGame = true;
            bShowMoregame = true;
        }

        return false;
    }


    public IEnumerator MoreGame()
    {
        yield return StartCoroutine(MoreGameManager.Instance.Initialize());

        VelrovoCommon.isFirstShowMoreGame = true;

        if (bCheckMoreGame)
        {
            Init();
        }
    }


    public void ShowMoreGame()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable || VelrovoSave.GetPlayCount() < 2)
        {
            ProgressManager.destoryProgressBar();
            Init();
            return;
        }

        if (MoreGameManager.Instance.moreGamePackages.Count <= 0)
        {
            PlatformToolsManager.Instance.OpenMoregame();
            ProgressManager.destoryProgressBar();
            Init();
            return;
        }

        ProgressManager.destoryProgressBar();

        PopupWindowData window_data = new PopupWindowData( 13 );
        PopupWindowHandler.getInstance().addWindow( window_data, window =>
        {
            window.GetComponent<MoreGameContainer>().SetMoreGame( () =>
            {
                window.GetComponent<MoreGameContainer>().destory();

                PopupWindowHandler.getInstance().deleteWindow( window_data.iIndex );

                Init();
            });
        });
    }

    #endregion


    public static Transform GetTransformInChildren(GameObject parent, string name)
    {
        Transform[] findtr = parent.GetComponentsInChildren<Transform>(true);
        if (findtr != null) 
        { 
            for (int i = 0; i < findtr.Length; ++i) 
            { 
                if (findtr[i].name.Equals(name)) 
                    return findtr[i]; 
            } 
        } 
     
        return null;
    }
    
}
