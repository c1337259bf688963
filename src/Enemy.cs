/*
 * Each enemy kind takes its base stats from a table row, and Init scales them up by 25% for each
 * level above 1. FixedUpdate counts 60 steps to a second. It walks the enemy toward the player
 * until it is in reach, then attacks every 60 steps, with the first blow 30 steps after reaching
 * the player. A tank in mid-leap moves toward a set point instead. Damage clamps each hit to the
 * remaining HP, records damage, score, kill and coins, and removes the body a second after death.
 */
using UnityEngine;

// A zombie: walks to the player, attacks in reach, and counts a kill when its HP runs out.
public class Enemy : Character
{
	public enum COLLISION_PART
	{
		ETC,
		HEAD,
	}

	/// <summary>
	/// Given in units per second; each fixed step moves a sixtieth of it.
	/// </summary>
	private const float LEAP_SPEED = 20f;

	// per ENEMY: HP, walk speed a second, attack, reach, score, all at level 1
	private static readonly float[,] sStats =
	{
		{ 0, 0, 0, 0, 0 },
		{ 100f, 4f, 40f, 2.5f, 10f },
		{ 70f, 3f, 30f, 12f, 15f },
		{ 3000f, 2.5f, 150f, 4f, 300f },
	};

	// What a hit leaves on the player, by ENEMY: claws bleed, the acider's acid poisons (and blinds), the tank stuns.
	private static readonly BuffDebuff.BUFF_DEBUFF[] sDebuff = { 0, BuffDebuff.BUFF_DEBUFF.DEBUFF_BLEEDING, BuffDebuff.BUFF_DEBUFF.DEBUFF_POISON, BuffDebuff.BUFF_DEBUFF.DEBUFF_STUN };

	[SerializeField]
	private PrefabManager.ENEMY mEnemyIdx = PrefabManager.ENEMY.ZOMBIE;
	[SerializeField]
	private Transform mHead = null;

	public int mLevel;
	public float mStat_Hp;
	public float mStat_Score;
	private float mStat_Attack;
	private float mHp;
	private int mAttackFrame;
	private int mHoldFrame;
	private Vector3 mTargetPosition;

	public void Init(int level)
	{
		int i = (int) mEnemyIdx;
		// For example, level 3 gives a rate of 1.5, so a row with 100 HP yields 150 HP.
		float rate = 1f + 0.25f * (level - 1);
		mLevel = level;
		mStat_Hp = sStats[i, 0] * rate;
		mStat_Attack = sStats[i, 2] * rate;
		mStat_Score = sStats[i, 4] * rate;
		mHp = mStat_Hp;
	}

	public void SetHPScale(float scale)
	{
		// This also sets current HP to the new maximum, so any earlier damage is wiped.
		mStat_Hp *= scale;
		mHp = mStat_Hp;
	}

	public PrefabManager.ENEMY GetEnemyIdx()
	{
		return mEnemyIdx;
	}

	public float GetHp()
	{
		return mHp;
	}

	public Transform GetHead()
	{
		return mHead;
	}

	public Rigidbody GetRigidBody()
	{
		return GetComponent<Rigidbody>();
	}

	public bool IsGiant()
	{
		return mEnemyIdx == PrefabManager.ENEMY.ZOMBIE_TANK;
	}

	// The tank cannot be hurt in mid-leap.
	public bool IsInvincible()
	{
		return mMotion == MOTION.MOTION_TANK_LEAPATTACK;
	}

	// Bullet time slows the zombies down.
	public float GetAnimationSpeed()
	{
		Player player = GameProcess.GetInstance().GetPlayerScript();
		return player != null && player.IsBulletTime() ? 0.3f : 1f;
	}

	public void SetHoldFrame(int frame)
	{
		mHoldFrame = frame;
	}

	public void SetTargetPosition(Vector3 position)
	{
		mTargetPosition = position;
	}

	// Bullet time shows the zombies' material lit.
	public void RefreshShader()
	{
		MaterialManager.GetInstance().mMaterialList[1].shader = Shader.Find(GetAnimationSpeed() < 1f ? "Legacy Shaders/Diffuse" : "Mobile/Diffuse");
	}

	public void Damage(GameProcess.AttackInfo attack_info)
	{
		if (mHp <= 0 || IsInvincible())
		{
			return;
		}

		GameProcess gp = GameProcess.GetInstance();
		// Score and damage totals count only the HP actually removed; a 50 hit on 20 HP counts as
		// 20.
		attack_info.mFinalPower = System.Math.Min(attack_info.mFinalPower, mHp);
		mHp -= attack_info.mFinalPower;
		GameResultData.mDamage += attack_info.mFinalPower;
		gp.AddScore(attack_info);
		if (mHp > 0)
		{
			return;
		}

		mHp = 0;
		SetMotion(MOTION.MOTION_DIE);
		GameResultData.mKill++;
		// Coins are a tenth of the score stat, at least 1; a score of 15 gives 1, and 300 gives
		// 30.
		GameResultData.mCoin += System.Math.Max(1, (int) (mStat_Score / 10));
		StageWaves waves = gp.GetStageWaves();
		waves.AddKill();
		gp.GetEnemyCountInfo().InitEnemyCount(waves.GetKillEnemyCount(), waves.GetCurrentTotalEnemyCount());
		gp.AddRankScore();
		gp.MissionCheck_Kill(mEnemyIdx, attack_info.mWeaponIdx);
		// The dead object stays for one second before it is removed.
		Destroy(gameObject, 1f);
	}

	void FixedUpdate()
	{
		GameProcess gp = GameProcess.GetInstance();
		if (gp == null || gp.IsPause() || mHp <= 0)
		{
			return;
		}
		// A held enemy skips its whole step, both movement and attack.
		if (mHoldFrame > 0)
		{
			mHoldFrame--;
			return;
		}

		Vector3 target = mMotion == MOTION.MOTION_TANK_LEAPATTACK ? mTargetPosition : gp.GetPlayer().transform.position;
		float distance = Tools.Angle.GetDistance(transform.position.x, transform.position.z, target.x, target.z);
		if (mMotion == MOTION.MOTION_TANK_LEAPATTACK)
		{
			// The move never exceeds the remaining distance, so the tank lands exactly on the
			// point and the leap ends in that step.
			Walk(target, System.Math.Min(distance, LEAP_SPEED / 60f));
			if (distance <= LEAP_SPEED / 60f)
			{
				SetMotion(MOTION.MOTION_WALK);
			}
			return;
		}

		// Column 3 is reach. Outside it, the attack countdown resets to 30.
		if (distance > sStats[(int) mEnemyIdx, 3])
		{
			SetMotion(MOTION.MOTION_WALK);
			// Bullet time scales the walk to 0.3 of its speed, just as it does the animation.
			Walk(target, sStats[(int) mEnemyIdx, 1] * GetAnimationSpeed() / 60f);
			mAttackFrame = 30;
		}
		else
		{
			SetMotion(MOTION.MOTION_ATTACK);
			if (--mAttackFrame <= 0)
			{
				mAttackFrame = 60;
				Attack(gp.GetPlayerScript());
			}
		}
	}

	private void Attack(Player player)
	{
		float hp = player.GetHp();
		player.Damage(mStat_Attack, false);
		// A debuff is added only when the hit actually lowered the player's HP.
		if (player.GetHp() < hp)
		{
			player.AddBuffDebuff(sDebuff[(int) mEnemyIdx]);
			if (mEnemyIdx == PrefabManager.ENEMY.ZOMBIE_ACIDER)
			{
				player.AddBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_BLIND);
			}
		}
	}

	private void Walk(Vector3 target, float step)
	{
		// Movement is only on the x-z plane; height is left unchanged.
		float angle = Tools.Angle.GetAngle360(transform.position.x, transform.position.z, target.x, target.z);
		transform.position += new Vector3(Tools.Angle.GetArcX(angle, step), 0, Tools.Angle.GetArcY(angle, step));
	}
}
