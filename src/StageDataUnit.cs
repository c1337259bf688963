/// <summary>
/// One stage's record: state (0 not cleared, 1 cleared), best rank (GameResultData.RANK), plays
/// and the current losing streak.
/// </summary>
public class StageDataUnit
{
	private int iState;
	private int iRank;
	private int iPlayCount;
	private int iLosingStreak;

	public void init(int state, int rank, int play_count, int losing_streak)
	{
		iState = state;
		iRank = rank;
		iPlayCount = play_count;
		iLosingStreak = losing_streak;
	}

	public int getState()		{	return iState;			}
	public int getRank()		{	return iRank;			}
	public int getPlayCount()	{	return iPlayCount;		}
	public int getLosingStreak()	{	return iLosingStreak;	}

	public void write(DataQueue queue)
	{
		queue.Add(iState);
		queue.Add(iRank);
		queue.Add(iPlayCount);
		queue.Add(iLosingStreak);
	}

	public void read(DataQueue queue)
	{
		init(queue.GetInt(), queue.GetInt(), queue.GetInt(), queue.GetInt());
	}
}
