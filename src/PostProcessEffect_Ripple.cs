using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PostProcessEffect_Ripple : PostProcessEffect
{
	public PostProcessEffect_Ripple(Color color, Color add_color, float value, float time) { throw new NotImplementedException(); }
}
