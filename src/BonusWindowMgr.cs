/*
 * The back button closes the bonus window through MainHandlerMgr and plays the select sound.
 */
using UnityEngine;

public class BonusWindowMgr : MonoBehaviour
{
	public void onBackButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		MainHandlerMgr.getInstance().destroyBonusWindow();
	}
}
