/*
 * Shows the grenade count given to SetGrenadeCount as plain text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrenadeButton : MonoBehaviour
{
	[SerializeField]
	private Text mCount = null;

	public void SetGrenadeCount(int count)
	{
		mCount.text = count.ToString();
	}
}
