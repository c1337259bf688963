using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PostProcessEffect_Blur : PostProcessEffect
{
	public PostProcessEffect_Blur(Color color, Color add_color, float value) { throw new NotImplementedException(); }
}
