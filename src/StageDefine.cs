/// <summary>
/// AREA_COUNT areas of STAGE_COUNT stages. A stage's first clear pays coins (ItemDefine.COIN):
/// 100 for the first stage, 100 more for each stage after it.
/// </summary>
public class StageDefine
{
	public const int AREA_COUNT = 3;
	public const int STAGE_COUNT = 12;

	public static int getRewardType(int area_index, int stage_index)
	{
		return ItemDefine.COIN;
	}

	public static int getRewardCount(int area_index, int stage_index)
	{
		return 100 * (area_index * STAGE_COUNT + stage_index + 1);
	}
}
