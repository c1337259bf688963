using UnityEngine;

// The ring of a blast spreading over the screen from where the blast is seen; it grows for a short time, then goes.
public class Shockwave : PauseableObject
{
	private const int LIFE_FRAME = 30;

	private int mFrame;

	void FixedUpdate()
	{
		if (mPause)
		{
			return;
		}

		if (++mFrame >= LIFE_FRAME)
		{
			Destroy(this);
		}
	}

	private Vector3 GetScreenPoint()
	{
		return GameProcess.GetInstance().GetMainCamera().GetComponent<Camera>().WorldToScreenPoint(transform.position);
	}

	public float GetSize()
	{
		return (float) mFrame / LIFE_FRAME;
	}

	public float GetX()
	{
		return GetScreenPoint().x / Screen.width;
	}

	public float GetY()
	{
		return GetScreenPoint().y / Screen.height;
	}
}
