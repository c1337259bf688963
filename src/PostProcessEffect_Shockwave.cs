using UnityEngine;

// A ring of the given size centred at (x, y), in fractions of the screen.
public class PostProcessEffect_Shockwave : PostProcessEffect
{
	public float mSize;
	public float mX;
	public float mY;

	public PostProcessEffect_Shockwave(Color color, Color add_color, float size, float x, float y) : base(color, add_color)
	{
		mSize = size;
		mX = x;
		mY = y;
	}
}
