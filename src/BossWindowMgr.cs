using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks to fight the boss while one is on; otherwise it says when the next boss comes.
/// </summary>
public class BossWindowMgr : MonoBehaviour
{
	[SerializeField] private Text MessageLabel;

	private MainHandlerMgr mMainHandler;

	void Start()
	{
		mMainHandler = MainHandlerMgr.getInstance();

		if (GlobalData.getBossHandler().isBoss(Times.getNowTime()))
		{
			MessageLabel.text = "A boss is here! Fight it now?";
		}
		else
		{
			// The next event hour after now, or the first one tomorrow.
			int hour = Times.Now().Hour;
			int next_hour = EventAlarmHandler.EVENT_HOUR[0];
			foreach (int event_hour in EventAlarmHandler.EVENT_HOUR)
			{
				if (event_hour > hour)
				{
					next_hour = event_hour;
					break;
				}
			}
			MessageLabel.text = string.Format("The next boss comes at {0:00}:00.", next_hour);
		}
	}

	public void onYesButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

		if (GlobalData.getBossHandler().isBoss(Times.getNowTime()))
		{
			mMainHandler.startStageGame(GameDefine.GAMETYPE.BOSS, 0, 0, false);
		}
		else
		{
			onNoButtonClick();
		}
	}

	public void onNoButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		mMainHandler.destroyBossWindow();
	}
}
