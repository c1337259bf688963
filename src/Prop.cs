/*
 * Tracks a stage object's HP. Damage subtracts each hit's final power. When HP reaches zero, a
 * barrel explodes with 300 power per level (600 at level 2) within distance 8, and then the object
 * is destroyed.
 */
using UnityEngine;

// A stage object that can be hit; a barrel explodes when its HP runs out.
public class Prop : MonoBehaviour
{
	private const float BARREL_POWER = 300f;
	private const float BARREL_DISTANCE = 8f;

	[SerializeField]
	private PrefabManager.PROP mPropIdx = PrefabManager.PROP.BARREL;

	private int mLevel;
	private float mHp;

	public void Init(int level, float hp)
	{
		mLevel = level;
		mHp = hp;
	}

	public PrefabManager.PROP GetPropIdx()
	{
		return mPropIdx;
	}

	public float GetHp()
	{
		return mHp;
	}

	public void Damage(GameProcess.AttackInfo attack_info)
	{
		// Ignoring hits once HP is at zero keeps one barrel from exploding twice.
		if (mHp <= 0)
		{
			return;
		}
		mHp -= attack_info.mFinalPower;
		if (mHp > 0)
		{
			return;
		}

		mHp = 0;
		if (mPropIdx == PrefabManager.PROP.BARREL)
		{
			GameProcess.GetInstance().Explosion(transform.position.x, 1, transform.position.z, BARREL_POWER * mLevel, BARREL_DISTANCE, PrefabManager.WEAPON.BARREL);
		}
		Destroy(gameObject);
	}
}
