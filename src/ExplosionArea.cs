using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExplosionArea : MonoBehaviour
{
	public void SetLightRange(float range) { throw new NotImplementedException(); }
}
