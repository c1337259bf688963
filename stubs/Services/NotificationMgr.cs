// Stand-in for local notifications: keeps what is scheduled and records it for the host's show, nothing is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NotificationMgr
{
	public static List<string> Scheduled = new List<string>();

	public static void Init() { Scheduled.Clear(); }

	public static void Cancel()
	{
		foreach (string s in Scheduled)
			Host.Record(Host.Notified, "cancelled: " + s);
		Scheduled.Clear();
	}

	// hour is the local hour of the day it goes off at; the record gives the delay until then.
	public static void Set(int id, string title, string text, int hour)
	{
		DateTime now = DateTime.Now, at = now.Date.AddHours(hour);
		if (at <= now)
			at = at.AddDays(1);
		Scheduled.Add(id + " in " + (at - now).ToString(@"h\hmm\m") + " " + title + ": " + text);
		Host.Record(Host.Notified, "scheduled: " + Scheduled[^1]);
	}
}
