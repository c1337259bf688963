/// <summary>
/// One mission (type 0) or achievement (type 1): its record, the count that completes it, its
/// reward (an asset type and count) and whether the reward was received.
/// </summary>
public class MissionDataUnit
{
	private int iMissionID;
	private int iType;
	private int iGoalCount;
	private int iRewardType;
	private int iRewardCount;
	private int iRecordCount;
	private bool bReceived;

	public MissionDataUnit(int mission_id, int type, int goal_count, int reward_type, int reward_count)
	{
		iMissionID = mission_id;
		iType = type;
		iGoalCount = goal_count;
		iRewardType = reward_type;
		iRewardCount = reward_count;
	}

	public int getID()					{	return iMissionID;		}
	public int getType()				{	return iType;			}
	public int getGoalCount()			{	return iGoalCount;		}
	public int getRewardType()			{	return iRewardType;		}
	public int getRewardCount()			{	return iRewardCount;	}
	public int getRecordCount()			{	return iRecordCount;	}
	public void setRecordCount(int count)	{	iRecordCount = count;	}
	public bool isComplete()			{	return iRecordCount >= iGoalCount;	}
	public bool isReceived()			{	return bReceived;		}
	public void setReceived(bool state)	{	bReceived = state;		}
}
