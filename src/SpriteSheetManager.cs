using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sheet is a Resources folder; its sprites are the files in it, loaded by name and kept until
/// the sheet is removed.
/// </summary>
public class SpriteSheetManager
{
	private static Dictionary<string, Dictionary<string, Sprite>> mSheets = new Dictionary<string, Dictionary<string, Sprite>>();

	public static Sprite GetSpriteByName(string path, string name)
	{
		Load(path);
		Dictionary<string, Sprite> sheet = mSheets[path];
		if (!sheet.ContainsKey(name))
			sheet[name] = Resources.Load<Sprite>(path + "/" + name);
		return sheet[name];
	}

	public static void Load(string path)
	{
		if (!mSheets.ContainsKey(path))
			mSheets[path] = new Dictionary<string, Sprite>();
	}

	public static void RemoveSpriteByPath(string path)
	{
		mSheets.Remove(path);
	}
}
