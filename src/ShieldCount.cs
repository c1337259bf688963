/*
 * Shows the shield count as plain number text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShieldCount : MonoBehaviour
{
	[SerializeField]
	private Text mCount = null;

	public void SetShieldCount(int count)
	{
		mCount.text = count.ToString();
	}
}
