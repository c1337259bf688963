using UnityEngine;

/// <summary>
/// One busy indicator at a time, made under the parent the scene set.
/// </summary>
public class ProgressManager
{
	private static Transform mParent;
	private static GameObject mProgressBar;

	public static void SetProgressBar(Transform parent)
	{
		mParent = parent;
	}

	public static void makeProgressBar()
	{
		if (mProgressBar != null || mParent == null)
			return;

		mProgressBar = Object.Instantiate(Resources.Load("Prefabs/Window/ProgressBar") as GameObject, mParent);
		mProgressBar.SetActive(true);
	}

	public static void destoryProgressBar()
	{
		if (mProgressBar != null)
			Object.Destroy(mProgressBar);
		mProgressBar = null;
	}
}
