using System.Collections.Generic;

/// <summary>
/// Gifts waiting in the mail box, each an asset type and a count. A new player has none.
/// </summary>
public class MailSaveData
{
	private List<int> mRewardType = new List<int>();
	private List<int> mRewardCount = new List<int>();

	public int getCount()
	{
		return mRewardType.Count;
	}

	public void add(int reward_type, int reward_count)
	{
		mRewardType.Add(reward_type);
		mRewardCount.Add(reward_count);
	}

	public int getRewardType(int index)		{	return mRewardType[index];	}
	public int getRewardCount(int index)	{	return mRewardCount[index];	}

	public void remove(int index)
	{
		mRewardType.RemoveAt(index);
		mRewardCount.RemoveAt(index);
	}

	public void write(DataQueue queue)
	{
		queue.Add(getCount());
		for (int i = 0; i < getCount(); i++)
		{
			queue.Add(mRewardType[i]);
			queue.Add(mRewardCount[i]);
		}
	}

	public void read(DataQueue queue)
	{
		mRewardType.Clear();
		mRewardCount.Clear();
		for (int i = queue.GetInt(); i > 0; i--)
			add(queue.GetInt(), queue.GetInt());
	}
}
