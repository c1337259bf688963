using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shockwave : MonoBehaviour
{
	public float GetSize() { throw new NotImplementedException(); }
	public float GetX() { throw new NotImplementedException(); }
	public float GetY() { throw new NotImplementedException(); }
}
