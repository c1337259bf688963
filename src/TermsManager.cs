using System;
using UnityEngine;

/// <summary>
/// Terms of service; agreeing saves the answer and runs the close callback.
/// </summary>
public class TermsManager : MonoBehaviour
{
	private Action mCallback;

	public void SetClose(Action callback)
	{
		mCallback = callback;
	}

	public void onAgreeButtonClick()
	{
		VelrovoSave.saveFile(VelrovoSave.INDEX.AGREE_TERMS, true);

		if (mCallback != null)
			mCallback();
	}
}
