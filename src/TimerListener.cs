/// <summary>
/// Receives the id of each TimerMonoBehaviour timer that runs out.
/// </summary>
public interface TimerListener
{
	void onTimer(int timer_id);
}
