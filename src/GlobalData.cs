/// <summary>
/// The player's data. Init() makes a new player's; DataStoreHandler reads the saved data into it
/// and writes it back. The game-load flag only lives until the Load scene reads it.
/// </summary>
public class GlobalData
{
	/// <summary>
	/// Level points a level takes: level 1 from 0 points, level 2 from 1000, and so on.
	/// </summary>
	public const long LEVEL_POINT = 1000;

	/// <summary>
	/// Coins, diamonds and level points are kept in CLong values and are only read or changed
	/// through its get, set and cal calls here.
	/// </summary>
	private static CLong mCoin;
	private static CLong mDiamond;
	private static CLong mLevelPoint;
	/// <summary>
	/// Raised by calLevelPoint when a level is crossed, and stays raised until setLevelUp(false) or
	/// read replaces it.
	/// </summary>
	private static bool bLevelUp;
	private static int iCardTicketCount;
	private static int iCardPremiumTicketCount;
	private static int iDoubleBonus;
	private static long lMembershipExpiredDate;
	/// <summary>
	/// How many days of the running membership already had their gifts put in the mail box;
	/// receiveMembershipGift adds days from this count up to the days due and raises it.
	/// </summary>
	private static int iMembershipReceiveCount;
	private static int iPreviewWindow;
	private static bool bRecvLoginReward;
	/// <summary>
	/// The day number last seen by checkLoginDay; any different number, higher or lower, counts as
	/// a new day.
	/// </summary>
	private static int iLoginDay;
	/// <summary>
	/// Left out of write and read, so it is never saved and a load does not change it.
	/// </summary>
	private static bool bGameLoad;

	private static OptionSaveData mOptionData;
	private static TutorialHandler mTutorialHandler;
	private static ItemDataUnit mItemData;
	private static CardSaveData mCardData;
	private static WeaponSaveData mWeaponData;
	private static MissionSaveData mMissionData;
	private static StageSaveData mStageData;
	private static MailSaveData mMailData;
	private static BossHandler mBossHandler;

	/// <summary>
	/// Must run before read or any accessor: the CLong fields and the sub-objects are null until
	/// here, and read sets values into the existing objects rather than making new ones.
	/// </summary>
	public static void Init()
	{
		mCoin = new CLong(0);
		mDiamond = new CLong(0);
		mLevelPoint = new CLong(0);
		bLevelUp = false;
		iCardTicketCount = 0;
		iCardPremiumTicketCount = 0;
		iDoubleBonus = 0;
		lMembershipExpiredDate = 0;
		iMembershipReceiveCount = 0;
		iPreviewWindow = 0;
		bRecvLoginReward = false;
		iLoginDay = 0;
		bGameLoad = false;

		mOptionData = new OptionSaveData();
		mTutorialHandler = new TutorialHandler();
		mItemData = new ItemDataUnit();
		mCardData = new CardSaveData();
		mWeaponData = new WeaponSaveData();
		mMissionData = new MissionSaveData();
		mStageData = new StageSaveData();
		mMailData = new MailSaveData();
		mBossHandler = new BossHandler();
	}

	public static long getCoinCount()				{	return mCoin.get();		}
	public static void calCoinCount(int value)		{	mCoin.cal(value);		}
	public static long getDiamondCount()			{	return mDiamond.get();	}
	public static void calDiamondCount(int value)	{	mDiamond.cal(value);	}
	/// <summary>
	/// Does the same as calDiamondCount.
	/// </summary>
	public static void plusDiamondCount(int value)	{	mDiamond.cal(value);	}

	public static long getLevelPoint()
	{
		return mLevelPoint.get();
	}

	public static int getLevel()
	{
		// Integer division on the point total: 0 to 999 points is level 1, 1000 is level 2, 2500
		// is level 3.
		return 1 + (int)(mLevelPoint.get() / LEVEL_POINT);
	}

	/// <summary>
	/// Adds level points; reaching a new level raises the level-up flag.
	/// </summary>
	public static void calLevelPoint(long value)
	{
		// The level is read before adding, so a gain that crosses a level raises the flag (900
		// plus 250 goes from level 1 to 2); a loss never does.
		int level = getLevel();
		mLevelPoint.cal(value);
		if (getLevel() > level)
			bLevelUp = true;
	}

	public static bool isLevelUp()								{	return bLevelUp;				}
	public static void setLevelUp(bool state)					{	bLevelUp = state;				}
	public static int getCardTicketCount()						{	return iCardTicketCount;		}
	public static void addCardTicketCount(int value)			{	iCardTicketCount += value;		}
	public static int getCardPremiumTicketCount()				{	return iCardPremiumTicketCount;	}
	public static void addCardPremiumTicketCount(int value)		{	iCardPremiumTicketCount += value;	}
	public static int getDoubleBonus()							{	return iDoubleBonus;			}
	public static void setDoubleBonus(int value)				{	iDoubleBonus = value;			}
	public static long getMembershipExpiredDate()				{	return lMembershipExpiredDate;	}
	public static void setMembershipExpiredDate(long time)		{	lMembershipExpiredDate = time;	}
	public static int getMembershipReceiveCount()				{	return iMembershipReceiveCount;	}
	public static void setMembershipReceiveCount(int count)		{	iMembershipReceiveCount = count;	}
	public static int getPreviewWindow()						{	return iPreviewWindow;			}
	public static void setPreviewWindow(int value)				{	iPreviewWindow = value;			}
	public static bool isRecvLoginReward()						{	return bRecvLoginReward;		}
	public static void setRecvLoginReward(bool state)			{	bRecvLoginReward = state;		}
	public static bool isGameLoad()								{	return bGameLoad;				}
	public static void setGameLoad(bool state)					{	bGameLoad = state;				}

	public static OptionSaveData getOptionData()		{	return mOptionData;			}
	public static TutorialHandler getTutorialHandler()	{	return mTutorialHandler;	}
	public static ItemDataUnit getItemData()			{	return mItemData;			}
	public static CardSaveData getCardData()			{	return mCardData;			}
	public static WeaponSaveData getWeaponHandler()		{	return mWeaponData;			}
	public static MissionSaveData getMissionHandler()	{	return mMissionData;		}
	public static StageSaveData getStageHandler()		{	return mStageData;			}
	public static MailSaveData getMailData()			{	return mMailData;			}
	public static BossHandler getBossHandler()			{	return mBossHandler;		}

	/// <summary>
	/// The first start of a day (day_number counts days) raises the login reward and the card
	/// attendance flags.
	/// </summary>
	public static void checkLoginDay(int day_number)
	{
		// Only a change of number counts, so several starts on the same day grant one reward, and
		// the card data's attendance flag is set at the same time.
		if (day_number != iLoginDay)
		{
			iLoginDay = day_number;
			bRecvLoginReward = true;
			mCardData.setAttendance(true);
		}
	}

	/// <summary>
	/// The order of these Adds is the save layout: read takes the same values, with matching types,
	/// in the same order, so a field added to one must go at the same place in the other.
	/// </summary>
	public static void write(DataQueue queue)
	{
		queue.Add(mCoin.get());
		queue.Add(mDiamond.get());
		queue.Add(mLevelPoint.get());
		queue.Add(bLevelUp);
		queue.Add(iCardTicketCount);
		queue.Add(iCardPremiumTicketCount);
		queue.Add(iDoubleBonus);
		queue.Add(lMembershipExpiredDate);
		queue.Add(iMembershipReceiveCount);
		queue.Add(iPreviewWindow);
		queue.Add(bRecvLoginReward);
		queue.Add(iLoginDay);
		// The sub-objects follow the scalars, each writing its own block, in the same order read
		// uses.
		mOptionData.write(queue);
		mTutorialHandler.write(queue);
		mItemData.write(queue);
		mCardData.write(queue);
		mWeaponData.write(queue);
		mMissionData.write(queue);
		mStageData.write(queue);
		mMailData.write(queue);
		mBossHandler.write(queue);
	}

	public static void read(DataQueue queue)
	{
		// Getter types mirror write: longs for the CLong values and the membership date, booleans
		// for the flags, ints for the rest.
		mCoin.set(queue.GetLong());
		mDiamond.set(queue.GetLong());
		mLevelPoint.set(queue.GetLong());
		bLevelUp = queue.GetBoolean();
		iCardTicketCount = queue.GetInt();
		iCardPremiumTicketCount = queue.GetInt();
		iDoubleBonus = queue.GetInt();
		lMembershipExpiredDate = queue.GetLong();
		iMembershipReceiveCount = queue.GetInt();
		iPreviewWindow = queue.GetInt();
		bRecvLoginReward = queue.GetBoolean();
		iLoginDay = queue.GetInt();
		mOptionData.read(queue);
		mTutorialHandler.read(queue);
		mItemData.read(queue);
		mCardData.read(queue);
		mWeaponData.read(queue);
		mMissionData.read(queue);
		mStageData.read(queue);
		mMailData.read(queue);
		mBossHandler.read(queue);
	}
}
