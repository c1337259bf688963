/*
 * Each frame, names the weapon after the last equipped one, wrapping around; the text is blank
 * when there are fewer than two weapons.
 */
using UnityEngine;
using UnityEngine.UI;

// Shows the weapon a change would take up.
public class ChangeButton : MonoBehaviour
{
	[SerializeField]
	private Text mNext = null;

	void Update()
	{
		Player player = GameProcess.GetInstance().GetPlayerScript();
		if (player == null)
		{
			return;
		}
		WeaponData[] list = player.GetWeaponDataList();
		// For example, with three weapons and index 2 equipped, (2+1)%3 picks index 0.
		mNext.text = list.Length < 2 ? "" : Weapon.GetWeaponName(list[(player.GetLastEquipedWeaponDataIdx() + 1) % list.Length].mWeaponIdx);
	}
}
