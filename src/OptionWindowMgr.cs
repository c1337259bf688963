/*
 * Runs the options window. It mirrors the saved music, sound-effect, push and control settings
 * into buttons and a slider, and writes changes back through GlobalData's option data, saving them
 * with DataStoreHandler. It also opens popups and pages for sign-in, leaderboard, achievements,
 * language, support and reward claims. Awake resolves a device UUID and loads social sprites,
 * which OnDestroy removes, and Start then paints every control from the saved state. Each on/off
 * handler acts only when the setting actually changes, so a repeated click does nothing. Callers
 * may register a close callback and an option-change callback, and call SetISMenu so clicks also
 * play menu sound and music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/*****************************************************************
 * @brief : option window
 ******************************************************************/
public class OptionWindowMgr : MonoBehaviour
{
    /// <summary>
    /// Values passed to the option-change callback; numbering starts at 1, so MUSIC_OFF is 2 and
    /// SOUND_FX_OFF is 4.
    /// </summary>
    public enum OPTION_STATE
    {
        MUSIC_ON = 1, MUSIC_OFF, SOUND_FX_ON, SOUND_FX_OFF
    }

    /// <summary>
    /// Assigned in the inspector; the three labels are null-checked in SetCustomText, but the
    /// slider and both button images must be assigned before Start runs.
    /// </summary>
    [SerializeField] private Text CustomButtonLabel = null;
    [SerializeField] private Text VelrovoDoorButtonLabel = null;
    [SerializeField] private Text UUIDLabel = null;
    [SerializeField] private Slider ControlSlider = null;
    [SerializeField] private Image LeaderboardButtonImage = null;
    [SerializeField] private Image AchievementButtonImage = null;

    /// <summary>
    /// The full UUID as saved, and its last 12 characters, which are shown in the UUID label and
    /// sent as the id in the reward request.
    /// </summary>
    string userSuppotUUID = string.Empty;
    string csUserUUID = string.Empty;

    private const int ID_PUSH_WINDOW = 1;
    /// <summary>
    /// Id given to the yes/no sign-in prompt built in makeAskLoginWindow.
    /// </summary>
    private const int ID_ASK_LOGIN_WINDOW = 2;

    /// <summary>
    /// Found by name in Awake and left null when no MainHandler object exists, in which case the
    /// back button destroys this window directly.
    /// </summary>
    private MainHandlerMgr mMainHandler;

    public delegate void OnWindowClose(OptionWindowMgr script);

    public delegate void OnOptionChange(OPTION_STATE state);

    /// <summary>
    /// Called with this window just before the back button removes it.
    /// </summary>
    private OnWindowClose mCallback;

    /// <summary>
    /// Set only through SetISMenu; gates the select sound on back and sound-on, and the BGM restart
    /// on music-on.
    /// </summary>
    private bool isMenu = false;

    /// <summary>
    /// Diamond count parsed from the reward server's reply; reset to 0 before each request.
    /// </summary>
    private int supportRewardCount;

    private OnOptionChange mOptionChangeCallBack;

    /*****************************************************************
     * @brief : Awake
     ******************************************************************/
    private void Awake()
    {
        if (GameObject.Find("MainHandler") != null)
        {
            this.mMainHandler = GameObject.Find("MainHandler").GetComponent<MainHandlerMgr>();
        }

        // When no UUID has been stored (null or empty), the device UUID is fetched and saved, so
        // later sessions show the same id; otherwise the stored one is reused.
        if(VelrovoSave.getUUID() == null || (VelrovoSave.getUUID() != null && VelrovoSave.getUUID().Equals("")))
        {
            userSuppotUUID = PlatformToolsManager.Instance.GetDeviceUUID();
            VelrovoSave.saveFile(VelrovoSave.INDEX.UUID, userSuppotUUID);
        }
        else
        {
            userSuppotUUID = VelrovoSave.getUUID();
        }
        // Keeps the last 12 characters, so the UUID must be at least 12 long; e.g. a 36-character
        // UUID gives Substring(24), which is characters 24 through 35.
        csUserUUID = userSuppotUUID.Substring(userSuppotUUID.Length - 12);
        Log.Print("csUserUUID = " + csUserUUID);
        // Loaded here and removed again in OnDestroy, so the two calls stay paired over the
        // window's life.
        SpriteMgr.LoadSocialSprites();
    }

    /// <summary>
    /// Marks the window as opened from the menu; call it before the user clicks so the menu sound
    /// and music steps apply.
    /// </summary>
    public void SetISMenu()
    {
        this.isMenu = true;
    }
    /*****************************************************************
	 * @brief : called before the first frame update
     ******************************************************************/
    void Start()
    {
        // Paints every control from the saved options before the user can touch them.
        setMusicButton();
        setSoundFxButton();
        setPushButton();
        setControl();
        // The button is shown only when VelrovoCommon.isGDPRCountry is true; a scene without the
        // button is skipped.
        GameObject gdprBtn = GameObject.Find("GDPRButton");
        if (gdprBtn != null)
        {
            gdprBtn.SetActive(VelrovoCommon.isGDPRCountry);
        }

        LeaderboardButtonImage.sprite = SpriteSheetManager.GetSpriteByName(SpriteMgr.getLeaderboardButtonPath(), SpriteMgr.getLeaderboardButtonName());
        AchievementButtonImage.sprite = SpriteSheetManager.GetSpriteByName(SpriteMgr.getAchievementButtonPath(), SpriteMgr.getAchievementButtonName());
        SetCustomText();
    }

    /// <summary>
    /// Also re-run when the language window closes, so the labels pick up the newly chosen
    /// language.
    /// </summary>
    private void SetCustomText()  // Custom Window text by language
    {
        if (CustomButtonLabel != null)
        {
            CustomButtonLabel.text = MenuString.loadText(20, 7);
        }

        if (VelrovoDoorButtonLabel != null)
        {
            VelrovoDoorButtonLabel.text = MenuString.loadText(20, 9);
        }

        if (UUIDLabel != null)
        {
            // The loaded text holds a %s placeholder, which is replaced by the 12-character UUID.
            UUIDLabel.text = MenuString.loadText(20, 8).Replace("%s", csUserUUID);
        }
    }
    private void OnDestroy()
    {
        SpriteMgr.RemoveSocialSprietes();
    }

    public void SetOptionChangeCallBack(OnOptionChange callback)
    {
        this.mOptionChangeCallBack = callback;
    }

    /// <summary>
    /// Saves all data first, then notifies the close callback while the window still exists, and
    /// then removes it through the main handler or, without one, by destroying it directly.
    /// </summary>
    public void onBackButtonClick()
    {
        DataStoreHandler.save(null);

        if (this.isMenu)
        {
            // 사운드 실행
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        }

        if (this.mCallback != null)
        {
            this.mCallback(this);
        }

        if (this.mMainHandler != null)
        {
            this.mMainHandler.destroyOptionWindow();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void setCallBack(OnWindowClose callback)
    {
        this.mCallback = callback;
    }

    public void onLeaderboardButtonClick()
    {
        // When not signed in, a previous sign-in failure only gets a notice popup; otherwise the
        // player is asked whether to return to the title and sign in.
        if (!SocialMgr.IsSignIn())
        {
            if (TitleHandler.SIGNIN_FAIL)
            {
                PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.NOTIFY_ALRAM);
                PopupWindowHandler.getInstance().addWindow(data, (GameObject window) =>
                {
                    window.GetComponent<ConfirmWindowMgr>().set(MenuString.loadText(23, 0), null, () =>
                    {
                        // The popup removes itself by the index held in its own data.
                        PopupWindowHandler.getInstance().deleteWindow(data.iIndex);
                    });
                });
                return;
            }
            this.makeAskLoginWindow();
            return;
        }
        SocialMgr.ShowLeaderboardUI();
    }

    public void onAchievementButtonClick()
    {
        // Same sign-in gate as the leaderboard button, ending in the achievement screen.
        if (!SocialMgr.IsSignIn())
        {
            if (TitleHandler.SIGNIN_FAIL)
            {
                PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.NOTIFY_ALRAM);
                PopupWindowHandler.getInstance().addWindow(data, (GameObject window) =>
                {
                    window.GetComponent<ConfirmWindowMgr>().set(MenuString.loadText(23, 0), null, () =>
                    {
                        PopupWindowHandler.getInstance().deleteWindow(data.iIndex);
                    });
                });
                return;
            }
            this.makeAskLoginWindow();
            return;
        }
        SocialMgr.ShowAchievementUI();
    }

    private void makeAskLoginWindow()
    {
        // Yes/no prompt whose loaded text has both spellings of one platform name replaced; only
        // the YES button acts, by going to the title.
        PopupWindowData popupWindowData = new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
        PopupWindowHandler.getInstance().addWindow(popupWindowData, (GameObject window) =>
        {
            string contents = MenuString.loadText(6, 76).Replace("GameCenter", "Google Play Service");
            contents = contents.Replace("Game Center", "Google Play Service");
            window.GetComponent<YesNoWindowMgr>().set(ID_ASK_LOGIN_WINDOW, contents, null, (YesNoWindowMgr script, YesNoWindowMgr.BUTTON button) =>
            {
                if (button == YesNoWindowMgr.BUTTON.YES)
                {
                    this.GotoTitle();
                }
                return;
            });
        });
    }

    /// <summary>
    /// Stores sign-in flag 1, destroys the option window, top menu and main menu, then resets and
    /// re-inits the main handler; it goes through MainHandlerMgr.getInstance, not mMainHandler, so
    /// that instance must exist.
    /// </summary>
    public void GotoTitle()
    {
        LoginSaveFileHandler.saveSignInFile(1);

        MainHandlerMgr.getInstance().destroyOptionWindow();
        MainHandlerMgr.getInstance().destroyTopMenu();
        MainHandlerMgr.getInstance().destroyMainMenu();

        MainHandlerMgr.getInstance().resetTitle();
        MainHandlerMgr.getInstance().Init();
    }

    /// <summary>
    /// Acts only if music is off: sets the flag, repaints, restarts BGM in the menu, notifies the
    /// callback and saves.
    /// </summary>
    public void OnMusicOnButtonClick()
    {
        if (!GlobalData.getOptionData().getOptionData().isMusicOn())
        {
            GlobalData.getOptionData().getOptionData().setMusicOn(true);
            this.setMusicButton();

            if (this.isMenu)
            {
                GlobalData.getOptionData().playBGM();
            }

            if (this.mOptionChangeCallBack != null)
            {
                this.mOptionChangeCallBack(OPTION_STATE.MUSIC_ON);
            }

            DataStoreHandler.save(null);
        }
    }

    public void OnMusicOffButtonClick()
    {
        if (GlobalData.getOptionData().getOptionData().isMusicOn())
        {
            // BGM is stopped before the flag is cleared; the repaint, notify and save steps then
            // follow as in the on handler.
            GlobalData.getOptionData().stopBGM();
            GlobalData.getOptionData().getOptionData().setMusicOn(false);
            this.setMusicButton();

            if (this.mOptionChangeCallBack != null)
            {
                this.mOptionChangeCallBack(OPTION_STATE.MUSIC_OFF);
            }

            DataStoreHandler.save(null);
        }
    }

    /// <summary>
    /// The active side gets a bright tint and the inactive side dark gray with a gray label; all
    /// four objects are looked up by name on every call and must exist in the scene.
    /// </summary>
    public void setMusicButton()
    {
        if (GlobalData.getOptionData().getOptionData().isMusicOn())
        {
            GameObject.Find("MusicButtonOn").GetComponent<Image>().color = new Color32(255, 255, 225, 255);
            GameObject.Find("MusicButtonOnLabel").GetComponent<Text>().color = new Color32(255, 255, 225, 255);
            GameObject.Find("MusicButtonOff").GetComponent<Image>().color = new Color32(50, 50, 50, 255);
            GameObject.Find("MusicButtonOffLabel").GetComponent<Text>().color = new Color32(128, 128, 128, 255);
        }
        else
        {
            GameObject.Find("MusicButtonOn").GetComponent<Image>().color = new Color32(50, 50, 50, 255);
            GameObject.Find("MusicButtonOnLabel").GetComponent<Text>().color = new Color32(128, 128, 128, 255);
            GameObject.Find("MusicButtonOff").GetComponent<Image>().color = new Color32(255, 255, 225, 255);
            GameObject.Find("MusicButtonOffLabel").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// Mirrors the music-on handler; in the menu the select sound is played after the flag has been
    /// set.
    /// </summary>
    public void OnSoundFxOnButtonClick()
    {
        if (!GlobalData.getOptionData().getOptionData().isSoundFxOn())
        {
            GlobalData.getOptionData().getOptionData().setSoundFxOn(true);
            this.setSoundFxButton();

            if (this.isMenu)
            {
                // 사운드 실행
                GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            }

            if (this.mOptionChangeCallBack != null)
            {
                this.mOptionChangeCallBack(OPTION_STATE.SOUND_FX_ON);
            }

            DataStoreHandler.save(null);
        }
    }

    public void OnSoundFxOffButtonClick()
    {
        if (GlobalData.getOptionData().getOptionData().isSoundFxOn())
        {
            GlobalData.getOptionData().getOptionData().setSoundFxOn(false);
            this.setSoundFxButton();

            if (this.mOptionChangeCallBack != null)
            {
                this.mOptionChangeCallBack(OPTION_STATE.SOUND_FX_OFF);
            }

            DataStoreHandler.save(null);
        }
    }

    /// <summary>
    /// Same coloring scheme as setMusicButton, applied to the sound-effect pair.
    /// </summary>
    public void setSoundFxButton()
    {
        if (GlobalData.getOptionData().getOptionData().isSoundFxOn())
        {
            GameObject.Find("SoundFxButtonOn").GetComponent<Image>().color = new Color32(255, 255, 225, 255);
            GameObject.Find("SoundFxButtonOnLabel").GetComponent<Text>().color = new Color32(255, 255, 225, 255);
            GameObject.Find("SoundFxButtonOff").GetComponent<Image>().color = new Color32(50, 50, 50, 255);
            GameObject.Find("SoundFxButtonOffLabel").GetComponent<Text>().color = new Color32(128, 128, 128, 255);
        }
        else
        {
            GameObject.Find("SoundFxButtonOn").GetComponent<Image>().color = new Color32(50, 50, 50, 255);
            GameObject.Find("SoundFxButtonOnLabel").GetComponent<Text>().color = new Color32(128, 128, 128, 255);
            GameObject.Find("SoundFxButtonOff").GetComponent<Image>().color = new Color32(255, 255, 225, 255);
            GameObject.Find("SoundFxButtonOffLabel").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// Acts only if push is off; for Korean players a timed notice shows the dated consent text
    /// before the button is repainted and the data saved.
    /// </summary>
    public void OnPushOnButtonClick()
    {
        if (!GlobalData.getOptionData().getOptionData().isPushOn())
        {
            GlobalData.getOptionData().getOptionData().setPushOn(true);

            if (GlobalData.getOptionData().isKorean())
            {
                string pushStr = getPushString(true);
                PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.TIMER_NOTIFY);
                PopupWindowHandler.getInstance().addWindow(data, (GameObject window) =>
                {
                    window.GetComponent<TimerWindowMgr>().set(0, pushStr, 3000, null);
                });
            }

            this.setPushButton();
            DataStoreHandler.save(null);
        }
    }

    /// <summary>
    /// Mirror of the push-on handler, with the refusal wording in the notice.
    /// </summary>
    public void OnPushOffButtonClick()
    {
        if (GlobalData.getOptionData().getOptionData().isPushOn())
        {
            GlobalData.getOptionData().getOptionData().setPushOn(false);
            if (GlobalData.getOptionData().isKorean())
            {
                string pushStr = getPushString(false);
                PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.TIMER_NOTIFY);
                PopupWindowHandler.getInstance().addWindow(data, (GameObject window) =>
                {
                    window.GetComponent<TimerWindowMgr>().set(0, pushStr, 3000, null);
                });
            }

            this.setPushButton();
            DataStoreHandler.save(null);
        }
    }

    /// <summary>
    /// Unlike the music and sound pairs, each push object is null-checked, so a layout without push
    /// buttons is tolerated.
    /// </summary>
    public void setPushButton()
    {
        if (GlobalData.getOptionData().getOptionData().isPushOn())
        {
            if (GameObject.Find("PushButtonOn") != null)
                GameObject.Find("PushButtonOn").GetComponent<Image>().color = new Color32(255, 255, 225, 255);
            if (GameObject.Find("PushButtonOnLabel") != null)
                GameObject.Find("PushButtonOnLabel").GetComponent<Text>().color = new Color32(255, 255, 225, 255);
            if (GameObject.Find("PushButtonOff") != null)
                GameObject.Find("PushButtonOff").GetComponent<Image>().color = new Color32(50, 50, 50, 255);
            if (GameObject.Find("PushButtonOffLabel") != null)
                GameObject.Find("PushButtonOffLabel").GetComponent<Text>().color = new Color32(128, 128, 128, 255);
        }
        else
        {
            if (GameObject.Find("PushButtonOn") != null)
                GameObject.Find("PushButtonOn").GetComponent<Image>().color = new Color32(50, 50, 50, 255);
            if (GameObject.Find("PushButtonOnLabel") != null)
                GameObject.Find("PushButtonOnLabel").GetComponent<Text>().color = new Color32(128, 128, 128, 255);
            if (GameObject.Find("PushButtonOff") != null)
                GameObject.Find("PushButtonOff").GetComponent<Image>().color = new Color32(255, 255, 225, 255);
            if (GameObject.Find("PushButtonOffLabel") != null)
                GameObject.Find("PushButtonOffLabel").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// Fills the Korean notice from today's date through the invariant calendar, with unpadded
    /// numbers, so month 3 prints as 3; is_agree picks the agree or refuse word.
    /// </summary>
    public static string getPushString(bool is_agree)
    {
        string str = "{0} 년 {1} 월 {2}일\n[ {3} ] 푸시 알림 수신 {4} 처리 되었습니다.";

        System.DateTime date = Times.Now();
        System.Globalization.Calendar calendar = System.Globalization.CultureInfo.InvariantCulture.Calendar;

        return string.Format(str,
            calendar.GetYear(date)
            , calendar.GetMonth(date)
            , calendar.GetDayOfMonth(date)
            , "Pixel Zombie Hunter"
            , is_agree ? "동의" : "거부"
        );
    }

    /// <summary>
    /// Writes the slider only when its value differs from the saved one.
    /// </summary>
    public void setControl()
    {
        int control = GlobalData.getOptionData().getOptionData().getControl();
        if (ControlSlider.value != control)
        {
            ControlSlider.value = control;
        }
    }

    /// <summary>
    /// Truncates the slider value to int and stores it without saving; it is persisted by a later
    /// save, such as the back button's.
    /// </summary>
    public void OnControlValueChnaged(Slider slider)
    {
        int control = (int)slider.value;
        GlobalData.getOptionData().getOptionData().setControl(control);
    }

    /// <summary>
    /// Hides this window and spawns the language window under the same parent; when that window
    /// closes, this one is shown again and its labels are reloaded.
    /// </summary>
    public void OnLanguageButtonClick()
    {
        this.gameObject.SetActive(false);
        GameObject languageWnd = Instantiate(Resources.Load("Prefabs/Window/LanguageWindow") as GameObject, this.gameObject.transform.parent);
        languageWnd.SetActive(true);
        languageWnd.GetComponent<LanguageWindowMgr>().SetLanguageWindowClose(() =>
        {
            this.gameObject.SetActive(true);
            SetCustomText();
        });
    }

    public void OnFacebookButtonClick()
    {
        Application.OpenURL("https://www.facebook.com/examplegamestudio");
    }

    /// <summary>
    /// The consent popup destroys its own window object when its read/disagree flow completes.
    /// </summary>
    public void OnGDPRButtonClick()
    {
        PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.DISAGREE);
        PopupWindowHandler.getInstance().addWindow(data, (GameObject window) =>
        {
            window.GetComponent<GDPRManager>().ShowGDPRReadDisagree(() =>
            {
                Destroy(window);
            });
        });
    }

    /// <summary>
    /// Opens the support page, switching to the Korean page for Korean players.
    /// </summary>
    public void OnCustomButtonClick()
    {
        string url = "https://support.example/hc/en-us";

        if (GlobalData.getOptionData().isKorean())
        {
            url = "https://support.example/hc/ko";
        }
        Application.OpenURL(url);
    }

    /// <summary>
    /// Posts the short UUID and a fixed game id as form fields; WaitForRequest handles the reply.
    /// </summary>
    public void OnVelrovoDoorDeskButtonClick()
    {
        supportRewardCount = 0;

        string url = "http://rewards.example:33364/GameData/GameReward.aspx";

        WWWForm form = new WWWForm();
        form.AddField("idx", csUserUUID);
        form.AddField("gameid", 1332.ToString());
        UnityWebRequest request = UnityWebRequest.Post(url, form);
        StartCoroutine(WaitForRequest(request));
    }

    /// <summary>
    /// On success the body must parse as an integer: 0 or less shows the same notice as an error,
    /// and a higher count adds that many diamonds, saves, shows the amount and refreshes the top
    /// menu. Any request error shows that notice, and the request is disposed on both paths.
    /// </summary>
    IEnumerator WaitForRequest(UnityWebRequest request)
    {
        yield return request.SendWebRequest();
        if (request.error == null)
        {
            supportRewardCount = int.Parse(request.downloadHandler.text);
            if (supportRewardCount <= 0)
            {
                PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.NOTIFY_ALRAM);
                PopupWindowHandler.getInstance().addWindow(data, (GameObject window) =>
                {
                    window.GetComponent<ConfirmWindowMgr>().set(MenuString.loadText(20, 11), null, () =>
                    {
                        PopupWindowHandler.getInstance().deleteWindow(data.iIndex);
                    });
                });
            }
            else
            {
                // The diamonds are added and saved before the popup opens, so the grant does not
                // depend on the popup being closed.
                GlobalData.calDiamondCount(supportRewardCount);

                DataStoreHandler.save(null);

                PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.NOTIFY_ALRAM);
                PopupWindowHandler.getInstance().addWindow(data, (GameObject window) =>
                {
                    window.GetComponent<ConfirmWindowMgr>().set(MenuString.loadText(20, 12), MenuString.getAssetString(ItemDefine.DIAMOND, supportRewardCount), () =>
                    {
                        PopupWindowHandler.getInstance().deleteWindow(data.iIndex);
                    });
                });

                // Refreshes the top menu after the diamond count changes.
                MainHandlerMgr.getInstance().updateTopMenu();
            }
            request.Dispose();
        }
        else
        {
            Debug.Log(request.error);
            PopupWindowData data = new PopupWindowData((int)PopupWindowHandler.ID.NOTIFY_ALRAM);
            PopupWindowHandler.getInstance().addWindow(data, (GameObject window) =>
            {
                window.GetComponent<ConfirmWindowMgr>().set(MenuString.loadText(20, 11), null, () =>
                {
                    PopupWindowHandler.getInstance().deleteWindow(data.iIndex);
                });
            });
            request.Dispose();
        }
    }
}
