/*
 * The back button closes the character page, restores the full top menu and plays the select
 * sound.
 */
using UnityEngine;

public class CharacterPageMgr : MonoBehaviour
{
	public void onBackButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		MainHandlerMgr.getInstance().destroyCharacter();
		MainHandlerMgr.getInstance().setTopMenuType(TopMenuMgr.TYPE_ALL);
	}
}
