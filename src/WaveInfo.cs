/*
 * Writes "WAVE n" into its label for the given wave.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveInfo : MonoBehaviour
{
	[SerializeField]
	private Text mWave = null;

	public void SetWave(int wave)
	{
		mWave.text = "WAVE " + wave;
	}
}
