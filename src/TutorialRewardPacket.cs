using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialRewardPacket
{
	public TutorialRewardPacket() { }
	public void send(PrefabManager.WEAPON weapon_id) { throw new NotImplementedException(); }
}
