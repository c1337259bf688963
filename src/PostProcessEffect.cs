using UnityEngine;

// A screen effect asked of the main camera for one frame (MainCamera.AddPPE): the colour the screen is multiplied by and the colour added.
public class PostProcessEffect
{
	public Color mColor;
	public Color mAddColor;

	protected PostProcessEffect(Color color, Color add_color)
	{
		mColor = color;
		mAddColor = add_color;
	}
}
