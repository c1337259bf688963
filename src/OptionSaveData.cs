using UnityEngine;

/// <summary>
/// The saved options and the text language (GameProcess.LoadText's numbers: 1 KR, 2 EN, ...),
/// and the menu sounds, played through MenuSound as the options allow.
/// </summary>
public class OptionSaveData
{
	public const int LANGUAGE_KR = 1;
	public const int LANGUAGE_EN = 2;

	private OPTION_DATA mOptionData = new OPTION_DATA();
	private int iLanguage = LANGUAGE_EN;

	public OPTION_DATA getOptionData()
	{
		return mOptionData;
	}

	public int getLanguage()
	{
		return iLanguage;
	}

	public void setLanguage(int language)
	{
		iLanguage = language;
	}

	/// <summary>
	/// True on a device set to Korean, where Korean notices are required.
	/// </summary>
	public bool isKorean()
	{
		return Application.systemLanguage == SystemLanguage.Korean;
	}

	public void playEffect(MenuSound.SOUND sound)
	{
		if (mOptionData.isSoundFxOn() && sound != MenuSound.SOUND.NONE && MenuSound.GetInstance() != null)
			MenuSound.GetInstance().Play(sound);
	}

	public void playBGM()
	{
		if (mOptionData.isMusicOn() && MenuSound.GetInstance() != null)
			MenuSound.GetInstance().PlayBGM(true);
	}

	public void stopBGM()
	{
		if (MenuSound.GetInstance() != null)
			MenuSound.GetInstance().PlayBGM(false);
	}

	public void write(DataQueue queue)
	{
		mOptionData.write(queue);
		queue.Add(iLanguage);
	}

	public void read(DataQueue queue)
	{
		mOptionData.read(queue);
		iLanguage = queue.GetInt();
	}
}
