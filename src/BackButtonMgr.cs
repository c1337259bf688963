/// <summary>
/// True while a popup window is up: the back key is then left to it, and the scene's own back
/// handling (quit question, pause) waits.
/// </summary>
public class BackButtonMgr
{
	public static bool Check()
	{
		return PopupWindowHandler.getInstance().isShowing();
	}
}
