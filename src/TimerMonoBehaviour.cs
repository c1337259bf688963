using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Millisecond timers by id. Adding a running id starts its time again; when the time is up the
/// listener's onTimer gets the id.
/// </summary>
public class TimerMonoBehaviour : MonoBehaviour
{
	private Dictionary<int, float> mTimerList = new Dictionary<int, float>();

	public void addTimer(int timer_id, int time, TimerListener listener)
	{
		bool running = mTimerList.ContainsKey(timer_id);
		mTimerList[timer_id] = time / 1000f;

		if (!running)
			StartCoroutine(runTimer(timer_id, listener));
	}

	private IEnumerator runTimer(int timer_id, TimerListener listener)
	{
		while (mTimerList[timer_id] > 0)
		{
			yield return null;
			mTimerList[timer_id] -= Time.deltaTime;
		}

		mTimerList.Remove(timer_id);
		listener.onTimer(timer_id);
	}
}
