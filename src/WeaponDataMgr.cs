using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponDataMgr : MonoBehaviour
{
	public void updateWeaponData(PrefabManager.WEAPON weapon_id, int level, bool b) { throw new NotImplementedException(); }
}
