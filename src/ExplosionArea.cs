// The flash of a blast: its light reaches the given range and dies down; when it is out the area goes.
public class ExplosionArea : PauseableObject
{
	private const float FADE = 2f;

	private float mLightRange;

	public void SetLightRange(float range)
	{
		mLightRange = range;
	}

	void FixedUpdate()
	{
		if (mPause)
		{
			return;
		}

		mLightRange -= FADE;
		if (mLightRange <= 0)
		{
			Destroy(gameObject);
		}
	}
}
