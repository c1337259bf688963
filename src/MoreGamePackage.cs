/*
 * Holds one promoted game's identifiers, image URL and icon texture.
 */
using UnityEngine;

public class MoreGamePackage
{
	public string aosPackage;
	public string iosAppID;
	public string imageURL;

	public Texture2D itemBGTexture;
}
