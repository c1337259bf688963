/// <summary>
/// Unlocks weapons: free once the player's level reaches the weapon's unlock level, or earlier for
/// ChargeData.getWeaponUnlock's diamonds. An unlocked weapon is owned and its unlock popup waits
/// (show state 1) for MainMenuPopupWindowScheduler.checkUnlockWeapon.
/// </summary>
public class WeaponUnlockHandler
{
	private WeaponSaveData mWeaponHandler;

	public WeaponUnlockHandler()
	{
		mWeaponHandler = GlobalData.getWeaponHandler();
	}

	/// <summary>
	/// Two levels a weapon in the default order: the COLT1911 at level 2, the M134 at level 38.
	/// </summary>
	public static int getUnlockLevel(int index)
	{
		return index * 2;
	}

	public void check()
	{
		bool is_unlocked = false;
		for (int i = 0; i < mWeaponHandler.getWeaponCount(); i++)
		{
			if (!mWeaponHandler.getWeaponData(i).isOpen() && GlobalData.getLevel() >= getUnlockLevel(i))
			{
				unlock(i);
				is_unlocked = true;
			}
		}

		if (is_unlocked)
			DataStoreHandler.save();
	}

	/// <summary>
	/// False, with nothing taken, when the diamonds are too few.
	/// </summary>
	public bool buy(int index)
	{
		if (BuyItemPacket.pay(ItemDefine.DIAMOND, ChargeData.getWeaponUnlock().getPrice(index)) != null)
			return false;

		unlock(index);
		DataStoreHandler.save();
		return true;
	}

	private void unlock(int index)
	{
		WeaponDataUnit unit_data = mWeaponHandler.getWeaponData(index);
		unit_data.setOpen(true);
		unit_data.setShowState(1);
	}

	public void release()
	{
		mWeaponHandler = null;
	}
}
