using UnityEngine;

public class LotteryLevelUpEffectSoundMgr : MonoBehaviour
{

    void Awake()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Deferred by Awake's deactivation; plays each time the effect is turned on.
    /// </summary>
    void OnEnable()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_GACHA);
    }

}
