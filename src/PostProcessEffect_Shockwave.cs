using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PostProcessEffect_Shockwave : PostProcessEffect
{
	public PostProcessEffect_Shockwave(Color color, Color add_color, float size, float x, float y) { throw new NotImplementedException(); }
}
