using UnityEngine;

/// <summary>
/// Finishes each weapon level-up once its time has passed.
/// </summary>
public class WeaponTimerHandler : MonoBehaviour
{
	void Update()
	{
		WeaponSaveData weapon_handler = GlobalData.getWeaponHandler();
		long now = Times.getNowTime();
		for (int i = 0; i < weapon_handler.getWeaponCount(); i++)
		{
			WeaponDataUnit unit_data = weapon_handler.getWeaponData(i);
			if (unit_data.isDoingLevelUp() && unit_data.getLevelUpEndTime() <= now)
				levelupProc(unit_data);
		}
	}

	/// <summary>
	/// Ends a running level-up now, whether or not its time has passed.
	/// </summary>
	public void levelupProc(WeaponDataUnit unit_data)
	{
		if (!unit_data.isDoingLevelUp())
			return;

		unit_data.setLevel(unit_data.getLevel() + 1);
		unit_data.setLevelUpEndTime(0);
		DataStoreHandler.save();

		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_LEVELUP);

		WeaponMgr weapon_mgr = GetComponentInChildren<WeaponMgr>();
		if (weapon_mgr != null)
			weapon_mgr.updateWeapon();

		MainMenuMgr main_menu = GetComponentInChildren<MainMenuMgr>();
		if (main_menu != null)
			main_menu.updateWeaponWaitImage();
	}
}
