/*
 * Drives a window with a mission tab and an achievement tab that share one scroll view. Awake
 * loads the mission sprites, finds the main handler and the child objects, and hooks each tab
 * toggle to play a select sound, update that tab's look and reload the scroll view with its own
 * data type. Start runs after Awake, so the tab references already exist when it selects the
 * mission tab, loads mission data and sets the badge marks. Sprites loaded in Awake are released
 * in OnDestroy and also in onBackButtonClick.
 */
using UnityEngine;


public class MissionWindowMgr : MonoBehaviour {
    
    private MainHandlerMgr mMainHandler;
    private GameObject mBackButton;
    private GameObject mMissionTab;
    private GameObject mAchievementTab;
    private GameObject mScrollView;


    private void Awake () {
        loadMissionSprite();
        
        mMainHandler        = GameObject.Find("MainHandler").GetComponent<MainHandlerMgr>();
        
        mMissionTab         = MainHandlerMgr.GetTransformInChildren(gameObject, "MissionTab").gameObject;
        mMissionTab.GetComponent<UnityEngine.UI.Toggle>().onValueChanged.AddListener(value => {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setTabState(mMissionTab, value);
            // The listener reloads on every toggle change, including when the tab turns off.
            updateMissionScrollData(MissionSaveData.TYPE_MISSION);
        });

        mAchievementTab     = MainHandlerMgr.GetTransformInChildren(gameObject, "AchievementTab").gameObject;
        // Same steps as the mission tab listener, but it reloads the list with the achievement
        // type.
        mAchievementTab.GetComponent<UnityEngine.UI.Toggle>().onValueChanged.AddListener(value => {
            GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
            setTabState(mAchievementTab, value);
            updateMissionScrollData(MissionSaveData.TYPE_ACHIEVEMENT);
        });

        mScrollView         = MainHandlerMgr.GetTransformInChildren(gameObject, "MissionScrollView").gameObject;
    }

    private void OnDestroy()
    {
        releaseMissionSprite();
    }

    public void onBackButtonClick () {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

        // If no MainHandlerMgr component was found, the menu is not restored, but the sprites
        // below are still released.
        if (mMainHandler != null)
        {
            mMainHandler.makeMainMenu();
            mMainHandler.setTopMenuType(TopMenuMgr.TYPE_ALL);
            mMainHandler.destroyMissionWindow();
        }

        releaseMissionSprite();
    }

    private void Start () {
        // Both tabs are set here because the toggle listeners only run on a value change, not for
        // the initial state.
        setTabState(mMissionTab, true);
        setTabState(mAchievementTab, false);

        updateMissionScrollData(MissionSaveData.TYPE_MISSION);

        setMark();
    }

    private void setTabState (GameObject tabObject, bool state) {
        tabObject.GetComponent<TabMgr>().OnTabStateChanged(state);
    }

    private void updateMissionScrollData (int type) {
        mScrollView.GetComponent<MissionScrollViewMgr>().LoadData(type);
    }

    public void loadMissionSprite ()
    {
        SpriteSheetManager.Load(SpriteMgr.getMissionMarkPath());
        SpriteMgr.LoadAssetSprites();
    }

    public void releaseMissionSprite ()
    {
        SpriteSheetManager.RemoveSpriteByPath(SpriteMgr.getMissionMarkPath());
        SpriteMgr.RemoveAssetSprietes();
    }

    /// <summary>
    /// A tab's mark is shown only when the mission handler reports a count above zero for that tab;
    /// each tab is checked on its own, which is why isMark is reset between the two checks.
    /// </summary>
    public void setMark () {
        bool isMark = false;

        // 미션
        if (GlobalData.getMissionHandler().getMissionCount(true, false) > 0)
            isMark = true;
        
        mMissionTab.GetComponent<MarkMgr>().set(isMark, false);

        // 업적
        isMark = false;
        if (GlobalData.getMissionHandler().getAchievementCount(true, false) > 0)
            isMark = true;
        
        mAchievementTab.GetComponent<MarkMgr>().set(isMark, false);
    }
}
