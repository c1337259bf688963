using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponUnlockHandler
{
	public WeaponUnlockHandler() { }
	public void check() { throw new NotImplementedException(); }
	public void release() { throw new NotImplementedException(); }
}
