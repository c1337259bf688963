using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PostProcessEffect_Overlay : PostProcessEffect
{
	public PostProcessEffect_Overlay(Color color, Color add_color, float value) { throw new NotImplementedException(); }
}
