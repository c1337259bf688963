/*
 * Builds a decorative player model for the character board. setPlayer spawns it with gravity off,
 * loads weapon data, and fixes its scale and pose; equipWeapon switches the held weapon; Update
 * spins it.
 */
using UnityEngine;

// Scene의 꾸미기 역할.
public class PlayerRectMgr : ViewController
{

	private GameObject mPlayer;
	private bool bRotate;
    bool bRight;
    int rightAngle;
    int leftAngle;

	public void setPlayer(PrefabManager.PLAYER player_id)
	{
		bRotate = true;
		mPlayer = Instantiate(PrefabManager.GetInstance().GetPlayerPrefab(player_id), transform);
		mPlayer.SetActive(true);
		mPlayer.GetComponent<Rigidbody>().useGravity = false;

		// Adds data for WEAPON_COUNT consecutive weapon enum values starting at UZI, so any of
		// them can be equipped later.
		int weaponCount = WeaponDefine.WEAPON_COUNT;
		for (int i = 0; i < weaponCount; i++)
			mPlayer.GetComponent<Player>().AddWeaponData(PrefabManager.WEAPON.UZI + i, 1, 1.0f);
        float rate = 190.0f;
		mPlayer.transform.localScale = new Vector3(rate, rate, rate);
		mPlayer.transform.localPosition = new Vector3(0, -275, 2500);
		mPlayer.transform.localRotation = Quaternion.Euler(0, 150, 0);

		mPlayer.GetComponent<Player> ().SetShadowAutoPosition (false);
    }

	public void equipWeapon(PrefabManager.WEAPON weapon_id)
	{
		// NONE equips nothing, but light probes are turned off either way.
		if (weapon_id != PrefabManager.WEAPON.NONE)
			mPlayer.GetComponent<Player>().EquipWeapon((int) weapon_id, false);

		mPlayer.GetComponent<Player>().SetLightProbes(false);
	}

	/// <summary>
	/// Turns the model 10 degrees per second around the vertical axis; scaling by deltaTime keeps
	/// the speed independent of frame rate.
	/// </summary>
	void Update()
	{
		if (mPlayer != null && bRotate == true)
		{
			float speed = 10f;
			mPlayer.transform.Rotate(Vector3.up * speed * Time.deltaTime);
        }
    }
}
