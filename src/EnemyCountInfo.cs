/*
 * SetType chooses which widgets show: the counter for both count types, the wave bar only for
 * COUNT_WAVE and the HP bar only for BOSSHP. The counter and the wave bar change only through
 * their setters, while the boss bar is refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

// Kills of the wave (with the stage's wave progress), or the boss's HP.
public class EnemyCountInfo : MonoBehaviour
{
	public enum TYPE
	{
		BOSSHP,
		COUNT,
		COUNT_WAVE,
	}

	[SerializeField]
	private Text mCount = null;
	[SerializeField]
	private Image mWaveBar = null;
	[SerializeField]
	private Image mBossHp = null;

	private TYPE mType;

	public void SetType(EnemyCountInfo.TYPE type)
	{
		mType = type;
		mCount.gameObject.SetActive(type != TYPE.BOSSHP);
		mWaveBar.gameObject.SetActive(type == TYPE.COUNT_WAVE);
		mBossHp.gameObject.SetActive(type == TYPE.BOSSHP);
	}

	public void InitEnemyCount(int kill_count, int total_count)
	{
		mCount.text = kill_count + " / " + total_count;
	}

	public void SetWaveProgress(int wave, int total_wave)
	{
		// A zero total leaves the bar empty instead of dividing by zero.
		mWaveBar.fillAmount = total_wave == 0 ? 0 : (float) wave / total_wave;
	}

	void Update()
	{
		if (mType == TYPE.BOSSHP)
		{
			Enemy boss = GameProcess.GetInstance().GetBoss();
			mBossHp.fillAmount = boss == null ? 0 : boss.GetHp() / boss.mStat_Hp;
		}
	}
}
