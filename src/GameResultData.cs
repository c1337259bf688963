/// <summary>
/// What the last game produced; Init() clears it for the next game. EXIT (0) means nothing to
/// report.
/// </summary>
public class GameResultData
{
	public enum RANK
	{
		RANK_D,
		RANK_C,
		RANK_B,
		RANK_A,
		RANK_S,
	}

	public enum RESULTCODE
	{
		EXIT,
		GAMECLEAR,
		GAMEOVER,
	}

	public static RESULTCODE mResultCode;
	public static int mKill;
	public static int mHeadShot;
	public static int mCombo;
	public static float mDamage;
	public static float mScore;
	public static int mCoin;
	public static RANK mRank;
	public static int mWave;
	public static int mBossLevel;
	public static float mBossHp;
	public static float mBossMaxHp;
	public static WeaponData[] mWeaponDataList;

	public static void Init()
	{
		mResultCode = RESULTCODE.EXIT;
		mKill = 0;
		mHeadShot = 0;
		mCombo = 0;
		mDamage = 0;
		mScore = 0;
		mCoin = 0;
		mRank = RANK.RANK_D;
		mWave = 0;
		mBossLevel = 0;
		mBossHp = 0;
		mBossMaxHp = 0;
		mWeaponDataList = null;
	}
}
