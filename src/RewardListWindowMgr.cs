using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward list shown on opening (attendance); its message is the view's own, its sub message the
/// attendance reward. OK runs the callback and closes the window.
/// </summary>
public class RewardListWindowMgr : MonoBehaviour
{
	public delegate void OnWindowClose();

	public enum OPEN_TYPE
	{
		MISSION,
	}

	public enum REWARDLIST_TYPE
	{
		ATTENDANCE,
	}

	[SerializeField] private Text SubLabel;

	private OnWindowClose mCallback;

	public void set(RewardListWindowMgr.REWARDLIST_TYPE type, RewardListWindowMgr.OPEN_TYPE open_type, RewardListWindowMgr.OnWindowClose callback)
	{
		SubLabel.text = MenuString.getAssetString(17, ChargeData.ATTENDANCE_REWARD_TICKET);
		mCallback = callback;
	}

	public void set(int window_id, int reward_type, RewardListWindowMgr.OnWindowClose callback)
	{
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
