/*
 * Picks a sTypeStats row by the weapon's type and scales its columns by level and by the weapon's
 * enum value.
 */
using UnityEngine;

// A weapon model. Its stats per level come from its type, its place in the weapon list and the level.
public class Weapon : MonoBehaviour
{
	[SerializeField]
	private PrefabManager.WEAPON mWeaponIdx = PrefabManager.WEAPON.NONE;

	private bool mLightProbes = true;

	// attack, seconds between shots, magazine, reload seconds, bullets (-1 endless), critical %, pierce, accuracy %, pellets
	private static readonly float[,] sTypeStats =
	{
		{ 40f, 0.35f, 12, 1.2f, -1, 10, 0, 90, 1 },
		{ 25f, 0.10f, 30, 1.6f, 300, 5, 0, 75, 1 },
		{ 35f, 0.12f, 30, 2.0f, 240, 8, 1, 85, 1 },
		{ 30f, 0.80f, 6, 2.4f, 48, 5, 0, 70, 6 },
		{ 400f, 1.50f, 1, 2.8f, 10, 0, 3, 95, 1 },
		{ 30f, 0.05f, 150, 4.0f, 900, 5, 1, 65, 1 },
	};

	private static readonly string[] sTypeNames = { "Handgun", "Submachine Gun", "Assault Rifle", "Shotgun", "Bazooka", "Minigun" };

	/// <summary>
	/// The row index is WeaponData.GetWeaponType's value for this weapon; stat is a column of the
	/// table.
	/// </summary>
	private float GetTypeStat(int stat)
	{
		return sTypeStats[(int) WeaponData.GetWeaponType(mWeaponIdx), stat];
	}

	/// <summary>
	/// Adds 15% per level past 1 and 5% per enum value: base 40, level 3, enum 2 gives 40*1.3*1.1 =
	/// 57.2.
	/// </summary>
	public float GetStat_Attack(int level) { return GetTypeStat(0) * (1f + 0.15f * (level - 1)) * (1f + 0.05f * (int) mWeaponIdx); }
	public float GetStat_Cooldown(int level) { return GetTypeStat(1) * (1f - 0.02f * (level - 1)); }
	/// <summary>
	/// The bonus truncates toward zero: 30 at level 9 gives 42, and at level 0 gives 29.
	/// </summary>
	public float GetStat_Magazine(int level) { return GetTypeStat(2) + (int) (GetTypeStat(2) * 0.05f * (level - 1)); }
	public float GetStat_Reload(int level) { return GetTypeStat(3) * (1f - 0.03f * (level - 1)); }
	/// <summary>
	/// -1 stays endless; 300 at level 5 gives 420.
	/// </summary>
	public float GetStat_Bullet(int level) { return GetTypeStat(4) < 0 ? -1f : (int) (GetTypeStat(4) * (1f + 0.1f * (level - 1))); }
	public float GetStat_Critical(int level) { return GetTypeStat(5) + level; }
	public float GetStat_Pierce(int level) { return GetTypeStat(6); }
	/// <summary>
	/// 95 at level 9 would be 104, capped to 100.
	/// </summary>
	public float GetStat_Accuracy(int level) { return System.Math.Min(100f, GetTypeStat(7) + level); }
	public float GetStat_Multishot(int level) { return GetTypeStat(8); }

	public PrefabManager.WEAPON GetWeaponIdx()
	{
		return mWeaponIdx;
	}

	public static string GetWeaponName(PrefabManager.WEAPON weapon_id)
	{
		// SAWED_OFF_SHOTGUN gives "SAWED OFF SHOTGUN".
		return weapon_id.ToString().Replace('_', ' ');
	}

	public static string GetWeaponTypeName(PrefabManager.WEAPON weapon_id)
	{
		return sTypeNames[(int) WeaponData.GetWeaponType(weapon_id)];
	}

	/// <summary>
	/// Turns about the model's own up axis by angle degrees.
	/// </summary>
	public void Rotate(float angle)
	{
		transform.Rotate(Vector3.up * angle);
	}

	public void SetLightProbes(bool state)
	{
		mLightProbes = state;
	}
}
