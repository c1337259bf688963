using UnityEngine;
using UnityEngine.UI;

// "HEADSHOT" with the combo, for a second after each headshot.
public class HeadshotMessage : MonoBehaviour
{
	[SerializeField]
	private Text mLabel = null;

	private int mFrame;

	public void Show(int combo)
	{
		mLabel.text = combo > 1 ? "HEADSHOT x" + combo : "HEADSHOT";
		mLabel.gameObject.SetActive(true);
		mFrame = 60;
	}

	void Update()
	{
		if (mFrame > 0 && --mFrame == 0)
		{
			mLabel.gameObject.SetActive(false);
		}
	}
}
