/// <summary>
/// The stage records, area by area. Stages open in order: the first stage not cleared is the last
/// open one (the last stage of all once everything is cleared); the ones after it are locked.
/// Also the stage whose group reward was last given (getRewardAreaIndex/getRewardStageIndex).
/// </summary>
public class StageSaveData
{
	private StageDataUnit[] mStage = new StageDataUnit[StageDefine.AREA_COUNT * StageDefine.STAGE_COUNT];
	private int iRewardAreaIndex;
	private int iRewardStageIndex;

	public StageSaveData()
	{
		for (int i = 0; i < mStage.Length; i++)
			mStage[i] = new StageDataUnit();
	}

	/// <summary>
	/// Null outside the areas and stages.
	/// </summary>
	public StageDataUnit getStageData(int area_index, int stage_index)
	{
		if (area_index < 0 || area_index >= StageDefine.AREA_COUNT || stage_index < 0 || stage_index >= StageDefine.STAGE_COUNT)
			return null;
		return mStage[area_index * StageDefine.STAGE_COUNT + stage_index];
	}

	private int getLastOpen()
	{
		int i = System.Array.FindIndex(mStage, stage => stage.getState() == 0);
		return i < 0 ? mStage.Length - 1 : i;
	}

	private int getLastRanked()
	{
		return System.Array.FindLastIndex(mStage, stage => stage.getState() != 0);
	}

	public bool isOpen(int area_index, int stage_index)
	{
		return area_index * StageDefine.STAGE_COUNT + stage_index <= getLastOpen();
	}

	public int getLastOpenAreaIndex()
	{
		return getLastOpen() / StageDefine.STAGE_COUNT;
	}

	public int getLastOpenStageIndex()
	{
		return getLastOpen() % StageDefine.STAGE_COUNT;
	}

	/// <summary>
	/// The last open stage of an area: its last stage for an area before the open one, -1 for an
	/// area after it.
	/// </summary>
	public int getLastStageIndex(int area_index)
	{
		int open_area = getLastOpenAreaIndex();
		if (area_index < open_area)
			return StageDefine.STAGE_COUNT - 1;
		return area_index == open_area ? getLastOpenStageIndex() : -1;
	}

	/// <summary>
	/// The area of the last cleared stage (0 when none is cleared).
	/// </summary>
	public int getLastRankedAreaIndex()
	{
		return System.Math.Max(getLastRanked(), 0) / StageDefine.STAGE_COUNT;
	}

	/// <summary>
	/// The last cleared stage of an area, -1 when none is.
	/// </summary>
	public int getLastRankedStageIndex(int area_index)
	{
		for (int i = StageDefine.STAGE_COUNT - 1; i >= 0; i--)
		{
			if (getStageData(area_index, i).getState() != 0)
				return i;
		}
		return -1;
	}

	public int getRewardAreaIndex()		{	return iRewardAreaIndex;	}
	public int getRewardStageIndex()	{	return iRewardStageIndex;	}

	public void setRewardIndex(int area_index, int stage_index)
	{
		iRewardAreaIndex = area_index;
		iRewardStageIndex = stage_index;
	}

	public void write(DataQueue queue)
	{
		foreach (StageDataUnit stage in mStage)
			stage.write(queue);
		queue.Add(iRewardAreaIndex);
		queue.Add(iRewardStageIndex);
	}

	public void read(DataQueue queue)
	{
		foreach (StageDataUnit stage in mStage)
			stage.read(queue);
		iRewardAreaIndex = queue.GetInt();
		iRewardStageIndex = queue.GetInt();
	}
}
