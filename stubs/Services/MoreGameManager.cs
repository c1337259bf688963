// Stand-in for the more-games server: Initialize() reads the games of MoreGames.txt (copied beside the program), with blank textures.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MoreGameManager
{
	public static MoreGameManager Instance = new MoreGameManager();

	public Texture2D mainBGTexture = new Texture2D(1, 1);
	public Texture2D closeBGTexture = new Texture2D(1, 1);
	public Texture2D moreBGTexture = new Texture2D(1, 1);
	public Texture2D startBGTexture = new Texture2D(1, 1);
	public Texture2D itemBackBGTexture = new Texture2D(1, 1);
	public Texture2D gotItTexture = new Texture2D(1, 1);
	public List<MoreGamePackage> moreGamePackages = new List<MoreGamePackage>();

	public IEnumerator Initialize()
	{
		moreGamePackages.Clear();
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "MoreGames.txt")))
		{
			string[] words = line.Split(' ');
			moreGamePackages.Add(new MoreGamePackage { aosPackage = words[0], iosAppID = words[1], itemBGTexture = new Texture2D(1, 1) });
		}
		yield return null;
	}
}
