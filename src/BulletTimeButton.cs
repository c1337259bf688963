/*
 * Shows the bullet-time count it is given as the button's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletTimeButton : MonoBehaviour
{
	[SerializeField]
	private Text mCount = null;

	public void SetBulletTimeCount(int count)
	{
		mCount.text = count.ToString();
	}
}
