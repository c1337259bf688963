using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EffectCurve
{
	public Vector3 GetPoint() { throw new NotImplementedException(); }
}
