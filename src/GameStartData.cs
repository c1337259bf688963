/// <summary>
/// What the next game starts with. GameStartDataMgr.set fills it from the menu and sets mInit;
/// without it GameProcess starts its test mode.
/// </summary>
public class GameStartData
{
	public static bool mInit;
	public static bool mDebugMode;
	public static bool mTutorial;
	public static string mMenuSceneName;
	public static GameDefine.GAMETYPE mGameType;
	public static int mAreaIndex;
	public static int mStageIndex;
	public static int mBossLevel;
	public static int mStageLosingStreak;
	public static int mStagePlayCount;
	public static GameStartDataPlayer mPlayer;
	public static GameStartDataWeapon[] mWeapon;
	public static GameStartDataCard mCard;

	public static void Init()
	{
		mInit = false;
		mDebugMode = false;
		mTutorial = false;
		mMenuSceneName = null;
		mGameType = GameDefine.GAMETYPE.NONE;
		mAreaIndex = 0;
		mStageIndex = 0;
		mBossLevel = 0;
		mStageLosingStreak = 0;
		mStagePlayCount = 0;
		mPlayer = null;
		mWeapon = null;
		mCard = null;
	}
}
