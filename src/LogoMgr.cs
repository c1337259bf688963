/*
 * Shows a logo for three seconds. Start registers a 3000 ms timer, and when it fires the close
 * callback runs, if one is set, and the logo object destroys itself.
 */
using UnityEngine;

public class LogoMgr : TimerMonoBehaviour, TimerListener
{
    public delegate void OnWindowClose();
    OnWindowClose mCallback;
    private const int ID_TIMER = 1;

    private void Start()
    {
        addTimer(ID_TIMER, 3 * 1000, this);
    }

    public void SetClose(OnWindowClose callback)
    {
        mCallback = callback;
    }
    public void onTimer(int timer_id)
    {
        if(timer_id == ID_TIMER)
        {
            if(mCallback != null)
            {
                mCallback();
            }
            Destroy(gameObject);
        }
    }
}
