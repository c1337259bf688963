/// <summary>
/// The hours (local time) at which a boss comes, and the push notifications say so.
/// </summary>
public class EventAlarmHandler
{
	public static int[] EVENT_HOUR = { 12, 19 };
}
