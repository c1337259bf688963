using UnityEngine;

// The waves of one game: how many zombies each wave has, how many may be alive at once, their level
// and when the tank comes. Survival goes on until the player dies.
public class StageWaves
{
	private const int SPAWN_FRAME = 45;

	private GameDefine.GAMETYPE mGameType;
	private int mAreaIndex;
	private int mStageIndex;
	private int mMaxWave;
	private int mBaseWaveCount;
	private int mLosingStreak;

	private int mWaveIdx;
	private int mWaveTotal;
	private int mLeft;
	private int mKill;
	private int mFrame;
	private int mStopFrame;

	public StageWaves(GameDefine.GAMETYPE game_type, int area_index, int stage_index, int max_wave, int base_wave_count, int losing_streak)
	{
		mGameType = game_type;
		mAreaIndex = area_index;
		mStageIndex = stage_index;
		mMaxWave = max_wave;
		mBaseWaveCount = base_wave_count;
		mLosingStreak = losing_streak;
		StartWave(0);
	}

	private void StartWave(int wave)
	{
		mWaveIdx = wave;
		mWaveTotal = GetWaveCount(wave);
		mLeft = mWaveTotal;
		mKill = 0;
		mFrame = 0;
	}

	// Each losing game in a row takes one zombie off each wave.
	private int GetWaveCount(int wave)
	{
		int count = mBaseWaveCount + wave * 2 + mStageIndex / 2 - mLosingStreak;
		if (mGameType == GameDefine.GAMETYPE.BOSS)
		{
			count = mBaseWaveCount;
		}
		return System.Math.Max(3, count) + (HasBoss(wave) ? 1 : 0);
	}

	// The boss game's only wave, and the last wave of every fourth stage, bring the tank.
	private bool HasBoss(int wave)
	{
		if (mGameType == GameDefine.GAMETYPE.BOSS)
		{
			return true;
		}
		return mGameType == GameDefine.GAMETYPE.STAGE && mStageIndex % 4 == 3 && wave == GetTotalWave() - 1;
	}

	private int GetLevel()
	{
		switch (mGameType)
		{
			case GameDefine.GAMETYPE.STAGE:
				return 1 + mAreaIndex * 5 + mStageIndex / 2;
			case GameDefine.GAMETYPE.BOSS:
				return System.Math.Max(1, GameStartData.mBossLevel / 2);
			default:
				return 1 + mWaveIdx / 2;
		}
	}

	public int GetTotalWave()
	{
		switch (mGameType)
		{
			case GameDefine.GAMETYPE.STAGE:
				return System.Math.Min(mMaxWave, 3 + mAreaIndex + mStageIndex / 5);
			case GameDefine.GAMETYPE.BOSS:
				return 1;
			default:
				return mMaxWave;
		}
	}

	public int GetTotalEnemyCount()
	{
		int count = 0;
		for (int i = 0; i < GetTotalWave(); i++)
		{
			count += GetWaveCount(i);
		}
		return count;
	}

	public int GetWaveIdx() { return mWaveIdx; }
	public int GetCurrentTotalEnemyCount() { return mWaveTotal; }
	public int GetKillEnemyCount() { return mKill; }
	public int GetLeftEnemyCount() { return mLeft; }

	public void AddKill()
	{
		mKill++;
	}

	// How many zombies may be alive at once. The first stage's tutorial waits for 10 alive in its second wave, while the
	// player holds the grenade it gave, before its grenade lesson (GameProcess.FixedUpdate).
	public int GetRegenerationCount()
	{
		if (GameStartData.mTutorial && mGameType == GameDefine.GAMETYPE.STAGE && mStageIndex == 0 && mWaveIdx == 1 && GameProcess.GetInstance().GetPlayerScript().mStat_Grenade == 1)
		{
			return 10;
		}
		return System.Math.Min(12, 4 + mWaveIdx);
	}

	public bool IsLastWave()
	{
		return mGameType != GameDefine.GAMETYPE.SURVIVAL && mWaveIdx >= GetTotalWave() - 1;
	}

	public void NextWave()
	{
		StartWave(mWaveIdx + 1);
	}

	public void ResetFrame()
	{
		mFrame = 0;
	}

	public void StopRegen(int frame)
	{
		mStopFrame = frame;
	}

	// Spawns the next zombie when its time has come; returns it only when it is the boss.
	public Enemy Step()
	{
		if (mStopFrame > 0)
		{
			mStopFrame--;
			return null;
		}
		if (mLeft == 0 || mFrame-- > 0)
		{
			return null;
		}
		mFrame = SPAWN_FRAME;

		// The boss game's tank comes first; a stage's tank comes last.
		bool boss = HasBoss(mWaveIdx) && (mGameType == GameDefine.GAMETYPE.BOSS ? mLeft == mWaveTotal : mLeft == 1);
		mLeft--;

		GameProcess gp = GameProcess.GetInstance();
		PrefabManager.ENEMY enemyIdx = PrefabManager.ENEMY.ZOMBIE;
		int level = GetLevel();
		if (boss)
		{
			enemyIdx = PrefabManager.ENEMY.ZOMBIE_TANK;
			level = mGameType == GameDefine.GAMETYPE.BOSS ? GameStartData.mBossLevel : level;
		}
		else if (mWaveIdx > 0 && Tools.Rand.CheckPercent(20))
		{
			enemyIdx = PrefabManager.ENEMY.ZOMBIE_ACIDER;
		}

		Vector3 center = gp.GetStageCenter();
		Enemy enemy = gp.AddEnemy(enemyIdx, center.x + Random.Range(-12f, 12f), 0, center.z + Random.Range(10f, 22f), level);
		return boss ? enemy : null;
	}
}
