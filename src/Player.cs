/*
 * Runs the player each fixed step: HP recovery, debuff drain, frame timers, then aiming and firing
 * while either screen side is held. Aim picks the living enemy whose angle is closest to the
 * current yaw and turns toward it by at most TURN_SPEED. It sets mTarget only once the remaining
 * turn is within HIT_ANGLE. Fire then spends one magazine round per shot, rolling accuracy and
 * critical hits for each multishot. Damage and debuff drain both go through CheckDeath, which
 * takes away control and calls GameProcess.GameOver. Timers count 60 frames a second, matching the
 * /60 conversions.
 */
using System.Collections.Generic;
using UnityEngine;

// The player: stats, carried weapons, aiming at and shooting the enemy nearest the aim, HP and items.
public class Player : MonoBehaviour
{
	/// <summary>
	/// Degrees of yaw Aim may turn in one step.
	/// </summary>
	private const float TURN_SPEED = 4f;
	/// <summary>
	/// The target counts as in the sights only when the remaining turn is at most this many
	/// degrees.
	/// </summary>
	private const float HIT_ANGLE = 12f;
	/// <summary>
	/// At 60 frames a second, 300 frames is five seconds.
	/// </summary>
	private const int BULLET_TIME_FRAME = 300;
	/// <summary>
	/// Frames the shield effect stays shown after a blocked hit.
	/// </summary>
	private const int SHIELD_EFFECT_FRAME = 20;

	// HP lost a second by BUFF_DEBUFF (bleeding, poison), less the resistance in percent.
	private static readonly float[] sDebuffHp = { 10f, 0, 0, 15f, 0 };

	[SerializeField]
	private PrefabManager.PLAYER mPlayerIdx = PrefabManager.PLAYER.PLAYER_1;
	[SerializeField]
	private Transform mHand = null;

	public float mStat_Hp;
	public float mStat_ScoreUp;
	public int mStat_Grenade;
	public int mStat_BulletTime;
	public int mStat_Shield;
	private float mStat_Attack;
	private float mStat_Defense;
	private float mStat_Recovery;
	private float mStat_Resistance;
	private float mStat_Critical;
	private float mStat_Pierce;
	private float mStat_ExpUp;
	private float mHp;

	private List<WeaponData> mWeaponDataList = new List<WeaponData>();
	/// <summary>
	/// Stays -1 until EquipWeapon succeeds, and GetEquipedWeaponData returns null while it does.
	/// </summary>
	private int mEquipIdx = -1;
	private GameObject mWeaponModel;

	private bool mControlable = true;
	private bool mLeftTouch;
	private bool mRightTouch;
	private float mRotateX;
	private float mRotateY;
	/// <summary>
	/// FixedUpdate clamps the yaw to these limits after aiming; the defaults allow a full turn.
	/// </summary>
	private float mRotateYMin = -180f;
	private float mRotateYMax = 180f;
	/// <summary>
	/// Random pitch jitter, in degrees, which shrinks by 10% each step.
	/// </summary>
	private float mShake;
	private bool mShadowAutoPosition = true;
	private bool mLightProbes = true;

	/// <summary>
	/// Frames left before the next shot may fire; it counts down in FixedUpdate.
	/// </summary>
	private int mShotFrame;
	/// <summary>
	/// Frames left in a reload; when it reaches 0 the weapon reloads.
	/// </summary>
	private int mReloadFrame;
	private int mBulletTimeFrame;
	private int mShieldEffectFrame;
	/// <summary>
	/// Consecutive headshots. Any hit that passes the accuracy roll without being a headshot resets
	/// it, while a missed roll leaves it unchanged.
	/// </summary>
	private int mHeadshotCombo;
	/// <summary>
	/// Written only by Aim and cleared at the start of every aiming pass.
	/// </summary>
	private Enemy mTarget;
	/// <summary>
	/// Indexed by the BUFF_DEBUFF value; the five slots line up with sDebuffHp.
	/// </summary>
	private BuffDebuff[] mBuffDebuff = new BuffDebuff[5];

	// Per level of the character: attack, defense, critical, exp and score bonuses in percent, HP recovered a
	// second, resistance and pierce.
	public float GetStat_Attack(int level) { return 5f * (level - 1); }
	/// <summary>
	/// Level 1 gives 0% attack and 0 defense, and level 3 gives 10% attack and 2 defense.
	/// </summary>
	public float GetStat_Defense(int level) { return level - 1; }
	public float GetStat_Recovery(int level) { return 0.5f * level; }
	public float GetStat_Resistance(int level) { return level; }
	/// <summary>
	/// Level 10 gives 2 + 2 = 4% critical chance.
	/// </summary>
	public float GetStat_Critial(int level) { return 2f + 0.2f * level; }
	public float GetStat_Pierce(int level) { return 0.1f * level; }
	public float GetStat_ExpUp(int level) { return level - 1; }
	public float GetStat_ScoreUp(int level) { return level - 1; }

	public PrefabManager.PLAYER GetPlayerIdx()
	{
		return mPlayerIdx;
	}

	/// <summary>
	/// Also starts HP at the full stamina value.
	/// </summary>
	public void Init(float attack, float defense, float stamina, float recovery, float resistance, float critical, float pierce, float exp_up, float point_up, int bomb_count, int bullet_count, int shield_count)
	{
		mStat_Attack = attack;
		mStat_Defense = defense;
		mStat_Hp = stamina;
		mStat_Recovery = recovery;
		mStat_Resistance = resistance;
		mStat_Critical = critical;
		mStat_Pierce = pierce;
		mStat_ExpUp = exp_up;
		mStat_ScoreUp = point_up;
		mStat_Grenade = bomb_count;
		mStat_BulletTime = bullet_count;
		mStat_Shield = shield_count;
		mHp = mStat_Hp;

		// The camera rides on the player (first person).
		GameObject camera = GameProcess.GetInstance().GetMainCamera();
		camera.transform.SetParent(transform);
		camera.transform.localPosition = new Vector3(0, 1.6f, 0);
	}

	public void AddWeaponData(PrefabManager.WEAPON weapon_id, int bullet_count, float attack)
	{
		// Every stat not passed here is zero, including magazine, accuracy and multishot.
		AddWeaponData(weapon_id, bullet_count, attack, 0, 0, 0, 0, 0, 0, 0, 0);
	}

	public void AddWeaponData(PrefabManager.WEAPON weapon_id, int bullet_count, float attack, int magazine, float shoot_speed, float reload, float critical, float pierce, float accuracy, float multishot, int durability)
	{
		WeaponData data = new WeaponData();
		data.mWeaponIdx = weapon_id;
		data.mStat_Attack = attack;
		data.mStat_Magazine = magazine;
		data.mStat_ShootSpeed = shoot_speed;
		data.mStat_Reload = reload;
		data.mStat_Bullet = bullet_count;
		data.mStat_Critical = critical;
		data.mStat_Pierce = pierce;
		data.mStat_Accuracy = accuracy;
		data.mStat_Multishot = multishot;
		data.mDurability = durability;
		// The bullet pool starts full before the first Reload.
		data.mLeftBullet = bullet_count;
		data.Reload();
		mWeaponDataList.Add(data);
	}

	public WeaponData[] GetWeaponDataList()
	{
		// Returns a new array, so resizing or reassigning it leaves the player's list unchanged.
		return mWeaponDataList.ToArray();
	}

	public WeaponData GetEquipedWeaponData()
	{
		return mEquipIdx < 0 ? null : mWeaponDataList[mEquipIdx];
	}

	public int GetLastEquipedWeaponDataIdx()
	{
		return mEquipIdx;
	}

	/// <summary>
	/// An out-of-range index changes nothing, and b is not read. Equipping a weapon cancels a
	/// reload in progress and replaces the hand model.
	/// </summary>
	public void EquipWeapon(int index, bool b)
	{
		if (index < 0 || index >= mWeaponDataList.Count)
		{
			return;
		}
		mEquipIdx = index;
		mReloadFrame = 0;
		if (mWeaponModel != null)
		{
			Destroy(mWeaponModel);
		}
		mWeaponModel = Instantiate(PrefabManager.GetInstance().GetWeaponPrefab(mWeaponDataList[index].mWeaponIdx), mHand);
		mWeaponModel.SetActive(true);
	}

	public void ChangeWeapon()
	{
		if (mControlable && mWeaponDataList.Count > 1)
		{
			// The index wraps around: with 3 weapons, index 2 goes to 0.
			EquipWeapon((mEquipIdx + 1) % mWeaponDataList.Count, true);
		}
	}

	public void ReloadWeapon()
	{
		WeaponData weapon = GetEquipedWeaponData();
		if (mControlable && mReloadFrame == 0 && weapon.CanReload())
		{
			// A 1.5 s reload gives 1 + 90 = 91 frames. The +1 keeps even a 0 s reload above zero,
			// so FixedUpdate still counts it down and calls Reload.
			mReloadFrame = 1 + (int) (weapon.mStat_Reload * 60);
		}
	}

	public bool IsReloading()
	{
		return mReloadFrame > 0;
	}

	public void AddBullet_AllWeapon(int count)
	{
		for (int i = 0; i < mWeaponDataList.Count; i++)
		{
			mWeaponDataList[i].Fill(count);
		}
	}

	/*********************
	 *  HP.
	 *********************/
	public float GetHp()
	{
		return mHp;
	}

	public void AddHp(float hp)
	{
		// HP never rises above the stamina stat.
		mHp = System.Math.Min(mStat_Hp, mHp + hp);
	}

	// A shield stops one hit, but not a blast.
	public void Damage(float damage, bool is_blast)
	{
		GameProcess gp = GameProcess.GetInstance();
		// A dead player, or any state other than PLAY, ignores the hit.
		if (mHp <= 0 || gp.GetGameState() != GameProcess.GAMESTATE.PLAY)
		{
			return;
		}

		// A blocked hit uses up one shield and also takes one ARMOUR item from the saved item
		// data.
		if (mStat_Shield > 0 && is_blast == false)
		{
			mStat_Shield--;
			GlobalData.getItemData().calItemValue((int)PrefabManager.ITEM.ARMOUR, -1);
			gp.UpdateShieldCount();
			gp.GetShieldEffect().SetActive(true);
			mShieldEffectFrame = SHIELD_EFFECT_FRAME;
			return;
		}

		// Defense reduces damage as a percentage: 20 damage with 25 defense costs 15 HP, and
		// defense of 100 or more costs nothing.
		mHp -= damage * System.Math.Max(0f, 100f - mStat_Defense) / 100f;
		// The shake uses the damage before defense: 20 damage gives 1 degree.
		SetShake(damage * 0.05f);
		gp.MinusRankScore();
		AddBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_DAMAGE);
		CheckDeath(gp);
	}

	private void CheckDeath(GameProcess gp)
	{
		// HP is clamped to 0 and the touches are dropped, so no shooting carries over after death.
		if (mHp <= 0)
		{
			mHp = 0;
			mLeftTouch = false;
			mRightTouch = false;
			mControlable = false;
			gp.GameOver();
		}
	}

	/*********************
	 *  Items.
	 *********************/
	public void AddBomb(int count)
	{
		mStat_Grenade += count;
	}

	public bool UseGrenade()
	{
		if (mStat_Grenade <= 0)
		{
			return false;
		}
		mStat_Grenade--;
		return true;
	}

	public void AddShield(int count)
	{
		mStat_Shield += count;
		GameProcess.GetInstance().UpdateShieldCount();
	}

	public void AddBulletTime(int count)
	{
		mStat_BulletTime += count;
	}

	public bool UseBulletTime()
	{
		if (mStat_BulletTime <= 0)
		{
			return false;
		}
		mStat_BulletTime--;
		mBulletTimeFrame = BULLET_TIME_FRAME;
		return true;
	}

	public bool IsBulletTime()
	{
		return mBulletTimeFrame > 0;
	}

	// Fades in over the first half second and out over the last.
	public float GetBulletTimeAlpha()
	{
		// Uses whichever is smaller, frames passed or frames left. With 290 frames left, 10 have
		// passed, giving 10/30 ≈ 0.33; at 150 left the alpha is 1.
		int frame = System.Math.Min(BULLET_TIME_FRAME - mBulletTimeFrame, mBulletTimeFrame);
		return System.Math.Min(1f, frame / 30f);
	}

	public void ResetBulletTime()
	{
		mBulletTimeFrame = 0;
	}

	public BuffDebuff GetBuffDebuff(BuffDebuff.BUFF_DEBUFF type)
	{
		return mBuffDebuff[(int) type];
	}

	// A new one of a kind already on starts it over.
	public void AddBuffDebuff(BuffDebuff.BUFF_DEBUFF type)
	{
		// Blind darkens colours through GetBlindColorMultiply, so the shader is refreshed when it
		// starts.
		mBuffDebuff[(int) type] = new BuffDebuff(type);
		if (type == BuffDebuff.BUFF_DEBUFF.DEBUFF_BLIND)
		{
			GameProcess.GetInstance().RefreshShader();
		}
	}

	public void DeleteBuffDebuffAll()
	{
		// A fresh array of the same length empties every slot.
		mBuffDebuff = new BuffDebuff[mBuffDebuff.Length];
		GameProcess.GetInstance().RefreshShader();
	}

	private void StepBuffDebuff(GameProcess gp)
	{
		for (int i = 0; i < mBuffDebuff.Length; i++)
		{
			if (mBuffDebuff[i] == null)
			{
				continue;
			}
			// Each active slot drains its own rate: bleeding at 10 HP a second with 20 resistance
			// loses 10 × 80 / 100 / 60 ≈ 0.133 HP each step.
			mHp -= sDebuffHp[i] * System.Math.Max(0f, 100f - mStat_Resistance) / 100f / 60f;
			// A slot whose Step returns false is cleared; clearing blind refreshes the shader.
			if (mBuffDebuff[i].Step() == false)
			{
				mBuffDebuff[i] = null;
				if (i == (int) BuffDebuff.BUFF_DEBUFF.DEBUFF_BLIND)
				{
					gp.RefreshShader();
				}
			}
		}
		// Death is checked once, after every slot has drained.
		CheckDeath(gp);
	}

	public float GetBlindColorMultiply()
	{
		// While blind, colours are scaled to 30%.
		return GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_BLIND) == null ? 1f : 0.3f;
	}

	/*********************
	 *  Control.
	 *********************/
	public bool IsControlable()
	{
		return mControlable;
	}

	public void SetControlable(bool state)
	{
		mControlable = state;
	}

	public void SetLeftScreenTouch(bool state)
	{
		mLeftTouch = state;
	}

	public void SetRightScreenTouch(bool state)
	{
		mRightTouch = state;
	}

	public void SetRotateAngle(float x, float y)
	{
		mRotateX = x;
		mRotateY = y;
	}

	public void SetRotateYLimit(float min, float max)
	{
		mRotateYMin = min;
		mRotateYMax = max;
	}

	public void SetShake(float distance)
	{
		mShake = distance;
	}

	public void SetShadowAutoPosition(bool state)
	{
		mShadowAutoPosition = state;
	}

	public void SetLightProbes(bool state)
	{
		mLightProbes = state;
	}

	public Enemy GetTarget()
	{
		return mTarget;
	}

	// Angle of a point seen from the player, -180..180, 0 straight ahead (+z), right positive.
	private float GetAngle(Transform target)
	{
		float angle = Tools.Angle.GetAngle360(transform.position.x, -transform.position.z, target.position.x, -target.position.z);
		// Wraps to the signed range: 270 becomes -90.
		return angle > 180f ? angle - 360f : angle;
	}

	void FixedUpdate()
	{
		GameProcess gp = GameProcess.GetInstance();
		// Nothing advances while paused or dead, so every frame timer also stops.
		if (gp == null || gp.IsPause() || mHp <= 0)
		{
			return;
		}

		// Recovery is given per second and spread over 60 steps: level 1's 0.5 restores 1/120 HP
		// each step.
		AddHp(mStat_Recovery / 60f);
		StepBuffDebuff(gp);
		// A debuff may have just killed the player, so the rest of the step is skipped.
		if (mHp <= 0)
		{
			return;
		}
		// The pre-decrement hides the effect on the very step the counter reaches 0.
		if (mShieldEffectFrame > 0 && --mShieldEffectFrame == 0)
		{
			gp.GetShieldEffect().SetActive(false);
		}
		if (mBulletTimeFrame > 0)
		{
			mBulletTimeFrame--;
		}
		if (mShotFrame > 0)
		{
			mShotFrame--;
		}
		// The reload finishes on the step its counter reaches 0.
		if (mReloadFrame > 0 && --mReloadFrame == 0)
		{
			GetEquipedWeaponData().Reload();
		}
		mShake *= 0.9f;

		// Cleared every step, so the target is null whenever the player is not aiming.
		mTarget = null;
		if (mControlable && (mLeftTouch || mRightTouch))
		{
			Aim(gp);
			// Stun blocks firing but not aiming.
			if (mRightTouch && GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_STUN) == null)
			{
				Fire(gp);
			}
		}
		// The yaw is clamped after Aim has turned it; shake changes only the pitch.
		mRotateY = System.Math.Max(mRotateYMin, System.Math.Min(mRotateYMax, mRotateY));
		transform.rotation = Quaternion.Euler(mRotateX + UnityEngine.Random.Range(-mShake, mShake), mRotateY, 0);
	}

	// Turns toward the living enemy nearest the aim.
	private void Aim(GameProcess gp)
	{
		Enemy[] enemyList = gp.GetEnemyList();
		// Starts at 360 so the first living enemy is almost always taken.
		float best = 360f;
		Enemy target = null;
		for (int i = 0; enemyList != null && i < enemyList.Length; i++)
		{
			if (enemyList[i] != null && enemyList[i].GetHp() > 0)
			{
				float diff = System.Math.Abs(GetAngle(enemyList[i].transform) - mRotateY);
				if (diff < best)
				{
					best = diff;
					target = enemyList[i];
				}
			}
		}
		if (target == null)
		{
			return;
		}

		float angle = GetAngle(target.transform);
		// Turning is capped at 4 degrees a step. Toward an enemy at 30 degrees from yaw 0, the yaw
		// goes 4, 8, 12, 16, 20; at 20 the remaining 10 is within HIT_ANGLE, so the target is set
		// on the fifth step.
		mRotateY += System.Math.Max(-TURN_SPEED, System.Math.Min(TURN_SPEED, angle - mRotateY));
		if (System.Math.Abs(angle - mRotateY) <= HIT_ANGLE)
		{
			mTarget = target;
		}
	}

	private void Fire(GameProcess gp)
	{
		WeaponData weapon = GetEquipedWeaponData();
		// No shot while cooling down, reloading or without a target in the sights.
		if (mShotFrame > 0 || mReloadFrame > 0 || mTarget == null)
		{
			return;
		}
		// An empty magazine starts a reload instead of firing.
		if (weapon.mMagazine <= 0)
		{
			ReloadWeapon();
			return;
		}

		weapon.mMagazine--;
		weapon.mShotCount++;
		// Shoot speed is seconds between shots: 0.1 gives 6 frames, and the wait is never less
		// than 1 frame.
		mShotFrame = System.Math.Max(1, (int) (weapon.mStat_ShootSpeed * 60));

		// A weapon attack of 50 with a player attack bonus of 10% gives 55 power. Against a giant
		// with pierce 2 + 0.3, that becomes 55 × 1.23.
		float power = weapon.mStat_Attack * (100f + mStat_Attack) / 100f;
		if (mTarget.IsGiant())
		{
			power *= 1f + (weapon.mStat_Pierce + mStat_Pierce) * 0.1f;
		}

		if (WeaponData.GetWeaponType(weapon.mWeaponIdx) == WeaponData.WEAPON_TYPE.BAZOOKA)
		{
			// A bazooka makes one explosion at the target's position and skips the multishot,
			// accuracy and critical rolls.
			gp.Explosion(mTarget.transform.position.x, 1, mTarget.transform.position.z, power, 6, weapon.mWeaponIdx);
			return;
		}

		// Stops early once the target dies. A fractional multishot rounds up: 2.5 runs for i = 0,
		// 1 and 2.
		for (int i = 0; i < weapon.mStat_Multishot && mTarget.GetHp() > 0; i++)
		{
			// Accuracy is a percent chance. A miss skips the shot and leaves the headshot combo as
			// it was.
			if (UnityEngine.Random.Range(0f, 100f) >= weapon.mStat_Accuracy)
			{
				continue;
			}

			// The headshot chance adds the weapon's critical to the player's.
			bool head = UnityEngine.Random.Range(0f, 100f) < weapon.mStat_Critical + mStat_Critical;
			if (head)
			{
				mHeadshotCombo++;
				GameResultData.mHeadShot++;
				GameResultData.mCombo = System.Math.Max(GameResultData.mCombo, mHeadshotCombo);
				gp.GetHeadshotMessage().Show(mHeadshotCombo);
				gp.MissionCheck_Headshot(mHeadshotCombo);
			}
			else
			{
				mHeadshotCombo = 0;
			}
			// A headshot deals double power and hits the head part.
			mTarget.Damage(new GameProcess.AttackInfo(head ? power * 2f : power, this, mTarget, weapon.mWeaponIdx, head ? Enemy.COLLISION_PART.HEAD : Enemy.COLLISION_PART.ETC, head));
		}
	}
}
