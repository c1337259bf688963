using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponMgr : MonoBehaviour
{
	public void levelupProc() { throw new NotImplementedException(); }
	public void onBackButtonClick() { throw new NotImplementedException(); }
	public void updateWeapon() { throw new NotImplementedException(); }
}
