/*
 * A blur effect request carrying the base colours and one value, mValue.
 */
using UnityEngine;

public class PostProcessEffect_Blur : PostProcessEffect
{
	public float mValue;

	public PostProcessEffect_Blur(Color color, Color add_color, float value) : base(color, add_color)
	{
		mValue = value;
	}
}
