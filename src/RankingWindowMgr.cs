/*
 * Runs the ranking window. Awake finds the back button, three tab toggles and the scroll view by
 * name under this object and wires their events, and Start shows the first tab as selected and
 * loads its list. Each tab's toggle repaints its own TabMgr state and reloads the scroll view with
 * that tab's type, 1, 2 or 3. The back button asks the main handler, found by name, to destroy
 * this window.
 */
using UnityEngine;
using UnityEngine.UI;

/*****************************************************************
 * @brief : ranking window
 ******************************************************************/
public class RankingWindowMgr : MonoBehaviour
{
    MainHandlerMgr mMainHandler;

    private GameObject mBackButton;
    private GameObject mStageTab;
    private GameObject mSurvivalTab;
    private GameObject mPvPTab;
    private GameObject mScrollView;

    private void Awake()
    {
        // Requires a MainHandler object in the scene; without one Awake cannot finish wiring the
        // window.
        mMainHandler = GameObject.Find("MainHandler").GetComponent<MainHandlerMgr>();

        // setting button event
        this.mBackButton = MainHandlerMgr.GetTransformInChildren(this.gameObject, "BackButton").gameObject;
        this.mBackButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            mMainHandler.destroyRankingWindow();
        });

        // set tab event
        this.mStageTab = MainHandlerMgr.GetTransformInChildren(this.gameObject, "StageTab").gameObject;
        this.mStageTab.GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            setTabState(this.mStageTab, value);
            updateRankingScrollData(1, value);
        });

        // set tab event
        this.mSurvivalTab = MainHandlerMgr.GetTransformInChildren(this.gameObject, "SurvivalTab").gameObject;
        this.mSurvivalTab.GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            setTabState(this.mSurvivalTab, value);
            updateRankingScrollData(2, value);
        });

        // set tab event
        this.mPvPTab = MainHandlerMgr.GetTransformInChildren(this.gameObject, "PvPTab").gameObject;
        this.mPvPTab.GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            setTabState(this.mPvPTab, value);
            updateRankingScrollData(3, value);
        });

        // set scrollview 
        this.mScrollView = MainHandlerMgr.GetTransformInChildren(this.gameObject, "ScrollView").gameObject;
    }

    /// <summary>
    /// Sets the starting tab look through TabMgr rather than the toggles, so no change events fire,
    /// then loads type 1.
    /// </summary>
    private void Start()
    {
        this.setTabState(this.mStageTab, true);
        this.setTabState(this.mSurvivalTab, false);
        this.setTabState(this.mPvPTab, false);

        this.mScrollView.GetComponent<RankingScrollViewMgr>().LoadData(1);
    }

    private void setTabState(GameObject tabObject, bool state)
    {
        tabObject.GetComponent<TabMgr>().OnTabStateChanged(state);
    }

    /// <summary>
    /// Reloads the list for type on every toggle change, whether the toggle turned on or off.
    /// </summary>
    private void updateRankingScrollData(int type, bool value)
    {
        this.mScrollView.GetComponent<RankingScrollViewMgr>().LoadData(type);
    }
}
