using System;
using UnityEngine;

/// <summary>
/// Highlights a target; a tap on the highlight runs the callback and removes it.
/// </summary>
public class Focus : MonoBehaviour
{
	private Action<Focus> mCallback;

	public void SetTarget(Transform target, float scale, Action<Focus> callback)
	{
		mCallback = callback;
		transform.position = target.position;
		transform.localScale = new Vector3(scale, scale, 1f);
	}

	public void onFocusButtonClick()
	{
		Destroy(gameObject);
		if (mCallback != null)
			mCallback(this);
	}
}
