using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponTimerHandler : MonoBehaviour
{
	public void levelupProc(WeaponDataUnit unit_data) { throw new NotImplementedException(); }
}
