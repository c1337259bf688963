using UnityEngine;

// What enemies share: the motion they are in.
public class Character : MonoBehaviour
{
	public enum MOTION
	{
		MOTION_WALK,
		MOTION_ATTACK,
		MOTION_DIE,
		MOTION_TANK_LEAPATTACK,
	}

	protected MOTION mMotion = MOTION.MOTION_WALK;

	public void SetMotion(Character.MOTION motion)
	{
		mMotion = motion;
	}
}
