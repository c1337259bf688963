using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spark : MonoBehaviour
{
	public enum TYPE
	{
		BARRIER,
		CRITICAL,
		INVALID,
		NORMAL,
	}

	public void SetScale(float scale) { throw new NotImplementedException(); }
}
