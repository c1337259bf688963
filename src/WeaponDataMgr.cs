using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a weapon's name, level and stats; each gauge is dark yellow at the top level, yellow at
/// the given level and blue at level 0.
/// </summary>
public class WeaponDataMgr : MonoBehaviour
{
	[SerializeField] private Text NameLabel;
	[SerializeField] private Text LevelLabel;
	[SerializeField] private GuageMgr[] Guages;

	void Awake()
	{
		foreach (GuageMgr guage in Guages)
			guage.init();
	}

	public void updateWeaponData(PrefabManager.WEAPON weapon_id, int level, bool show_level)
	{
		NameLabel.text = string.Format("{0} ({1})", Weapon.GetWeaponName(weapon_id), Weapon.GetWeaponTypeName(weapon_id));
		LevelLabel.gameObject.SetActive(show_level);
		LevelLabel.text = "Lv." + level;

		Weapon weapon = PrefabManager.GetInstance().GetWeaponPrefab(weapon_id).GetComponent<Weapon>();
		for (int i = 0; i < Guages.Length; i++)
		{
			Guages[i].setGuage(getStat(weapon, i, WeaponDefine.MAX_LEVEL), getStat(weapon, i, 0), getStat(weapon, i, level));
		}
	}

	/// <summary>
	/// Gauge steps of the attack (10 a step), the shots a second (half a shot a step) and the
	/// magazine (3 rounds a step).
	/// </summary>
	private int getStat(Weapon weapon, int guage_index, int level)
	{
		switch (guage_index)
		{
			case 0: return (int)(weapon.GetStat_Attack(level) / 10f);
			case 1: return (int)(2f / weapon.GetStat_Cooldown(level));
			default: return (int)(weapon.GetStat_Magazine(level) / 3f);
		}
	}
}
