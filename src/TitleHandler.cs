using UnityEngine;

/// <summary>
/// Title page. Its start signs in when the player asked for it and notes whether that failed, closes the page and lets the main
/// handler go on to the menus.
/// </summary>
public class TitleHandler : MonoBehaviour
{
	public static bool SIGNIN_FAIL;

	public void onStartButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

		SIGNIN_FAIL = LoginSaveFileHandler.loadSignInFile() == 1 && !SocialMgr.IsSignIn();

		MainHandlerMgr.getInstance().destroyTitlePage();
		MainHandlerMgr.getInstance().Init();
	}
}
