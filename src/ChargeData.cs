/*
 * Builds and holds the game's static price tables. init fills one ChargeUnit each for the special,
 * diamond, coin and energy shops, the card sockets, card refunds, items and gacha, plus two
 * per-weapon arrays (level-up and class-up) and one weapon-unlock list; it then calls edit, which
 * triples every weapon level-up price. Callers read the tables through the get methods, which
 * return whatever init stored, or null before init and after release. release calls release on
 * each unit, nulls every field and resets iWeaponCount, so the two index-checked weapon getters
 * then reject every index. set copies the store product codes into a caller's array, and the
 * getSpecial methods return fixed one-time or daily amounts for index 0 and 0 for anything else.
 */
using UnityEngine;

public class ChargeData
{
	public const int CHARGE_MODULE = 2;

	public const int CHARGE_SUCCESS = 1;
	public const int CHARGE_SHORTAGE = 0;

	public const int CHARGE_FAIL1 = -1;
	public const int	CHARGE_FAIL2 = -2;
	/// <summary>
	/// Number of product codes that set writes into allItemId, at indexes 0 to 7; a caller's array
	/// needs at least this many slots.
	/// </summary>
	public const int MAX_CHARGECODE			= 8;

	/// <summary>
	/// Each CHARGECODE string is used twice: set writes it into allItemId, and init attaches it to
	/// the matching paid row. Changing a value here changes both places together.
	/// </summary>
	public const string CHARGECODE_SPECIAL_15		= "pzh_membership_15";
	public const string CHARGECODE_SPECIAL_30		= "";

	public const string CHARGECODE_DIAMOND_20		= "pzh_diamond_200";
	public const string CHARGECODE_DIAMOND_55		= "pzh_diamond_550";
	public const string CHARGECODE_DIAMOND_120		= "pzh_diamond_1200";
	public const string CHARGECODE_DIAMOND_360		= "pzh_diamond_3600";
	public const string CHARGECODE_DIAMOND_680		= "pzh_diamond_6800";
	public const string CHARGECODE_DIAMOND_1500	= "pzh_diamond_15000";

	public const string NAME_SPECIAL_15		= "SPECIAL 15 ";

	public const string NAME_DIAMOND_20		= "DIAMOND 200";
	public const string NAME_DIAMOND_55		= "DIAMOND 550";
	public const string NAME_DIAMOND_120	= "DIAMOND 1200";
	public const string NAME_DIAMOND_360	= "DIAMOND 3600";
	public const string NAME_DIAMOND_680	= "DIAMOND 6800";
	public const string NAME_DIAMOND_1500	= "DIAMOND 15000";

	/// <summary>
	/// Amounts for the 15-day special package. The diamond, daily diamond and daily coin getters
	/// below return these constants for index 0. The grenade, magazine, exp-up and autoplay getters
	/// return equal literals instead, so editing those four constants does not change what the
	/// getters return.
	/// </summary>
	public const int SPECIAL_15_DIAMOND		= 500;
	public const int SPECIAL_15_DIAMOND_DAILY	= 100;
	public const int SPECIAL_15_COIN_DAILY		= 5000;
	public const int SPECIAL_15_GRENADE_DAILY	= 7;
	public const int SPECIAL_15_MAGAZINE_DAILY	= 7;
	public const int SPECIAL_15_EXP_UP_DAILY	= 7;
	public const int SPECIAL_15_AUTOPLAY_DAILY		= 5;

	// The first start of each day pays these: the login reward in coins, the attendance reward in card tickets.
	public const int LOGIN_REWARD_COIN			= 500;
	public const int ATTENDANCE_REWARD_TICKET	= 1;

	// ==================================================================================
	// 기본데이터
	private static ChargeUnit mSpecialShop;
	/// <summary>
	/// Like mSpecialShop above, each of these fields holds one table built by init and returned
	/// unchanged by its getter. All of them are null until init runs and become null again after
	/// release.
	/// </summary>
	private static ChargeUnit mDiamondShop;

	private static ChargeUnit mCoinShop;

	private static ChargeUnit mEnergyShop;

	private static ChargeUnit mCardDeckSocket;

	private static ChargeUnit mCardBoxSocket;

	private static ChargeUnit mCardRefund;
	// ==================================================================================
	// 무기정보
	private static int		iWeaponCount;
	/// <summary>
	/// Indexed by the slot that WeaponDefine.getWeaponIndexByID returns; both this array and
	/// mWeaponClassUp are sized and bounded by iWeaponCount above.
	/// </summary>
	private static ChargeUnit[] mWeaponLevelUp;		// 레벨업
	
	/// <summary>
	/// A single unit for all weapons, not a per-weapon array. Its rows are added by the loop in
	/// init in default-index order.
	/// </summary>
	private static ChargeUnit	mWeaponUnlock;			// 무기추금

	/// <summary>
	/// Per-weapon like mWeaponLevelUp and indexed the same way. edit never touches it, so its
	/// prices stay as written in init.
	/// </summary>
	private static ChargeUnit[] mWeaponClassUp;		// 진급
	// ==================================================================================
	// 기타
	private static ChargeUnit	mItem;							// Item(ingame, gacha)

	private static ChargeUnit	mGacha;
    // ==================================================================================
	
	public static void set(string[] allItemId)
	{
		// Writes the eight product codes into fixed slots 0 to 7: the special package comes first,
		// then the diamond packs from smallest to largest. An array shorter than MAX_CHARGECODE
		// throws IndexOutOfRangeException at the first missing slot, and a null array throws
		// NullReferenceException.
		allItemId[ 0] = CHARGECODE_SPECIAL_15;
		allItemId[ 1] = CHARGECODE_SPECIAL_30;

		allItemId[ 2] = CHARGECODE_DIAMOND_20;
		allItemId[ 3] = CHARGECODE_DIAMOND_55;
		allItemId[ 4] = CHARGECODE_DIAMOND_120;
		allItemId[ 5] = CHARGECODE_DIAMOND_360;
		allItemId[ 6] = CHARGECODE_DIAMOND_680;
		allItemId[ 7] = CHARGECODE_DIAMOND_1500;
	}

	/// <summary>
	/// Creates every table from scratch and assigns new units to all fields. It ends by calling
	/// edit, so it must run before any getter is used. WeaponDefine must already give WEAPON_COUNT
	/// and index mappings that cover every weapon listed below.
	/// </summary>
	public static void init()
	{
		// i is reused: it holds the weapon slot in each per-weapon block and serves as the counter
		// of the unlock loop.
		int		i	= 0;
		// ===============================================================
		// SpecialShop
		mSpecialShop	= new ChargeUnit(1);
		if (mSpecialShop != null)
		{
			// 15일 한정 판매 특별 할인 상품( 500 다이아  증정) (5500)
			mSpecialShop.set(1, 1, 5500, CHARGECODE_SPECIAL_15);
		}
		// ===============================================================
		// DiamondShop
		mDiamondShop = new ChargeUnit(7);
		// Seven rows. Row 0 is the free refill, which carries no product code. Rows 1 to 6 are the
		// paid packs, each tagged with the CHARGECODE constant that set also writes into
		// allItemId. Their fourth argument climbs from 2200 to 110000 as the pack grows.
		if (mDiamondShop != null)
		{
			// 0. 무료  3시간마다 다이아 4개
			mDiamondShop.set(3, 0, 4, 0, null);

			//   1) 다이아 200
			mDiamondShop.set(200,  0, 1, 2200, CHARGECODE_DIAMOND_20);
			//   2) 다이아 550
			mDiamondShop.set(550, 50, 1, 5500, CHARGECODE_DIAMOND_55);
			//   3) 다이아 1200
			mDiamondShop.set(1200, 200, 1, 11000, CHARGECODE_DIAMOND_120);
			//   4) 다이아 3600
			mDiamondShop.set(3600, 600, 1, 33000, CHARGECODE_DIAMOND_360);
			//   5) 다이아 6800
			mDiamondShop.set(6800, 1800, 1, 55000, CHARGECODE_DIAMOND_680);
			//   6) 다이아 15000
			mDiamondShop.set(15000, 5000, 1, 110000, CHARGECODE_DIAMOND_1500);
		}

		// ===============================================================
		// CoinShop
		mCoinShop = new ChargeUnit(5);
		if (mCoinShop != null)
		{
			// Five rows for the five-slot unit. None of them passes a product code, unlike the
			// diamond packs, so no coin row appears among the codes that set writes.
			mCoinShop.set(10000, 0, 2,  100);

			mCoinShop.set(55000, 5000, 2,  500);
			
			mCoinShop.set(140000, 30000, 2, 1100);

			mCoinShop.set(330000, 90000, 2, 2400);

			mCoinShop.set(750000, 270000, 2, 4800);
		}

		// ===============================================================
		// EnergyShop
		mEnergyShop = new ChargeUnit(5);
		if (mEnergyShop != null)
		{
			// Same four-argument form as the coin rows: five rows for the five-slot unit, none
			// tied to a product code.
			mEnergyShop.set( 5, 0, 2,  50);

			mEnergyShop.set( 11, 1, 2,  100);

			mEnergyShop.set( 25, 5, 2,  200);

			mEnergyShop.set(70, 20, 2, 500);

			mEnergyShop.set(170, 70, 2, 1000);
		}

		// ===============================================================
		// CardDeckSocket
		mCardDeckSocket = new ChargeUnit(10);
		if (mCardDeckSocket != null)
		{
			// Ten rows, one for each slot of the unit. They differ only in the last argument,
			// which rises from 100 to 1500, so a row's position is the only thing that tells it
			// apart.
			mCardDeckSocket.set( 4, 2, 100);
			mCardDeckSocket.set( 4, 2, 200);
			mCardDeckSocket.set( 4, 2, 300);
			mCardDeckSocket.set( 4, 2, 400);
			mCardDeckSocket.set( 4, 2, 500);
			mCardDeckSocket.set( 4, 2, 600);
			mCardDeckSocket.set( 4, 2, 800);
			mCardDeckSocket.set( 4, 2, 1000);
			mCardDeckSocket.set( 4, 2, 1200);			
			mCardDeckSocket.set( 4, 2, 1500);
		}
		
		// ===============================================================
		// CardBoxSocket
		mCardBoxSocket = new ChargeUnit(5);
		if (mCardBoxSocket != null)
		{
			// The last argument doubles from row to row: 100, 200, 400, 800, 1600.
			mCardBoxSocket.set( 1, 2, 100);
			mCardBoxSocket.set( 1, 2, 200);
			mCardBoxSocket.set( 1, 2, 400);
			mCardBoxSocket.set( 1, 2, 800);
			mCardBoxSocket.set( 1, 2, 1600);
		}

		// ===============================================================
		// CardRefund
		mCardRefund = new ChargeUnit(5);
		if (mCardRefund != null)
		{
			// The last argument rises by 1000 per row, from 1000 to 5000.
			mCardRefund.set( 1, 3, 1000);
			mCardRefund.set( 1, 3, 2000);
			mCardRefund.set( 1, 3, 3000);
			mCardRefund.set( 1, 3, 4000);
			mCardRefund.set( 1, 3, 5000);
		}

		// ===============================================================
		// WeaponLevelUp
		iWeaponCount	= WeaponDefine.WEAPON_COUNT;
		mWeaponLevelUp	= new ChargeUnit[iWeaponCount];
		if (mWeaponLevelUp != null)
		{
			// Each weapon gets nine rows, and edit reads them back as indexes 0 to 8 and triples
			// what getPrice returns. For example, if getPrice returns 1600 for K_9's row 1, 4800
			// is stored in its place.
			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.K_9);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				// For K_9 and COLT1911, row 0 is 0 where later weapons put a Base value. Tripling
				// leaves 0 unchanged.
				mWeaponLevelUp[i].set(1, 3, 0);

				mWeaponLevelUp[i].set(1, 3, 1600);
				mWeaponLevelUp[i].set(1, 3, 2600);
				mWeaponLevelUp[i].set(1, 3, 3600);
				mWeaponLevelUp[i].set(1, 3, 4600);
				mWeaponLevelUp[i].set(1, 3, 5600);
				mWeaponLevelUp[i].set(1, 3, 6600);
				mWeaponLevelUp[i].set(1, 3, 7600);
				mWeaponLevelUp[i].set(1, 3, 8600);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.COLT1911);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 0);

				mWeaponLevelUp[i].set(1, 3, 1400);
				mWeaponLevelUp[i].set(1, 3, 2400);
				mWeaponLevelUp[i].set(1, 3, 3400);
				mWeaponLevelUp[i].set(1, 3, 4400);
				mWeaponLevelUp[i].set(1, 3, 5400);
				mWeaponLevelUp[i].set(1, 3, 6400);
				mWeaponLevelUp[i].set(1, 3, 7400);
				mWeaponLevelUp[i].set(1, 3, 8400);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.IZH_43);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				// From here on, row 0 is the Base value and rows 1 to 8 rise by a fixed step. For
				// IZH_43 the step is 1000, from 2000 to 9000, and after edit they run from 6000 to
				// 27000.
				mWeaponLevelUp[i].set(1, 3, 10000);	//Base

				mWeaponLevelUp[i].set(1, 3, 2000);
				mWeaponLevelUp[i].set(1, 3, 3000);
				mWeaponLevelUp[i].set(1, 3, 4000);
				mWeaponLevelUp[i].set(1, 3, 5000);
				mWeaponLevelUp[i].set(1, 3, 6000);
				mWeaponLevelUp[i].set(1, 3, 7000);
				mWeaponLevelUp[i].set(1, 3, 8000);
				mWeaponLevelUp[i].set(1, 3, 9000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.GLOCK18);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 13000);	//Base

				mWeaponLevelUp[i].set(1, 3, 2600);
				mWeaponLevelUp[i].set(1, 3, 3600);
				mWeaponLevelUp[i].set(1, 3, 4600);
				mWeaponLevelUp[i].set(1, 3, 5600);
				mWeaponLevelUp[i].set(1, 3, 6600);
				mWeaponLevelUp[i].set(1, 3, 7600);
				mWeaponLevelUp[i].set(1, 3, 8600);
				mWeaponLevelUp[i].set(1, 3, 9600);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.UZI);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 20000);	//Base

				mWeaponLevelUp[i].set(1, 3, 4000);
				mWeaponLevelUp[i].set(1, 3, 6000);
				mWeaponLevelUp[i].set(1, 3, 8000);
				mWeaponLevelUp[i].set(1, 3, 10000);
				mWeaponLevelUp[i].set(1, 3, 12000);
				mWeaponLevelUp[i].set(1, 3, 14000);
				mWeaponLevelUp[i].set(1, 3, 16000);
				mWeaponLevelUp[i].set(1, 3, 18000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.FAMAS_F1);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 30000);	//Base

				mWeaponLevelUp[i].set(1, 3, 6000);
				mWeaponLevelUp[i].set(1, 3, 8000);
				mWeaponLevelUp[i].set(1, 3, 10000);
				mWeaponLevelUp[i].set(1, 3, 12000);
				mWeaponLevelUp[i].set(1, 3, 14000);
				mWeaponLevelUp[i].set(1, 3, 16000);
				mWeaponLevelUp[i].set(1, 3, 18000);
				mWeaponLevelUp[i].set(1, 3, 20000);
			}
			
			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.MP_5);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 40000);	//Base

				mWeaponLevelUp[i].set(1, 3, 8000);
				mWeaponLevelUp[i].set(1, 3, 12000);
				mWeaponLevelUp[i].set(1, 3, 16000);
				mWeaponLevelUp[i].set(1, 3, 20000);
				mWeaponLevelUp[i].set(1, 3, 24000);
				mWeaponLevelUp[i].set(1, 3, 28000);
				mWeaponLevelUp[i].set(1, 3, 32000);
				mWeaponLevelUp[i].set(1, 3, 36000);
			}

			// KSG_15's Base of 7000 is lower than GLOCK18's 13000 although its block comes later,
			// so the blocks are not in price order; nothing here depends on that order.
			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.KSG_15);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 7000);	//Base

				mWeaponLevelUp[i].set(1, 3, 1500);
				mWeaponLevelUp[i].set(1, 3, 2500);
				mWeaponLevelUp[i].set(1, 3, 3500);
				mWeaponLevelUp[i].set(1, 3, 4500);
				mWeaponLevelUp[i].set(1, 3, 5500);
				mWeaponLevelUp[i].set(1, 3, 6500);
				mWeaponLevelUp[i].set(1, 3, 7500);
				mWeaponLevelUp[i].set(1, 3, 8500);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.SCAR_L);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 60000);	//Base

				mWeaponLevelUp[i].set(1, 3, 12000);
				mWeaponLevelUp[i].set(1, 3, 16000);
				mWeaponLevelUp[i].set(1, 3, 20000);
				mWeaponLevelUp[i].set(1, 3, 24000);
				mWeaponLevelUp[i].set(1, 3, 28000);
				mWeaponLevelUp[i].set(1, 3, 32000);
				mWeaponLevelUp[i].set(1, 3, 36000);
				mWeaponLevelUp[i].set(1, 3, 40000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.RPG_7);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 70000);	//Base

				mWeaponLevelUp[i].set(1, 3, 14000);
				mWeaponLevelUp[i].set(1, 3, 18000);
				mWeaponLevelUp[i].set(1, 3, 22000);
				mWeaponLevelUp[i].set(1, 3, 26000);
				mWeaponLevelUp[i].set(1, 3, 30000);
				mWeaponLevelUp[i].set(1, 3, 34000);
				mWeaponLevelUp[i].set(1, 3, 38000);
				mWeaponLevelUp[i].set(1, 3, 42000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.REVOLVER);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 80000);	//Base

				mWeaponLevelUp[i].set(1, 3, 16000);
				mWeaponLevelUp[i].set(1, 3, 24000);
				mWeaponLevelUp[i].set(1, 3, 32000);
				mWeaponLevelUp[i].set(1, 3, 40000);
				mWeaponLevelUp[i].set(1, 3, 48000);
				mWeaponLevelUp[i].set(1, 3, 56000);
				mWeaponLevelUp[i].set(1, 3, 64000);
				mWeaponLevelUp[i].set(1, 3, 72000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.UMP45);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 100000);	//Base

				mWeaponLevelUp[i].set(1, 3, 20000);
				mWeaponLevelUp[i].set(1, 3, 28000);
				mWeaponLevelUp[i].set(1, 3, 36000);
				mWeaponLevelUp[i].set(1, 3, 44000);
				mWeaponLevelUp[i].set(1, 3, 52000);
				mWeaponLevelUp[i].set(1, 3, 60000);
				mWeaponLevelUp[i].set(1, 3, 68000);
				mWeaponLevelUp[i].set(1, 3, 76000);
			}
            
			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.SPAS_12);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 120000);	//Base

				mWeaponLevelUp[i].set(1, 3, 24000);
				mWeaponLevelUp[i].set(1, 3, 32000);
				mWeaponLevelUp[i].set(1, 3, 40000);
				mWeaponLevelUp[i].set(1, 3, 48000);
				mWeaponLevelUp[i].set(1, 3, 56000);
				mWeaponLevelUp[i].set(1, 3, 64000);
				mWeaponLevelUp[i].set(1, 3, 72000);
				mWeaponLevelUp[i].set(1, 3, 80000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.M16);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 140000);	//Base

				mWeaponLevelUp[i].set(1, 3, 28000);
				mWeaponLevelUp[i].set(1, 3, 36000);
				mWeaponLevelUp[i].set(1, 3, 44000);
				mWeaponLevelUp[i].set(1, 3, 52000);
				mWeaponLevelUp[i].set(1, 3, 60000);
				mWeaponLevelUp[i].set(1, 3, 68000);
				mWeaponLevelUp[i].set(1, 3, 76000);
				mWeaponLevelUp[i].set(1, 3, 84000);
			}

			// SAWED_OFF_SHOTGUN steps by 16000 (40000, 56000 ... 152000), twice the step of M16
			// just above.
			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.SAWED_OFF_SHOTGUN);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 200000);	//Base

				mWeaponLevelUp[i].set(1, 3, 40000);
				mWeaponLevelUp[i].set(1, 3, 56000);
				mWeaponLevelUp[i].set(1, 3, 72000);
				mWeaponLevelUp[i].set(1, 3, 88000);
				mWeaponLevelUp[i].set(1, 3, 104000);
				mWeaponLevelUp[i].set(1, 3, 120000);
				mWeaponLevelUp[i].set(1, 3, 136000);
				mWeaponLevelUp[i].set(1, 3, 152000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.P90);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 240000);	//Base

				mWeaponLevelUp[i].set(1, 3, 48000);
				mWeaponLevelUp[i].set(1, 3, 64000);
				mWeaponLevelUp[i].set(1, 3, 80000);
				mWeaponLevelUp[i].set(1, 3, 96000);
				mWeaponLevelUp[i].set(1, 3, 112000);
				mWeaponLevelUp[i].set(1, 3, 128000);
				mWeaponLevelUp[i].set(1, 3, 144000);
				mWeaponLevelUp[i].set(1, 3, 160000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.M4_SUPER_90);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 280000);	//Base

				mWeaponLevelUp[i].set(1, 3, 56000);
				mWeaponLevelUp[i].set(1, 3, 72000);
				mWeaponLevelUp[i].set(1, 3, 88000);
				mWeaponLevelUp[i].set(1, 3, 104000);
				mWeaponLevelUp[i].set(1, 3, 120000);
				mWeaponLevelUp[i].set(1, 3, 136000);
				mWeaponLevelUp[i].set(1, 3, 152000);
				mWeaponLevelUp[i].set(1, 3, 168000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.AK47);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 320000);	//Base

				mWeaponLevelUp[i].set(1, 3, 64000);
				mWeaponLevelUp[i].set(1, 3, 80000);
				mWeaponLevelUp[i].set(1, 3, 96000);
				mWeaponLevelUp[i].set(1, 3, 112000);
				mWeaponLevelUp[i].set(1, 3, 128000);
				mWeaponLevelUp[i].set(1, 3, 144000);
				mWeaponLevelUp[i].set(1, 3, 160000);
				mWeaponLevelUp[i].set(1, 3, 176000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.G36K);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 360000);	//Base

				mWeaponLevelUp[i].set(1, 3, 72000);
				mWeaponLevelUp[i].set(1, 3, 88000);
				mWeaponLevelUp[i].set(1, 3, 104000);
				mWeaponLevelUp[i].set(1, 3, 120000);
				mWeaponLevelUp[i].set(1, 3, 136000);
				mWeaponLevelUp[i].set(1, 3, 152000);
				mWeaponLevelUp[i].set(1, 3, 168000);
				mWeaponLevelUp[i].set(1, 3, 184000);
			}

			// M134 is the last block. After edit, its highest row, 192000, becomes 576000 and its
			// Base, 400000, becomes 1200000.
			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.M134);
			mWeaponLevelUp[i] = new ChargeUnit(9);
			if (mWeaponLevelUp[i] != null)
			{
				mWeaponLevelUp[i].set(1, 3, 400000);	//Base

				mWeaponLevelUp[i].set(1, 3, 80000);
				mWeaponLevelUp[i].set(1, 3, 96000);
				mWeaponLevelUp[i].set(1, 3, 112000);
				mWeaponLevelUp[i].set(1, 3, 128000);
				mWeaponLevelUp[i].set(1, 3, 144000);
				mWeaponLevelUp[i].set(1, 3, 160000);
				mWeaponLevelUp[i].set(1, 3, 176000);
				mWeaponLevelUp[i].set(1, 3, 192000);
			}
		}

		// ===============================================================
		// WeaponUnlock
		mWeaponUnlock = new ChargeUnit(iWeaponCount);
		if (mWeaponUnlock != null)
		{
			for (i = 0; i < iWeaponCount; ++i)
			{
				switch (WeaponDefine.getWeaponIDByDefaultIndex(i))
				{
					case PrefabManager.WEAPON.K_9:
						mWeaponUnlock.set(1, 2,  200);
						break;
					case PrefabManager.WEAPON.COLT1911:
						mWeaponUnlock.set(1, 2,  100);
						break;
					case PrefabManager.WEAPON.IZH_43:
						mWeaponUnlock.set(1, 2,  400);
						break;
					case PrefabManager.WEAPON.GLOCK18:
						mWeaponUnlock.set(1, 2,  450);
						break;
					case PrefabManager.WEAPON.UZI:
						mWeaponUnlock.set(1, 2,  700);
						break;
					case PrefabManager.WEAPON.FAMAS_F1:
						mWeaponUnlock.set(1, 2,  900);
						break;
					case PrefabManager.WEAPON.MP_5:
						mWeaponUnlock.set(1, 2, 1600);
						break;
					case PrefabManager.WEAPON.KSG_15:
						mWeaponUnlock.set(1, 2, 1800);
						break;
					case PrefabManager.WEAPON.SCAR_L:
						mWeaponUnlock.set(1, 2, 2000);
						break;
					case PrefabManager.WEAPON.RPG_7:
						mWeaponUnlock.set(1, 2, 3000);
						break;
					// REVOLVER unlocks for 2500, less than RPG_7's 3000, so unlock cost does not
					// rise strictly with the order of the cases.
					case PrefabManager.WEAPON.REVOLVER:
						mWeaponUnlock.set(1, 2, 2500);
						break;
					case PrefabManager.WEAPON.UMP45:
						mWeaponUnlock.set(1, 2, 3100);
						break;
					case PrefabManager.WEAPON.SPAS_12:
						mWeaponUnlock.set(1, 2, 3400);
						break;
					case PrefabManager.WEAPON.M16:
						mWeaponUnlock.set(1, 2, 3600);
						break;
					case PrefabManager.WEAPON.SAWED_OFF_SHOTGUN:
						mWeaponUnlock.set(1, 2, 4500);
						break;
					case PrefabManager.WEAPON.P90:
						mWeaponUnlock.set(1, 2, 5000);
						break;
					case PrefabManager.WEAPON.M4_SUPER_90:
						mWeaponUnlock.set(1, 2, 5500);
						break;
					case PrefabManager.WEAPON.AK47:
						mWeaponUnlock.set(1, 2, 6000);
						break;
					case PrefabManager.WEAPON.G36K:
						mWeaponUnlock.set(1, 2, 6500);
						break;
					case PrefabManager.WEAPON.M134:
						mWeaponUnlock.set(1, 2, 7500);
						break;
				}
			}
		}

		// ==============================================================
		// 무기진급

		mWeaponClassUp = new ChargeUnit[iWeaponCount];
		if (mWeaponClassUp != null)
		{
			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.K_9);
			mWeaponClassUp[i] = new ChargeUnit(2);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 8600);		//Baseprice
				mWeaponClassUp[i].set(1, 2,  400);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.COLT1911);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 9500);		//Baseprice
				mWeaponClassUp[i].set(1, 2,  500);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.IZH_43);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 10000);	//Baseprice
				mWeaponClassUp[i].set(1, 2,  600);
			}
                
			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.GLOCK18);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 13000);	//Baseprice
				mWeaponClassUp[i].set(1, 2,  650);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.UZI);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 20000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 1000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.FAMAS_F1);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 30000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 1200);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.MP_5);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 40000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 2000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.KSG_15);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 50000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 2200);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.SCAR_L);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 60000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 2400);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.RPG_7);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 70000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 3300);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.REVOLVER);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 80000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 3000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.UMP45);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 100000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 3600);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.SPAS_12);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 120000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 3900);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.M16);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 140000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 4100);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.SAWED_OFF_SHOTGUN);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 200000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 5000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.P90);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 240000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 5500);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.M4_SUPER_90);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 280000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 6000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.AK47);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 320000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 6500);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.G36K);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 360000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 7000);
			}

			i	= WeaponDefine.getWeaponIndexByID(PrefabManager.WEAPON.M134);
			mWeaponClassUp[i] = new ChargeUnit(9);
			if (mWeaponClassUp[i] != null)
			{
				mWeaponClassUp[i].set(1, 3, 400000);	//Baseprice
				mWeaponClassUp[i].set(1, 2, 8000);
			}
		}

		// ===============================================================
		// Item(gacha, ingame)
		mItem = new ChargeUnit(9);
		// Nine rows for the nine-slot unit. The numbers in the Korean comments mark each row's
		// position, from 0 to 8.
		if (mItem != null)
		{
			i = 0;
			// 0. 빈 껍데기 탄창 (개당 700 코인)
			mItem.set(1, 3,  700);

			// 1. 소련제 AK 탄창	(개당 1000 코인)
			mItem.set(1, 3, 1000);

			// 2. 독일어 해독 책
			mItem.set(1, 3,  800);

			// 3. 한글 해독 책
			mItem.set(1, 3, 1500);

			// 4. 코인 업그레이드 (나무껍질)
			mItem.set(1, 3, 2000);

			// 5. 아틀란틱 지도
			mItem.set(1, 3, 1500);

			// 6. 항균 스프레이
			mItem.set(1, 3,  700);

			// 7. 나무껍질
			mItem.set(1, 3, 2500);

			// 8. 종이(길이 200m, 폭 50cm)
			mItem.set(1, 3, 3000);
		}

		// ===============================================================
		// Gacha(opencard, ticket)
		mGacha = new ChargeUnit(2);
		// Two rows, the box first and the ammo box second; their position is the only thing that
		// tells them apart.
		if (mGacha != null)
		{
			// 0. 무기상자(빈 상자) (10,000 코인)
			mGacha.set(1, 3, 10000);

			//    AMMO BOX(50 발)
			mGacha.set(1, 2, 50);
		}
		
		// Runs last because it reads the level-up tables built above. Called any earlier, it would
		// find null slots in mWeaponLevelUp.
		edit();
	}

	/// <summary>
	/// Triples every weapon level-up row in place: each getPrice result is multiplied by 3f and
	/// cast back to int, so 1600 becomes 4800 and 400000 becomes 1200000. A second call after init
	/// leaves prices at nine times the listed values. Before init, iWeaponCount is 0 and the loop
	/// does nothing. Each unit must answer for rows 0 to 8.
	/// </summary>
	public static void edit()
	{
		// Every product here stays far below 16777216, the range in which a float holds every
		// integer exactly, so the cast gives back the exact tripled value.
		float	fCost	= 0.0f;
		
		for (int i = 0; i < iWeaponCount; ++i)
		{
			for (int j = 0; j < 9; ++j)
			{
				fCost = mWeaponLevelUp[i].getPrice(j) * 3f;
				
				mWeaponLevelUp[i].setPrice(j, (int)fCost);
			}
		}
	}

	/// <summary>
	/// Releases each unit and then nulls its field. A second call finds every field null and does
	/// nothing, and all getters return null until init runs again.
	/// </summary>
	public static void release()
	{
		if (mSpecialShop != null)
		{
			mSpecialShop.release();
			mSpecialShop = null;
		}

		if (mDiamondShop != null)
		{
			mDiamondShop.release();
			mDiamondShop = null;
		}

		if (mCoinShop != null)
		{
			mCoinShop.release();
			mCoinShop = null;
		}

		if (mEnergyShop != null)
		{
			mEnergyShop.release();
			mEnergyShop = null;
		}
		
		if (mCardDeckSocket != null)
		{
			mCardDeckSocket.release();
			mCardDeckSocket = null;
		}
		
		if (mCardBoxSocket != null)
		{
			mCardBoxSocket.release();
			mCardBoxSocket = null;
		}

		if( mCardRefund != null)
		{
			mCardRefund.release();
			mCardRefund = null;
		}

		if (mWeaponLevelUp != null)
		{
			// This loop and the next rely on iWeaponCount still holding the size the weapon tables
			// were created with.
			for (int i = 0; i < iWeaponCount; ++i)
			{
				if (mWeaponLevelUp[i] != null)
				{
					mWeaponLevelUp[i].release();
					mWeaponLevelUp[i] = null;
				}
			}
			mWeaponLevelUp = null;
		}

		if (mWeaponClassUp != null)
		{
			for (int i = 0; i < iWeaponCount; ++i)
			{
				if (mWeaponClassUp[i] != null)
				{
					mWeaponClassUp[i].release();
					mWeaponClassUp[i] = null;
				}
			}
			mWeaponClassUp = null;
		}
		// The two weapon tables are gone, so their getters' bounds now take no index.
		iWeaponCount = 0;
		
		if (mWeaponUnlock != null)
		{
			mWeaponUnlock.release();
			mWeaponUnlock = null;
		}

		if (mItem != null)
		{
			mItem.release();
			mItem = null;
		}
		
		if (mGacha != null)
		{
			mGacha.release();
			mGacha = null;
		}
	}

	/// <summary>
	/// This getter and the plain getters below return their field unchanged: null before init or
	/// after release, otherwise the unit built by init.
	/// </summary>
	public static ChargeUnit getSpecialShop()
	{
		return mSpecialShop;
	}

	public static ChargeUnit getDiamondShop()
	{
		return mDiamondShop;
	}

	public static ChargeUnit getCoinShop()
	{
		return mCoinShop;
	}

	public static ChargeUnit getEnergyShop()
	{
		return mEnergyShop;
	}
	
	public static ChargeUnit getCardDeckSocket()
	{
		return mCardDeckSocket;
	}
	
	public static ChargeUnit getCardBoxSocket()
	{
		return mCardBoxSocket;
	}
	
	public static ChargeUnit getCardRefund()
	{
		return mCardRefund;
	}
	/// <summary>
	/// Returns null for any index outside 0 to iWeaponCount-1. Before init and after release the
	/// count is 0, so every index gets null. Inside the range it returns the slot as stored, which
	/// is null if init gave that weapon no block.
	/// </summary>
	public static ChargeUnit getWeaponLevelUp(int index)
	{
		if (index < 0 || index > iWeaponCount - 1)	{	return null;	}
		return mWeaponLevelUp[index];
	}

	public static ChargeUnit getWeaponUnlock()
	{
		return mWeaponUnlock;
	}
	
	/// <summary>
	/// Same bounds rule as getWeaponLevelUp, applied to the class-up array.
	/// </summary>
	public static ChargeUnit getWeaponClassUp(int index)
	{
		if (index < 0 || index > iWeaponCount - 1)	{	return null;	}
		return mWeaponClassUp[index];
	}
	
	public static ChargeUnit getItem()
	{
		return mItem;
	}

	public static ChargeUnit getGacha()
	{
		return mGacha;
	}

	/// <summary>
	/// Only index 0, the 15-day package, has values. This getter and every getSpecial method below
	/// return 0 for any other index, negatives included.
	/// </summary>
	public static int getSpecialDay(int index)
	{
		if (index == 0)		{	return 15;	}	// 가입일
		return 0;
	}
	
	public static int getSpecialDiamond(int index)
	{
		if (index == 0)		{	return SPECIAL_15_DIAMOND;	}	// 다이아
		return 0;
	}
	
	public static int getSpecialDiamondDaily(int index)
	{
		if (index == 0)		{	return SPECIAL_15_DIAMOND_DAILY;	}	// 다이아
		return 0;
	}
	
	/// <summary>
	/// Returns the literal 5. It equals SPECIAL_15_AUTOPLAY_DAILY but is not tied to it, so
	/// changing the constant leaves this result unchanged.
	/// </summary>
	public static int getSpecialAutoPlayDaily(int index)
	{
		if (index == 0)		{	return 5;	}
		return 0;
	}
	
	public static int getSpecialCoinDaily(int index)
	{
		if (index == 0)		{	return SPECIAL_15_COIN_DAILY;	}	// 코인
		return 0;
	}
	
	/// <summary>
	/// The literal 7 matches SPECIAL_15_GRENADE_DAILY. The magazine and exp-up getters below also
	/// return literals equal to their constants rather than the constants themselves.
	/// </summary>
	public static int getSpecialGrenadeDaily(int index)
	{
		if (index == 0)		{	return 7;	}	// 수류탄
		return 0;
	}
	
	public static int getSpecialMagazineDaily(int index)
	{
		if (index == 0)		{	return 7;	}	// 탄창
		return 0;
	}
	
	public static int getSpecialExpUpDaily(int index)
	{
		if (index == 0)		{	return 7;	}	// EXPUP
		return 0;
	}
}
