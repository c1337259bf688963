using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the lines one at a time; each tap shows the next, and the tap after the last runs the
/// callback and removes the talk.
/// </summary>
public class Talk : MonoBehaviour
{
	[SerializeField] private Text TalkLabel;

	private string[] mTalkList;
	private int iIndex;
	private Action<Talk> mCallback;

	public void SetTalk(string[] talk_list, Action<Talk> callback)
	{
		mTalkList = talk_list;
		mCallback = callback;
		iIndex = 0;
		TalkLabel.text = mTalkList[0];
	}

	public void onTalkButtonClick()
	{
		iIndex++;
		if (iIndex < mTalkList.Length)
		{
			TalkLabel.text = mTalkList[iIndex];
			return;
		}

		Destroy(gameObject);
		if (mCallback != null)
			mCallback(this);
	}
}
