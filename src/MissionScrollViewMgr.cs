using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionScrollViewMgr : MonoBehaviour
{
	public void LoadData(int type) { throw new NotImplementedException(); }
}
