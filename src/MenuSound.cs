using UnityEngine;

/*****************************************************************
 * @brief : menu sound effect code
 * @note  : 사용방법
 *          GameObject.Find("MenuSound").GetComponent<MenuSound>().Play((MenuSound.SOUND)효과음번호);
 ******************************************************************/
public class MenuSound : MonoBehaviour
{
    /// <summary>
    /// Each value is used directly as an index into mAudioClip, so the inspector clip array must
    /// follow this order with SOUND_SELECT at 0.
    /// </summary>
    public enum SOUND { 
        NONE = -1, /* 효과음 없음 */
        SOUND_SELECT    , /* 메뉴 선택				*/
        SOUND_CASH      , /* 유료 아이템 클릭 뽑기 획득	*/
        SOUND_GACHA_BACK, /* 뽑기 백그라운드		*/
        SOUND_GACHA     , /* 뽑기 선택변경			*/
        SOUND_LEVELUP   , /* 레벨 업				*/
        SOUND_REDORANGE_LOGO, /* 레드 오렌지 로고		*/
        SOUND_UPGRADE_SUCCESS, /* 업글 성공		*/
        SOUND_CLICK_GAMEBUTTON,
        SOUND_BUY_SUCCESS,
        SOUND_ASSET,
        LAST
    };

    static private MenuSound sSM = null;
    private AudioSource mAudioSource = null;

    [SerializeField] private AudioClip[] mAudioClip = null;

    /*****************************************************************
	 * @brief : called when the game object is loaded
	 *****************************************************************/
    private void Awake()
    {
        // Only the first instance survives; a copy placed in a later scene destroys itself, and
        // the return keeps it from replacing sSM.
        if (sSM != null)
        {
            Destroy(this.gameObject);
            return;
        }

        sSM = this;
        mAudioSource = this.GetComponent<AudioSource>();
        // The surviving instance persists across scene loads, so sounds started from one scene can
        // keep playing into the next.
        DontDestroyOnLoad(this.gameObject);
    }

    /*****************************************************************
	 * @brief : singletone의 instacne 호출
	 * @return: static -> MenuSound class의 instance
	 *****************************************************************
	 * @note  Awake 보다 늦게 호출될 수 있어서 직접 호출해서 사용하지 말 것
	 *****************************************************************/
    public static MenuSound GetInstance()
    {
        // Returns null until some MenuSound has run Awake.
        return sSM;
    }

    /*****************************************************************
	 * @brief : OneShot Sound를 PlayOneShot으로 재생
	 * @return: NULL
	 *****************************************************************/
    public void Play(SOUND soundIdx)
    {
        if (mAudioSource != null)
        {
            // PlayOneShot lets effects overlap instead of cutting off the clip already playing.
            mAudioSource.PlayOneShot(mAudioClip[(int)soundIdx]);
        }
    }

    /*****************************************************************
	 * @brief : OneShot Sound를 PlayOneShot으로 볼륨조정 재생
	 * @return: NULL
	 *****************************************************************/
    public void Play(SOUND soundIdx, float volume)
    {
        mAudioSource.PlayOneShot(mAudioClip[(int)soundIdx], volume);
    }

    /*****************************************************************
	 * @brief : BGM 재생/정지
	 * @return: NULL
	 *****************************************************************/
    public void PlayBGM(bool play)
    {
        AudioSource source = GameProcess.GetTransformInChildren(this.gameObject, "MENU_BGM").gameObject.GetComponent<AudioSource>();
        if (play)
        {
            source.Play();
        }
        else
        {
            source.Stop();
        }
    }
}
