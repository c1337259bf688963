/// <summary>
/// Has no members; TimerWindowMgr.set takes one as its listener.
/// </summary>
public interface TimerWindowListener
{
}
