/// <summary>
/// A long value held in an object, set, added to and compared in place.
/// </summary>
public class CLong
{
	private long mValue;

	public CLong(long value)
	{
		mValue = value;
	}

	public void set(long value)
	{
		mValue = value;
	}

	public long get()
	{
		return mValue;
	}

	public void cal(long value)
	{
		mValue += value;
	}

	/// <summary>
	/// 1 when this is greater than other, -1 when less, 0 when equal.
	/// </summary>
	public int compare(CLong other)
	{
		return mValue.CompareTo(other.get());
	}

	public void release()
	{
		mValue = 0;
	}
}
