using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mission and achievement records. Missions 10 to 17 count headshots and kills by weapon type,
/// achievements 23 to 25 count kills, headshots and the best headshot combo, 26 and 27 keep the
/// best combo and wave of a finished game.
/// </summary>
public class MissionSaveData
{
	public const int TYPE_MISSION = 0;
	public const int TYPE_ACHIEVEMENT = 1;

	// id, type, goal, reward type (2 diamond, 3 coin), reward count
	private static readonly int[,] TABLE =
	{
		{ 10, TYPE_MISSION, 50, 3, 1000 },
		{ 11, TYPE_MISSION, 100, 3, 1000 },
		{ 12, TYPE_MISSION, 100, 3, 1000 },
		{ 13, TYPE_MISSION, 100, 3, 1000 },
		{ 14, TYPE_MISSION, 100, 3, 1000 },
		{ 15, TYPE_MISSION, 50, 3, 1000 },
		{ 16, TYPE_MISSION, 100, 3, 1000 },
		{ 17, TYPE_MISSION, 300, 3, 2000 },
		{ 23, TYPE_ACHIEVEMENT, 1000, 2, 10 },
		{ 24, TYPE_ACHIEVEMENT, 500, 2, 10 },
		{ 25, TYPE_ACHIEVEMENT, 10, 2, 10 },
		{ 26, TYPE_ACHIEVEMENT, 50, 2, 10 },
		{ 27, TYPE_ACHIEVEMENT, 20, 2, 10 },
	};

	private List<MissionDataUnit> mMissionList = new List<MissionDataUnit>();
	private Transform mCompleteParent;

	public MissionSaveData()
	{
		for (int i = 0; i < TABLE.GetLength(0); i++)
			mMissionList.Add(new MissionDataUnit(TABLE[i, 0], TABLE[i, 1], TABLE[i, 2], TABLE[i, 3], TABLE[i, 4]));
	}

	public List<MissionDataUnit> getMissionList(int type)
	{
		return mMissionList.FindAll(mission => mission.getType() == type);
	}

	public MissionDataUnit getMissionDataByID(int mission_id)
	{
		return mMissionList.Find(mission => mission.getID() == mission_id);
	}

	public void setRecordCount(int mission_id, int count, bool is_save)
	{
		MissionDataUnit mission = getMissionDataByID(mission_id);
		if (mission == null)
			return;

		bool complete = mission.isComplete();
		mission.setRecordCount(count);
		if (!complete && mission.isComplete() && mCompleteParent != null)
			Object.Destroy(Object.Instantiate(Resources.Load("Prefabs/Mission/MissionComplete") as GameObject, mCompleteParent), 2.0f);
		if (is_save)
			DataStoreHandler.save();
	}

	public void addRecordCount(int mission_id, int count, bool is_save)
	{
		MissionDataUnit mission = getMissionDataByID(mission_id);
		if (mission != null)
			setRecordCount(mission_id, mission.getRecordCount() + count, is_save);
	}

	/// <summary>
	/// Missions whose completion and received state match the arguments.
	/// </summary>
	public int getMissionCount(bool complete, bool received)
	{
		return count(TYPE_MISSION, complete, received);
	}

	public int getAchievementCount(bool complete, bool received)
	{
		return count(TYPE_ACHIEVEMENT, complete, received);
	}

	/// <summary>
	/// Missions and achievements completed whose reward waits.
	/// </summary>
	public int getCompleteCount()
	{
		return getMissionCount(true, false) + getAchievementCount(true, false);
	}

	private int count(int type, bool complete, bool received)
	{
		return mMissionList.FindAll(mission => mission.getType() == type && mission.isComplete() == complete && mission.isReceived() == received).Count;
	}

	/// <summary>
	/// Where the completion notice goes: the menu, or the game's canvas.
	/// </summary>
	public void SetMissionCompleteParent(Transform parent)
	{
		mCompleteParent = parent;
	}

	/// <summary>
	/// Keeps the best combo and wave of the game just finished, after the tutorial.
	/// </summary>
	public void setGameResultAcheivement()
	{
		if (!TutorialHandler.getInstance().isTutorialEnd())
			return;
		setRecordCount(26, System.Math.Max(getMissionDataByID(26).getRecordCount(), GameResultData.mCombo), false);
		setRecordCount(27, System.Math.Max(getMissionDataByID(27).getRecordCount(), GameResultData.mWave), false);
	}

	public void write(DataQueue queue)
	{
		foreach (MissionDataUnit mission in mMissionList)
		{
			queue.Add(mission.getRecordCount());
			queue.Add(mission.isReceived());
		}
	}

	public void read(DataQueue queue)
	{
		foreach (MissionDataUnit mission in mMissionList)
		{
			mission.setRecordCount(queue.GetInt());
			mission.setReceived(queue.GetBoolean());
		}
	}
}
