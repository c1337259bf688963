/*
 * Describes one queued popup: its window ID, weapon ID, spawned window and queue index, which
 * starts at -1.
 */
using UnityEngine;

public class PopupWindowData
{
    public GameObject mWindow;
    public int iWindowID;
    public int iIndex;
    public PrefabManager.WEAPON iWeaponID;
    public PopupWindowHandler.OnWindowCreate mCallback;

    public PopupWindowData(int window_id)
    {
        init();

        iWindowID = window_id;
    }

    public void init()
    {
        iIndex = - 1;
        mWindow = null;
        iWindowID = 0;
    }
}
