using System.Collections.Generic;
using UnityEngine;

// Loads the views of players, weapons, enemies, effects and in-game UI from Resources/Prefabs.
public class PrefabManager
{
	public enum EFFECT
	{
		EXPLOSION_AREA,
		EXPLOSION_GRENADE,
		EXPLOSION_ROCKET,
		SPARK,
		TAIL,
	}

	public enum ENEMY
	{
		NONE,
		ZOMBIE,
		ZOMBIE_ACIDER,
		ZOMBIE_TANK,
	}

	// Values match the item ids of ItemDataUnit (5 bullet time: the tutorial boss's bullet-time lesson waits for 3, 7 shield).
	public enum ITEM
	{
		MED_KIT = 5,
		ARMOUR = 7,
	}

	public enum PLAYER
	{
		PLAYER_1,
	}

	public enum PROP
	{
		BARREL,
		ROCK,
	}

	public enum UI
	{
		ENEMY_DAMAGE,
		FOCUS,
		TALK,
	}

	// The 20 guns are 0..19 from UZI (the menu and the loading page count on it); the rest are
	// explosion sources.
	public enum WEAPON
	{
		NONE = -1,
		UZI = 0,
		K_9,
		COLT1911,
		IZH_43,
		GLOCK18,
		FAMAS_F1,
		MP_5,
		KSG_15,
		SCAR_L,
		RPG_7,
		REVOLVER,
		UMP45,
		SPAS_12,
		M16,
		SAWED_OFF_SHOTGUN,
		P90,
		M4_SUPER_90,
		AK47,
		G36K,
		M134,
		GRENADE,
		BARREL,
		BOOMER,
	}

	private static readonly string[] sUINames = { "EnemyDamage", "Focus", "Talk" };

	private static PrefabManager sPM;
	private Dictionary<string, GameObject> mPrefabs = new Dictionary<string, GameObject>();

	public static PrefabManager GetInstance()
	{
		if (sPM == null)
		{
			sPM = new PrefabManager();
		}
		return sPM;
	}

	private GameObject Load(string path)
	{
		GameObject prefab;
		if (!mPrefabs.TryGetValue(path, out prefab) || prefab == null)
		{
			prefab = Resources.Load<GameObject>("Prefabs/" + path);
			mPrefabs[path] = prefab;
		}
		return prefab;
	}

	public GameObject GetEffectPrefab(PrefabManager.EFFECT effect_id) { return Load("Effect/" + effect_id); }
	public GameObject GetEnemyPrefab(PrefabManager.ENEMY enemy_id) { return Load("Enemy/" + enemy_id); }
	public GameObject GetPlayerPrefab(PrefabManager.PLAYER player_id) { return Load("Player/" + player_id); }
	public GameObject GetUIPrefab(PrefabManager.UI ui_id) { return Load("UI/" + sUINames[(int) ui_id]); }
	public GameObject GetWeaponPrefab(PrefabManager.WEAPON weapon_id) { return Load("Weapon/" + weapon_id); }
}
