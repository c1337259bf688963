/*
 * A ripple effect request carrying the base colours plus two values, mValue and mTime.
 */
using UnityEngine;

public class PostProcessEffect_Ripple : PostProcessEffect
{
	public float mValue;
	public float mTime;

	public PostProcessEffect_Ripple(Color color, Color add_color, float value, float time) : base(color, add_color)
	{
		mValue = value;
		mTime = time;
	}
}
