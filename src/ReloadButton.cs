/*
 * Each frame sets the gauge's fill to the equipped weapon's mMagazine over mStat_Magazine, e.g. 15
 * of 30 gives 0.5; without a player or weapon the gauge keeps its last fill.
 */
using UnityEngine;
using UnityEngine.UI;

// Its gauge shows how full the magazine is.
public class ReloadButton : MonoBehaviour
{
	[SerializeField]
	private Image mGauge = null;

	void Update()
	{
		Player player = GameProcess.GetInstance().GetPlayerScript();
		WeaponData weapon = player == null ? null : player.GetEquipedWeaponData();
		if (weapon != null)
		{
			mGauge.fillAmount = (float) weapon.mMagazine / weapon.mStat_Magazine;
		}
	}
}
