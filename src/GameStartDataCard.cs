/// <summary>
/// The card effects a game starts with, in percent per effect; none when made empty.
/// </summary>
public class GameStartDataCard
{
	public enum CARD
	{
		POINT,
		TANK_POINT,
		HEADSHOT_POINT,
		BOOM_DAMAGE,
		BULLET_DROP,
		COIN,
	}

	private float[] mValue = new float[6];

	public GameStartDataCard() { }

	public float get(CARD card)
	{
		return mValue[(int)card];
	}

	public void add(CARD card, float value)
	{
		mValue[(int)card] += value;
	}
}
