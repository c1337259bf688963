/// <summary>
/// The 20 weapons the player can own, in their default order (the order of ChargeData's tables).
/// </summary>
public class WeaponDefine
{
	public const int WEAPON_COUNT = 20;
	public const int MAX_LEVEL = 9;

	private static readonly PrefabManager.WEAPON[] ORDER =
	{
		PrefabManager.WEAPON.K_9, PrefabManager.WEAPON.COLT1911, PrefabManager.WEAPON.IZH_43, PrefabManager.WEAPON.GLOCK18,
		PrefabManager.WEAPON.UZI, PrefabManager.WEAPON.FAMAS_F1, PrefabManager.WEAPON.MP_5, PrefabManager.WEAPON.KSG_15,
		PrefabManager.WEAPON.SCAR_L, PrefabManager.WEAPON.RPG_7, PrefabManager.WEAPON.REVOLVER, PrefabManager.WEAPON.UMP45,
		PrefabManager.WEAPON.SPAS_12, PrefabManager.WEAPON.M16, PrefabManager.WEAPON.SAWED_OFF_SHOTGUN, PrefabManager.WEAPON.P90,
		PrefabManager.WEAPON.M4_SUPER_90, PrefabManager.WEAPON.AK47, PrefabManager.WEAPON.G36K, PrefabManager.WEAPON.M134,
	};

	public static PrefabManager.WEAPON getWeaponIDByDefaultIndex(int index)
	{
		return ORDER[index];
	}

	/// <summary>
	/// -1 for a weapon the player cannot own (grenade, barrel, ...).
	/// </summary>
	public static int getWeaponIndexByID(PrefabManager.WEAPON weapon_id)
	{
		return System.Array.IndexOf(ORDER, weapon_id);
	}

	/// <summary>
	/// Milliseconds a level-up to level takes: 30 s per level, longer for later weapons; the K_9
	/// reaches level 1 in 30 s.
	/// </summary>
	public static long getLevelUpTime(PrefabManager.WEAPON weapon_id, int level)
	{
		return 30000L * level * (1 + getWeaponIndexByID(weapon_id));
	}
}
