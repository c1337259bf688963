/*
 * Each frame, the HP bar is filled from the player's HP as a share of its stamina stat. The score
 * and rank are shown only when other code calls their setters.
 */
using UnityEngine;
using UnityEngine.UI;

// Score, the rank with its bar (stage games only) and the player's HP bar.
public class PlayerInfo : MonoBehaviour
{
	[SerializeField]
	private Text mScore = null;
	[SerializeField]
	private GameObject mRank = null;
	[SerializeField]
	private Text mRankLabel = null;
	[SerializeField]
	private Image mRankBar = null;
	[SerializeField]
	private Image mHpBar = null;

	public void SetActiveRank(bool state)
	{
		mRank.SetActive(state);
	}

	public void SetRank(GameResultData.RANK rank, float rate)
	{
		// Shows the rank's enum name without its first five characters.
		mRankLabel.text = rank.ToString().Substring(5);
		mRankBar.fillAmount = rate;
	}

	public void SetScore(float score)
	{
		// The score is truncated, not rounded: 12.9 shows "12".
		mScore.text = ((int) score).ToString();
	}

	void Update()
	{
		Player player = GameProcess.GetInstance().GetPlayerScript();
		if (player != null)
		{
			// 30 HP out of 120 fills a quarter of the bar.
			mHpBar.fillAmount = player.GetHp() / player.mStat_Hp;
		}
	}
}
