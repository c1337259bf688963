using UnityEngine;

// How strong an effect is over its life: x is the time from 0 to 1, y the strength, rising over the first fifth and fading out over the rest.
public class EffectCurve
{
	private const float RISE = 0.2f;

	private float mTime;

	public void SetTime(float time)
	{
		mTime = System.Math.Min(1f, time);
	}

	public Vector3 GetPoint()
	{
		float y = mTime < RISE ? mTime / RISE : (1f - mTime) / (1f - RISE);
		return new Vector3(mTime, y, 0);
	}
}
