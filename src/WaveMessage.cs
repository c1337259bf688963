using UnityEngine;
using UnityEngine.UI;

// "WAVE n" in the middle of the screen for two seconds when a wave starts.
public class WaveMessage : MonoBehaviour
{
	[SerializeField]
	private Text mLabel = null;

	private int mFrame;

	public void Show(int wave)
	{
		mLabel.text = "WAVE " + wave;
		mLabel.gameObject.SetActive(true);
		mFrame = 120;
	}

	void Update()
	{
		if (mFrame > 0 && --mFrame == 0)
		{
			mLabel.gameObject.SetActive(false);
		}
	}
}
