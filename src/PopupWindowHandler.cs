using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues popup windows and shows them one at a time, oldest first. A window leaves the queue
/// through deleteWindow(iIndex) or by being destroyed.
/// </summary>
public class PopupWindowHandler
{
	public enum ID
	{
		YES_NO = 8,
		MULLET_REWARD = 9,
		NOTIFY_ALRAM = 11,
		DISAGREE = 12,
		TIMER_NOTIFY = 16,
	}

	public delegate void OnWindowCreate(GameObject window);

	private static readonly string[] WINDOW_PATH = new string[]
	{
		null,
		"Prefabs/Window/LevelUpWindow",
		"Prefabs/Window/LoginRewardWindow",
		"Prefabs/Window/WeaponUnlockWindow",
		"Prefabs/Window/StageRewardWindow",
		null,
		"Prefabs/Window/RewardListWindow",
		null,
		"Prefabs/Window/YesNoWindow",
		"Prefabs/Window/CardRewardWindow",
		null,
		"Prefabs/Window/ConfirmWindow",
		"Prefabs/Window/GDPRWindow",
		"Prefabs/Velrovo/MoreGamePage",
		"Prefabs/Window/TermsWindow",
		"Prefabs/Window/LogoWindow",
		"Prefabs/Window/TimerWindow",
	};

	private static PopupWindowHandler sInstance;

	private List<PopupWindowData> mWindowList = new List<PopupWindowData>();
	private int iLastIndex = 0;

	public static PopupWindowHandler getInstance()
	{
		if (sInstance == null)
			sInstance = new PopupWindowHandler();

		return sInstance;
	}

	public void addWindow(PopupWindowData data)
	{
		addWindow(data, null);
	}

	public void addWindow(PopupWindowData data, PopupWindowHandler.OnWindowCreate callback)
	{
		data.iIndex = ++iLastIndex;
		data.mCallback = callback;
		mWindowList.Add(data);

		showWindow();
	}

	public void deleteWindow(int index)
	{
		PopupWindowData data = mWindowList.Find(d => d.iIndex == index);
		if (data == null)
			return;

		mWindowList.Remove(data);
		if (data.mWindow != null)
			Object.Destroy(data.mWindow);

		showWindow();
	}

	public bool isShowing()
	{
		dropDestroyed();
		return mWindowList.Count > 0;
	}

	// A shown window that has been destroyed meanwhile is dropped; windows of a scene that was
	// left go the same way.
	private void dropDestroyed()
	{
		mWindowList.RemoveAll(d => (object)d.mWindow != null && d.mWindow == null);
	}

	private void showWindow()
	{
		dropDestroyed();

		if (mWindowList.Count == 0 || mWindowList[0].mWindow != null)
			return;

		MonoBehaviour owner = MainHandlerMgr.getInstance();
		Transform parent = owner != null ? owner.transform : null;
		if (owner == null && GameProcess.GetInstance() != null)
		{
			owner = GameProcess.GetInstance();
			parent = GameProcess.GetInstance().GetCanvas().transform;
		}
		if (owner == null)
			return;

		PopupWindowData data = mWindowList[0];
		data.mWindow = Object.Instantiate(Resources.Load(WINDOW_PATH[data.iWindowID]) as GameObject, parent);
		data.mWindow.SetActive(true);

		setWindow(data);

		if (data.mCallback != null)
			data.mCallback(data.mWindow);

		owner.StartCoroutine(waitWindow(data));
	}

	private void setWindow(PopupWindowData data)
	{
		// Weapon unlocked (3) names its weapon, the login reward (2) its coins; the more-games page (13)
		// takes its background.
		if (data.iWindowID == 3)
			data.mWindow.GetComponent<ConfirmWindowMgr>().set(null, Weapon.GetWeaponName(data.iWeaponID), null);
		else if (data.iWindowID == 2)
			data.mWindow.GetComponent<ConfirmWindowMgr>().set(null, MenuString.getAssetString(ItemDefine.COIN, ChargeData.LOGIN_REWARD_COIN), null);
		else if (data.iWindowID == 13)
			data.mWindow.GetComponentInChildren<MoreGameBGManager>().SetMoreGame();

		// Level up (1), login reward (2), weapon unlocked (3), stage reward (4) and attendance (6) show
		// once: the flags taken down for them (attendance here) are saved, so the next start does not
		// show them again.
		if (data.iWindowID == 6)
			GlobalData.getCardData().setAttendance(false);
		if (data.iWindowID == 1 || data.iWindowID == 2 || data.iWindowID == 3 || data.iWindowID == 4 || data.iWindowID == 6)
			DataStoreHandler.save();
	}

	private IEnumerator waitWindow(PopupWindowData data)
	{
		while (data.mWindow != null)
			yield return null;

		if (mWindowList.Remove(data))
			showWindow();
	}
}
