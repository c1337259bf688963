/*
 * Toggles one dot's selection marker image on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class DotMgr : MonoBehaviour
{
	[SerializeField] private Image SelectImage;

	public void setSelectImage(bool state)
	{
		SelectImage.gameObject.SetActive(state);
	}

}
