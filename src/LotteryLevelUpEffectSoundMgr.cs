using UnityEngine;

public class LotteryLevelUpEffectSoundMgr : MonoBehaviour
{

    void Awake()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Deferred by Awake's deactivation; plays on first reactivation only.
    /// </summary>
    void Start()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_GACHA);
    }

}
