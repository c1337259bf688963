/*
 * Start adds one copy of the hidden template button for each language whose Game text asset loads
 * from Resources, and skips the rest. A tap stores that language's number in the options, saves
 * and closes the window. Closing plays the select sound, runs the callback set beforehand and
 * destroys the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the languages whose text tables ship; the position in LANGUAGE plus one is the option's
/// language number (GameProcess.LoadText).
/// </summary>
public class LanguageWindowMgr : MonoBehaviour
{
	private static readonly string[] LANGUAGE = { "KR", "EN", "JA", "CN_HANT", "ES", "PT_BR", "ID", "ZH_HANS", "IT", "FR", "DE", "TH", "TR", "VI", "HI", "RU" };

	[SerializeField] private GameObject LanguageButton = null;

	private Action mCallback;

	void Start ()
	{
		for (int i = 0; i < LANGUAGE.Length; i++) {
			string lang = LANGUAGE [i];
			if (Resources.Load ("Text/" + lang + "/Game_" + lang) == null)
				continue;

			GameObject button = Instantiate (LanguageButton, LanguageButton.transform.parent);
			button.name = lang;
			button.SetActive (true);
			button.GetComponentInChildren<Text> ().text = lang;
			// Copied into a new local on each pass so that each button's listener keeps its own
			// number rather than the loop's last.
			int language = i + 1;
			button.GetComponent<Button> ().onClick.AddListener (() => {
				GlobalData.getOptionData ().setLanguage (language);
				DataStoreHandler.save ();
				onCloseButtonClick ();
			});
		}
	}

	public void SetLanguageWindowClose (Action callback)
	{
		mCallback = callback;
	}

	public void onCloseButtonClick ()
	{
		GlobalData.getOptionData ().playEffect (MenuSound.SOUND.SOUND_SELECT);

		if (mCallback != null)
			mCallback ();

		Destroy (gameObject);
	}
}
