using UnityEngine;

/// <summary>
/// Title page. Its start notes whether the player asked to sign in and is not signed in, closes the page and lets the main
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
