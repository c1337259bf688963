using System.Collections.Generic;
using UnityEngine;

// The game camera; keeps the screen effects asked for this frame.
public class MainCamera : MonoBehaviour
{
	private static MainCamera sMC;
	private List<PostProcessEffect> mPPEList = new List<PostProcessEffect>();

	public static MainCamera GetInstance()
	{
		return sMC;
	}

	void Awake()
	{
		sMC = this;
	}

	public void AddPPE(PostProcessEffect effect)
	{
		mPPEList.Add(effect);
	}

	public void ClearPPE()
	{
		mPPEList.Clear();
	}

	// The effects are drawn once, then asked for again next frame.
	void LateUpdate()
	{
		ClearPPE();
	}
}
