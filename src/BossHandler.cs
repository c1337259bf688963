using System;

/// <summary>
/// The boss raid: a boss is on for the hour starting at each EventAlarmHandler.EVENT_HOUR, and for
/// the tutorial's boss steps (16 and 17), whose boss button and raid come at any hour. Keeps the
/// level of the next boss, 1 for a new player.
/// </summary>
public class BossHandler
{
	private int iBossLevel = 1;

	public bool isBoss(long now_time)
	{
		int state = TutorialHandler.getInstance().getState();
		if (state == 16 || state == 17)
			return true;

		int hour = DateTimeOffset.FromUnixTimeMilliseconds(now_time).ToLocalTime().Hour;
		return Array.IndexOf(EventAlarmHandler.EVENT_HOUR, hour) >= 0;
	}

	public int getBossLevel()			{	return iBossLevel;	}
	public void setBossLevel(int level)	{	iBossLevel = level;	}

	public void write(DataQueue queue)
	{
		queue.Add(iBossLevel);
	}

	public void read(DataQueue queue)
	{
		iBossLevel = queue.GetInt();
	}
}
