using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuffDebuff
{
	public enum BUFF_DEBUFF
	{
		DEBUFF_BLEEDING,
		DEBUFF_BLIND,
		DEBUFF_DAMAGE,
		DEBUFF_POISON,
		DEBUFF_STUN,
	}

	public EffectCurve GetEffectCurve() { throw new NotImplementedException(); }
	public int GetFrame() { throw new NotImplementedException(); }
}
