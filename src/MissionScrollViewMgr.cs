/*
 * Builds the mission list by cloning a template cell once for each mission of the requested type,
 * then fills in its title, progress and reward texts and hooks its receive button to receive.
 * Receiving a reward credits it through GlobalData, saves, refreshes the top menu and the window
 * mark, then rebuilds the whole list from the stored type. LoadData must run before any button can
 * be pressed, because receive rebuilds with iType.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the missions (type 0) or achievements (type 1) with their progress; a completed one
/// whose reward waits shows its receive button.
/// </summary>
public class MissionScrollViewMgr : MonoBehaviour
{
	/// <summary>
	/// Titles keyed by mission ID, with {0} filled by the goal count. An ID missing here leaves
	/// title null, so the cell shows only the goal number through the "{0}" fallback.
	/// </summary>
	private static readonly Dictionary<int, string> TITLE = new Dictionary<int, string> {
		{ 10, "Headshot {0} zombies" },
		{ 11, "Kill {0} zombies with handguns" },
		{ 12, "Kill {0} zombies with assault rifles" },
		{ 13, "Kill {0} zombies with submachine guns" },
		{ 14, "Kill {0} zombies with shotguns" },
		{ 15, "Kill {0} zombies with bazookas" },
		{ 16, "Kill {0} zombies with miniguns" },
		{ 17, "Kill {0} zombies" },
		{ 23, "Kill {0} zombies" },
		{ 24, "Headshot {0} zombies" },
		{ 25, "Reach a headshot combo of {0}" },
		{ 26, "Reach a combo of {0} in a game" },
		{ 27, "Reach wave {0} in a game" },
	};

	/// <summary>
	/// The template cell: each clone goes under the same parent and is switched on, while the
	/// template itself is never changed.
	/// </summary>
	[SerializeField] private GameObject Cell = null;

	private List<GameObject> mCells = new List<GameObject> ();
	/// <summary>
	/// The type from the last LoadData, which receive reuses to rebuild the same list.
	/// </summary>
	private int iType;

	public void LoadData (int type)
	{
		iType = type;

		// Clones from an earlier call are destroyed first, so calling LoadData again replaces the
		// cells instead of adding more.
		foreach (GameObject cell in mCells)
			Destroy (cell);
		mCells.Clear ();

		foreach (MissionDataUnit unit in GlobalData.getMissionHandler ().getMissionList (type)) {
			GameObject cell = Instantiate (Cell, Cell.transform.parent);
			cell.name = "Mission_" + unit.getID ();
			cell.SetActive (true);

			string title;
			TITLE.TryGetValue (unit.getID (), out title);
			setText (cell, "Title", string.Format (title ?? "{0}", unit.getGoalCount ()));
			// Progress is capped at the goal: a record of 130 against a goal of 100 shows
			// "100/100". Once the reward is received the cell shows "DONE" instead.
			setText (cell, "Progress", unit.isReceived () ? "DONE" : System.Math.Min (unit.getRecordCount (), unit.getGoalCount ()) + "/" + unit.getGoalCount ());
			setText (cell, "Reward", MenuString.getAssetString (unit.getRewardType (), unit.getRewardCount ()));

			GameObject button = MainHandlerMgr.GetTransformInChildren (cell, "ReceiveButton").gameObject;
			button.SetActive (unit.isComplete () && !unit.isReceived ());
			// The listener captures this iteration's unit, so each button receives its own
			// mission.
			button.GetComponent<Button> ().onClick.AddListener (() => receive (unit));
			mCells.Add (cell);
		}
	}

	private void setText (GameObject cell, string name, string text)
	{
		MainHandlerMgr.GetTransformInChildren (cell, name).GetComponent<Text> ().text = text;
	}

	private void receive (MissionDataUnit mission)
	{
		GlobalData.getOptionData ().playEffect (MenuSound.SOUND.SOUND_ASSET);

		mission.setReceived (true);
		// Only a reward type equal to ItemDefine.DIAMOND adds diamonds; every other type adds
		// coins.
		if (mission.getRewardType () == ItemDefine.DIAMOND)
			GlobalData.calDiamondCount (mission.getRewardCount ());
		else
			GlobalData.calCoinCount (mission.getRewardCount ());
		DataStoreHandler.save ();

		if (MainHandlerMgr.getInstance () != null)
			MainHandlerMgr.getInstance ().updateTopMenu ();
		GetComponentInParent<MissionWindowMgr> ().setMark ();

		// The rebuild makes this cell show "DONE" and hides its button.
		LoadData (iType);
	}
}
