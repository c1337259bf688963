using UnityEngine;
using UnityEngine.UI;

// The equipped weapon's name, bullets in the magazine and in reserve, and the reloading mark.
public class WeaponInfo : MonoBehaviour
{
	[SerializeField]
	private Text mName = null;
	[SerializeField]
	private Text mBullet = null;
	[SerializeField]
	private GameObject mReloading = null;

	void Update()
	{
		Player player = GameProcess.GetInstance().GetPlayerScript();
		WeaponData weapon = player == null ? null : player.GetEquipedWeaponData();
		if (weapon == null)
		{
			return;
		}
		mName.text = Weapon.GetWeaponName(weapon.mWeaponIdx);
		mBullet.text = weapon.mMagazine + " / " + (weapon.mLeftBullet < 0 ? "-" : weapon.mLeftBullet.ToString());
		mReloading.SetActive(player.IsReloading());
	}
}
