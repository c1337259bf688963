/*
 * Sets the label and acts as the listener of its own inherited timer, so the timer's end destroys
 * the window.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message that closes itself after timer_time milliseconds.
/// </summary>
public class TimerWindowMgr : TimerMonoBehaviour, TimerListener
{
	private const int ID_TIMER = 1;

	[SerializeField] private Text MessageLabel;

	public void set(int window_id, string str, double timer_time, TimerWindowListener listener)
	{
		MessageLabel.text = str;

		// Adding again while this timer runs restarts its countdown.
		addTimer(ID_TIMER, (int)timer_time, this);
	}

	public void onTimer(int timer_id)
	{
		Destroy(gameObject);
	}
}
