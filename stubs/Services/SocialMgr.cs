// Stand-in for sign-in, leaderboards and achievements: never signed in; calls are recorded.
using System.Collections.Generic;

public class SocialMgr
{
	public static List<string> Calls = new List<string>();

	public static void init() { Calls.Add("init"); }
	public static bool IsSignIn() { return false; }
	public static void ShowAchievementUI() { Calls.Add("achievements"); }
	public static void ShowLeaderboardUI() { Calls.Add("leaderboard"); }
}
