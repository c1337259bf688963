/*
 * Starts hidden, then shows or hides itself together with the boss button on request.
 */
using UnityEngine;

public class LeftButtonMgr : MonoBehaviour 
{
    private void Awake() {
        gameObject.SetActive( false );
    }

    [SerializeField] private GameObject mBossButton;

    #region BossButtonControll
    public void setBossIconActive( bool state ) {
        gameObject.SetActive( state );
        mBossButton.SetActive( state );
        // Refreshes the boss button only when showing it, never when hiding.
        if( state ) mBossButton.GetComponent<BossButtonMgr>().set();
    }
    #endregion
}
