using UnityEngine;

// A spark thrown by a hit or a blast: it shrinks away over its life, then goes.
public class Spark : PauseableObject
{
	public enum TYPE
	{
		BARRIER,
		CRITICAL,
		INVALID,
		NORMAL,
	}

	private const int LIFE_FRAME = 40;

	private float mScale;
	private int mFrame;

	public void SetScale(float scale)
	{
		mScale = scale;
		transform.localScale = new Vector3(scale, scale, scale);
	}

	void FixedUpdate()
	{
		if (mPause)
		{
			return;
		}

		mFrame++;
		float scale = mScale * (LIFE_FRAME - mFrame) / LIFE_FRAME;
		transform.localScale = new Vector3(scale, scale, scale);
		if (mFrame >= LIFE_FRAME)
		{
			Destroy(gameObject);
		}
	}
}
