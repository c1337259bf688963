using UnityEngine;

// The game scene's sounds: effects on this object's AudioSource and the music on mBGM.
public class SoundManager : MonoBehaviour
{
	public enum SOUND
	{
		BOMB,
		BOSS_IN,
		BOSS_IN2,
		ITEM_GET,
		SHOT_COLT1911,
		SHOUT,
		WAVE_START,
	}

	private static SoundManager sSM;

	[SerializeField]
	private AudioClip[] mAudioClip = null;
	[SerializeField]
	private AudioSource mBGM = null;
	private AudioSource mAudio;

	public static SoundManager GetInstance()
	{
		return sSM;
	}

	void Awake()
	{
		sSM = this;
		mAudio = GetComponent<AudioSource>();
	}

	void Start()
	{
		SetBGMsVolume(GlobalData.getOptionData().getOptionData().isMusicOn() ? 1f : 0);
	}

	public void Play(SoundManager.SOUND sound)
	{
		Play(sound, 1f);
	}

	public void Play(SoundManager.SOUND sound, float volume)
	{
		if (GlobalData.getOptionData().getOptionData().isSoundFxOn())
		{
			mAudio.PlayOneShot(mAudioClip[(int) sound], volume);
		}
	}

	// Volume 0 stops the music; any other volume plays it.
	public void SetBGMsVolume(float volume)
	{
		if (volume > 0)
		{
			mBGM.Play();
		}
		else
		{
			mBGM.Stop();
		}
	}
}
