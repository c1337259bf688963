using UnityEngine;

// Effects under GameProcess that stop while the game is paused (GameProcess.CheckTimeScale): their frames count only while running.
public class PauseableObject : MonoBehaviour
{
	protected bool mPause = false;

	public void Pause()
	{
		mPause = true;
	}

	public void Resume()
	{
		mPause = false;
	}
}
