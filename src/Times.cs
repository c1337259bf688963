using System;

/// <summary>
/// Times are milliseconds since 1970-01-01 UTC.
/// </summary>
public class Times
{
	public const long DAY = 86400000L;

	private static long mPauseTime;

	public static long getNowTime()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	public static DateTime Now()
	{
		return DateTime.Now;
	}

	/// <summary>
	/// Remembers when the app lost focus.
	/// </summary>
	public static void SetPauseTime()
	{
		mPauseTime = getNowTime();
	}
}
