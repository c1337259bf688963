/*
 * An overlay effect request carrying the base colours and one value, mValue.
 */
using UnityEngine;

public class PostProcessEffect_Overlay : PostProcessEffect
{
	public float mValue;

	public PostProcessEffect_Overlay(Color color, Color add_color, float value) : base(color, add_color)
	{
		mValue = value;
	}
}
