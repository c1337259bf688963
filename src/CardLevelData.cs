/// <summary>
/// Exp a card needs for each level within a class level: 120 at class 0, 240 at class 1, and so
/// on.
/// </summary>
public class CardLevelData
{
	public static int getExpByClassLevel(int class_level)
	{
		return 120 * (class_level + 1);
	}
}
