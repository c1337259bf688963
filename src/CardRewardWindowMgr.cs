/*
 * Reward popup: each addCardReward call adds one PresentCard under CardBoard showing a reward type
 * and count. The OK button runs the callback set by SetClose, then destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardRewardWindowMgr : MonoBehaviour
{
	public delegate void OnWindowClose();

	private int iCount;
	private int[] iRewardType;
	private int[] iRewardCount;
	private int iIndex;
	private OnWindowClose mCallback;

	void Start()
	{
	}
	public void setTotalCount(int count)
	{
		iCount					= count;
		iRewardType				= new int[iCount];
		iRewardCount			= new int[iCount];
		iIndex					= 0;
	}
	public void addCardReward(int reward_type,int reward_count)
	{
		Transform parent		= MainHandlerMgr.GetTransformInChildren(gameObject,"CardBoard");
		GameObject card			= Instantiate(Resources.Load("Prefabs/Card/PresentCard") as GameObject,parent);
		card.GetComponent<PresentCardMgr>().UpdateContent(reward_type,reward_count);
		card.SetActive(true);
	}
	public void SetClose(OnWindowClose callback)
	{
		mCallback				= callback;
	}
	public void onOKButtonClick()
	{
		// The callback is optional; the window is destroyed either way.
		if(mCallback != null)
		{
			mCallback();
		}
		Destroy(gameObject);
	}
}
