/*
 * Shows a reward message and its reward text. Pressing OK plays the select sound and closes the
 * window.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardWindowMgr : MonoBehaviour
{
	[SerializeField] private Text MessageLabel;
	[SerializeField] private Text RewardLabel;

	public void set(int window_id, string str_msg, string str_reward, RewardWindowListener listener)
	{
		MessageLabel.text = str_msg;
		RewardLabel.text = str_reward;
	}

	public void onOKButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

		Destroy(gameObject);
	}
}
