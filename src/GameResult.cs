using UnityEngine;
using UnityEngine.UI;

// The result panel. The stage panel shows every figure; the simple one only some (its other fields stay empty).
public class GameResult : MonoBehaviour
{
	[SerializeField]
	private Text mKill = null;
	[SerializeField]
	private Text mHeadshot = null;
	[SerializeField]
	private Text mCombo = null;
	[SerializeField]
	private Text mDamage = null;
	[SerializeField]
	private Text mScore = null;
	[SerializeField]
	private Text mCoin = null;
	[SerializeField]
	private Text mRank = null;
	[SerializeField]
	private GameObject mAdButton = null;

	private int mCoinCount;

	public void Set(int kill, int headshot, int combo, int damage, int score, int coin, GameResultData.RANK rank)
	{
		mCoinCount = coin;
		SetText(mKill, kill.ToString());
		SetText(mHeadshot, headshot.ToString());
		SetText(mCombo, combo.ToString());
		SetText(mDamage, damage.ToString());
		SetText(mScore, score.ToString());
		SetText(mCoin, coin.ToString());
		SetText(mRank, rank.ToString().Substring(5));
	}

	private void SetText(Text label, string text)
	{
		if (label != null)
		{
			label.text = text;
		}
	}

	public void Show()
	{
		SetActiveAdButton(AdHandler.GetInstance().IsReadyRewaredAd());
		GetComponent<Animator>().SetTrigger("Show");
	}

	public void SetActiveAdButton(bool state)
	{
		mAdButton.SetActive(state);
	}

	// Watching the ad pays the game's coins once more.
	public int GetAdCoinCount()
	{
		return mCoinCount;
	}
}
