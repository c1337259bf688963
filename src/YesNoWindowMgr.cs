/*
 * Runs a two-button question window: set stores the window id and callback and fills the message
 * and optional icon text, setButtonText may relabel the buttons, and a click on either button
 * plays the select sound, passes this window and the button to the callback, then destroys the
 * window's game object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Question with YES and NO buttons; either button runs the callback and closes the window.
/// </summary>
public class YesNoWindowMgr : MonoBehaviour
{
	public enum BUTTON
	{
		YES,
		NO,
	}

	public delegate void OnButtonClick(YesNoWindowMgr script, YesNoWindowMgr.BUTTON button);

	[SerializeField] private Text MessageLabel;
	[SerializeField] private Text IconLabel;
	[SerializeField] private Text YesLabel;
	[SerializeField] private Text NoLabel;

	private int iWindowID;
	private OnButtonClick mCallback;

	public void set(int window_id, string str_main, string str_icon, YesNoWindowMgr.OnButtonClick callback)
	{
		iWindowID = window_id;
		mCallback = callback;

		MessageLabel.text = str_main;
		// A null icon string hides the icon label rather than showing empty text.
		IconLabel.gameObject.SetActive(str_icon != null);
		IconLabel.text = str_icon;
	}

	public void setButtonText(string str_yes, string str_no)
	{
		// A null argument keeps that button's current label.
		if (str_yes != null)
			YesLabel.text = str_yes;
		if (str_no != null)
			NoLabel.text = str_no;
	}

	public int getWindowID()
	{
		return iWindowID;
	}

	public void onYesButtonClick()
	{
		onClick(BUTTON.YES);
	}

	public void onNoButtonClick()
	{
		onClick(BUTTON.NO);
	}

	private void onClick(BUTTON button)
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

		// Without an earlier set call the callback is null, so a click only plays the sound and
		// closes the window.
		if (mCallback != null)
			mCallback(this, button);

		destoryWindow();
	}

	public void destoryWindow()
	{
		Destroy(gameObject);
	}
}
