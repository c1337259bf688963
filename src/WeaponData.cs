// One weapon the player carries in a game: its stats, its magazine and the bullets left.
public class WeaponData
{
	public enum WEAPON_TYPE
	{
		HANDGUN,
		SUBMACHINE_GUN,
		ASSAULT_RIFLE,
		SHOTGUN,
		BAZOOKA,
		MINIGUN,
	}

	/// <summary>
	/// Indexed by the integer value of PrefabManager.WEAPON, so entries must follow that enum's
	/// order.
	/// </summary>
	private static readonly WEAPON_TYPE[] sTypes =
	{
		WEAPON_TYPE.SUBMACHINE_GUN, WEAPON_TYPE.HANDGUN, WEAPON_TYPE.HANDGUN, WEAPON_TYPE.SHOTGUN, WEAPON_TYPE.HANDGUN,
		WEAPON_TYPE.ASSAULT_RIFLE, WEAPON_TYPE.SUBMACHINE_GUN, WEAPON_TYPE.SHOTGUN, WEAPON_TYPE.ASSAULT_RIFLE, WEAPON_TYPE.BAZOOKA,
		WEAPON_TYPE.HANDGUN, WEAPON_TYPE.SUBMACHINE_GUN, WEAPON_TYPE.SHOTGUN, WEAPON_TYPE.ASSAULT_RIFLE, WEAPON_TYPE.SHOTGUN,
		WEAPON_TYPE.SUBMACHINE_GUN, WEAPON_TYPE.SHOTGUN, WEAPON_TYPE.ASSAULT_RIFLE, WEAPON_TYPE.ASSAULT_RIFLE, WEAPON_TYPE.MINIGUN,
	};

	public PrefabManager.WEAPON mWeaponIdx;
	public float mStat_Attack;
	public int mStat_Magazine;
	public float mStat_ShootSpeed;
	public float mStat_Reload;
	public float mStat_Bullet;
	public float mStat_Critical;
	public float mStat_Pierce;
	public float mStat_Accuracy;
	public float mStat_Multishot;
	public int mDurability;

	// Bullets in reserve; -1 is endless.
	public int mLeftBullet;
	public int mMagazine;
	public int mShotCount;

	public static WeaponData.WEAPON_TYPE GetWeaponType(PrefabManager.WEAPON weapon_id)
	{
		int i = (int) weapon_id;
		// Any id outside the table, negative or past its last entry, counts as a BAZOOKA.
		if (i < 0 || i >= sTypes.Length)
		{
			return WEAPON_TYPE.BAZOOKA;
		}
		return sTypes[i];
	}

	// Adds a percentage of the full reserve.
	public void Fill(int percent)
	{
		// An endless reserve is left at -1.
		if (mLeftBullet < 0)
		{
			return;
		}
		// The percentage is truncated and the total is capped at the full reserve: with a full
		// reserve of 120, a fill of 25 adds 30, and a reserve of 100 ends at 120.
		mLeftBullet += (int) (mStat_Bullet * percent / 100);
		if (mLeftBullet > mStat_Bullet)
		{
			mLeftBullet = (int) mStat_Bullet;
		}
	}

	// Moves bullets from the reserve into the magazine.
	public void Reload()
	{
		int need = mStat_Magazine - mMagazine;
		// The refill is cut to what the reserve holds: a 30-round magazine holding 12 with 10 in
		// reserve ends at 22, with 0 in reserve.
		if (mLeftBullet >= 0 && need > mLeftBullet)
		{
			need = mLeftBullet;
		}
		mMagazine += need;
		if (mLeftBullet >= 0)
		{
			mLeftBullet -= need;
		}
	}

	public bool CanReload()
	{
		// An endless reserve of -1 passes; only a reserve of exactly 0 blocks.
		return mMagazine < mStat_Magazine && mLeftBullet != 0;
	}
}
