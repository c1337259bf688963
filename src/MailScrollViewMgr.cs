using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MailScrollViewMgr : MonoBehaviour
{
	public int GetReceivedCount() { throw new NotImplementedException(); }
	public void LoadData() { throw new NotImplementedException(); }
}
