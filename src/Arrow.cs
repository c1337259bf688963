using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Arrow : MonoBehaviour
{
	public void SetEnemy(Enemy enemy) { throw new NotImplementedException(); }
}
