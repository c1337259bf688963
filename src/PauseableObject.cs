using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PauseableObject : MonoBehaviour
{
	public void Pause() { throw new NotImplementedException(); }
	public void Resume() { throw new NotImplementedException(); }
}
