/// <summary>
/// The player's weapons in WeaponDefine's default order. The owned ones are the ones the menu's
/// player shows (the equipped weapons); the brought ones go into games. A new player owns and
/// brings the K_9.
/// </summary>
public class WeaponSaveData
{
	private WeaponDataUnit[] mWeapon = new WeaponDataUnit[WeaponDefine.WEAPON_COUNT];

	public WeaponSaveData()
	{
		for (int i = 0; i < mWeapon.Length; i++)
			mWeapon[i] = new WeaponDataUnit(WeaponDefine.getWeaponIDByDefaultIndex(i));
		WeaponDataUnit k9 = getWeaponDataByID(PrefabManager.WEAPON.K_9);
		k9.setOpen(true);
		k9.setBring(true);
		k9.setShowState(2);
	}

	public int getWeaponCount()
	{
		return mWeapon.Length;
	}

	public WeaponDataUnit getWeaponData(int index)
	{
		return mWeapon[index];
	}

	/// <summary>
	/// Null for a weapon the player cannot own.
	/// </summary>
	public WeaponDataUnit getWeaponDataByID(PrefabManager.WEAPON weapon_id)
	{
		int index = WeaponDefine.getWeaponIndexByID(weapon_id);
		return index < 0 ? null : mWeapon[index];
	}

	public int getEquipWeaponCount()
	{
		return System.Array.FindAll(mWeapon, weapon => weapon.isOpen()).Length;
	}

	public int getBringWeaponCount()
	{
		return System.Array.FindAll(mWeapon, weapon => weapon.isBring()).Length;
	}

	/// <summary>
	/// The index-th owned weapon; NONE past the last.
	/// </summary>
	public PrefabManager.WEAPON getWeaponIDByOrderIndex(int index)
	{
		WeaponDataUnit[] open = System.Array.FindAll(mWeapon, weapon => weapon.isOpen());
		return index >= 0 && index < open.Length ? open[index].getID() : PrefabManager.WEAPON.NONE;
	}

	/// <summary>
	/// True while the weapon at index is unlocked and its unlock popup has not been shown.
	/// </summary>
	public bool isUnlockWeapon(int index)
	{
		return mWeapon[index].getShowState() == 1;
	}

	public void write(DataQueue queue)
	{
		foreach (WeaponDataUnit weapon in mWeapon)
			weapon.write(queue);
	}

	public void read(DataQueue queue)
	{
		foreach (WeaponDataUnit weapon in mWeapon)
			weapon.read(queue);
	}
}
