using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message with one OK button. A null text keeps the view's own message; the sub text shows only
/// when given.
/// </summary>
public class ConfirmWindowMgr : MonoBehaviour
{
	[SerializeField] private Text MessageLabel;
	[SerializeField] private Text SubLabel;

	private Action mCallback;

	public void set(string text, string sub_text, Action callback)
	{
		if (text != null)
			MessageLabel.text = MenuString.replaceText(text);

		SubLabel.gameObject.SetActive(sub_text != null);
		SubLabel.text = sub_text;

		mCallback = callback;
	}

	public void onOKButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

		if (mCallback != null)
			mCallback();

		Destroy(gameObject);
	}
}
