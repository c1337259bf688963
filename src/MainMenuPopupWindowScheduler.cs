/*
 * Queues the popup windows shown on the main menu, using static flags that last for the whole run.
 * doPopupWindowScheduler runs the one-time login checks in doFirst once after the tutorial ends,
 * then the per-visit checks in doMenu, then refreshes the top menu. The login reward and level-up
 * flags are cleared before their windows are added, so a repeated call does not queue them again.
 * destory clears the flags so the one-time checks can run again.
 */
using UnityEngine;

public class MainMenuPopupWindowScheduler
{
	/// <summary>
	/// Window IDs for PopupWindowData; of these, only ID_ATTENDANCE_WINDOW is referenced by name
	/// below.
	/// </summary>
	private const int ID_LOGINREWARD_WINDOW     = 1;
	private const int ID_CARDREWARD_WINDOW      = 3;
	private const int ID_ALARM_WINDOW			= 5;
	private const int ID_ATTENDANCE_WINDOW		= 6;
	private const int ID_PREVIEW_WINDOW         = 7;
	private const int ID_SURVIVAL_REWARD        = 8;
    private const int ID_PVP_REWARD        = 9;
    private const int ID_NOT_CONNECTED        = 10;


    static bool bCheckWindow = false;
    static bool bDisconnectedWindow = false;
    /// <summary>
    /// Set from outside through setFinishGame; doMenu clears it on every run.
    /// </summary>
    static bool bFinishGame = false;
	static bool bShowPreviewWindow = false;

	/// <summary>
	/// Resets all four flags, so the next scheduler run repeats doFirst.
	/// </summary>
	public static void destory()
	{
		bCheckWindow = false;
		bDisconnectedWindow = false;
		bFinishGame = false;
		bShowPreviewWindow = false;
	}

	public static void setFinishGame(bool state)
	{
		bFinishGame = state;
	}

	public static bool getFinishGame()
	{
		return bFinishGame;
	}
	
	public static void doPopupWindowScheduler()
	{
		// bCheckWindow keeps doFirst to one run after the tutorial until destory is called.
		if (bCheckWindow == false && TutorialHandler.getInstance().isTutorialEnd() == true)
		{
			bCheckWindow = true;
			doFirst();
		}
		doMenu();
		MainHandlerMgr.getInstance().updateTopMenu();
	}
	
	/// <summary>
	/// A pending login reward is cleared, adds the login coins and queues window 2. Attendance adds
	/// the ticket reward and queues the attendance list window with an empty callback. A
	/// WeaponUnlockHandler is then created, checked and released.
	/// </summary>
	private static void doFirst()
	{
        if (TutorialHandler.getInstance().isTutorialEnd() == true)
        {
            Log.Print("EEEEEEEEEEEEEEEEE");
            Log.Print("GlobalData.isRecvLoginReward() = " + GlobalData.isRecvLoginReward());
            Log.Print("GlobalData.getCardData().isAttendance() = " + GlobalData.getCardData().isAttendance());
            if (GlobalData.isRecvLoginReward() == true)
		    {
			    GlobalData.setRecvLoginReward(false);
			    GlobalData.calCoinCount(ChargeData.LOGIN_REWARD_COIN);
			    PopupWindowHandler.getInstance().addWindow(new PopupWindowData(2));
		    }

		    if (GlobalData.getCardData().isAttendance() == true)
		    {
			    GlobalData.addCardTicketCount(ChargeData.ATTENDANCE_REWARD_TICKET);
			    PopupWindowData window_data = new PopupWindowData(ID_ATTENDANCE_WINDOW);
			    PopupWindowHandler.getInstance().addWindow(window_data, (window) => { window.GetComponent<RewardListWindowMgr>().set(RewardListWindowMgr.REWARDLIST_TYPE.ATTENDANCE, RewardListWindowMgr.OPEN_TYPE.MISSION, () => {});});
		    }

            // 무기 언락 체크
            WeaponUnlockHandler unlock_handler = new WeaponUnlockHandler();
            unlock_handler.check();
            unlock_handler.release();
            unlock_handler = null;
        }
    }

    /// <summary>
    /// Runs on every scheduler call: a pending level-up is consumed and queues window 1, unlocked
    /// weapons are queued, and bFinishGame is cleared last.
    /// </summary>
    private static void doMenu()
	{
		if (GlobalData.isLevelUp() == true)
		{
			GlobalData.setLevelUp(false);
			PopupWindowHandler.getInstance().addWindow(new PopupWindowData(1));
		}
		
		checkUnlockWeapon();

        // 종료조건
        bFinishGame = false;
    }

	public static void setShowPreviewWindow(bool state)
	{
		bShowPreviewWindow = state;
	}

	public static void doTitle()
	{

	}

	public static void doFinishTutorial()
	{
		// doFirst waited for the tutorial's end, so this first run after it queues the login-time
		// popups.
        doPopupWindowScheduler();
	}

    // UnlockWeapon
    public static void checkUnlockWeapon()
    {
        // For each weapon index that the save data reports as unlocked and that has data, sets its
        // show state to 2 and queues window 3 carrying that weapon's ID, one window per weapon.
        if (TutorialHandler.getInstance().isTutorialEnd() == true)
        {
            WeaponSaveData weapon_handler = GlobalData.getWeaponHandler();
            int count = weapon_handler.getWeaponCount();
            for (int i = 0; i < count; i++)
            {
                if (weapon_handler.isUnlockWeapon(i) == true)
                {
                    WeaponDataUnit unit_data = weapon_handler.getWeaponData(i);
                    if (unit_data != null)
                    {
                        unit_data.setShowState(2);
                        PopupWindowData window_data = new PopupWindowData(3);
                        window_data.iWeaponID = unit_data.getID();
                        PopupWindowHandler.getInstance().addWindow (window_data);
                    }
                }
            }
        }
    }    

    /// <summary>
    /// Queues stage reward window 4 when the last ranked stage index is 3, 7, 11 and so on, the
    /// newest open stage has state 0 and no plays, and the stored reward position differs from the
    /// stage after the ranked one. Example: ranked stage 7 in area 1 stores reward (1, 8) and
    /// queues the window; a later call with the same ranking finds (1, 8) and queues nothing.
    /// </summary>
    public static void checkStageRewardWindow()
    {
        StageSaveData stage_handler = GlobalData.getStageHandler();

        int rank_area_index = stage_handler.getLastRankedAreaIndex();
        int rank_stage_index = stage_handler.getLastRankedStageIndex(rank_area_index);
        if (rank_stage_index % 4 == 3)
        {
            int open_area_index = stage_handler.getLastOpenAreaIndex();
            int open_stage_index = stage_handler.getLastStageIndex(open_area_index);

            // 마지막 스테이지 정보
            StageDataUnit stage_unit = stage_handler.getStageData(open_area_index, open_stage_index);
            int play_count = stage_unit.getPlayCount();

            if (stage_unit.getState() == 0 && play_count == 0)
            {
                // This reduces to: the reward area differs, or the reward stage differs from
                // rank_stage_index + 1.
                if (stage_handler.getRewardAreaIndex() != rank_area_index ||
                    (stage_handler.getRewardAreaIndex() == rank_area_index && 
                    stage_handler.getRewardStageIndex() != rank_stage_index + 1))
                {
                    stage_handler.setRewardIndex(rank_area_index, rank_stage_index + 1);
                    PopupWindowHandler.getInstance().addWindow(new PopupWindowData(4));
                }
            }
        }
    }
    
}
