// Stand-in for local notifications: keeps what is scheduled, nothing is shown.
using System.Collections.Generic;

public class NotificationMgr
{
	public static List<string> Scheduled = new List<string>();

	public static void Init() { Scheduled.Clear(); }
	public static void Cancel() { Scheduled.Clear(); }
	public static void Set(int id, string title, string text, int hour) { Scheduled.Add(id + " " + hour + "h " + title + ": " + text); }
}
