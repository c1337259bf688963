/*
 * Shows one rotating weapon model on a board, with a wait overlay. updateWeapon replaces any shown
 * model with a fresh instance of the given weapon, places it with a per-weapon scale and offset,
 * and then refreshes the overlay. Update spins the current model each frame. setWaitImage reads
 * the stored weapon id, so it reflects the last updateWeapon call.
 */
using UnityEngine;

public class WeaponBoardMgr : MonoBehaviour
{
	/// <summary>
	/// The overlay is optional, since setWaitImage skips it when it is unset.
	/// </summary>
	[SerializeField]
	GameObject WaitImage;
	
	private GameObject mWeapon;

	/// <summary>
	/// Id of the weapon last passed to updateWeapon, used by setWaitImage.
	/// </summary>
	private PrefabManager.WEAPON iWeaponID;

	public void updateWeapon(PrefabManager.WEAPON weapon_id, float weapon_scale)
	{
		if (mWeapon != null)
		{
			// The old model is destroyed before the new one is made, so the board keeps a single
			// model.
			Destroy(mWeapon);
		}
		
		iWeaponID = weapon_id;
		mWeapon = Instantiate(PrefabManager.GetInstance().GetWeaponPrefab(weapon_id), this.transform);
		mWeapon.SetActive(true);
        // The default size scales with weapon_scale; for example, 280 × 1.5 = 420. Weapons given a
        // fixed scale below ignore weapon_scale, and any weapon not listed keeps this size with
        // zero offsets.
        float scale = 280.0f * weapon_scale;
        float offset_x = 0.0f;
        float offset_y = 0.0f;
        switch (weapon_id)
        {
            case (PrefabManager.WEAPON.K_9):
            {
                scale = 400f;
                offset_x = -100f;
                break;
            }
            case (PrefabManager.WEAPON.COLT1911):
            {
                scale = 500f;
                offset_x = -100f;
                break;
            }
            case (PrefabManager.WEAPON.IZH_43):
            {
                offset_x = -90f;
                offset_y = 50f;
                break;
            }
            case (PrefabManager.WEAPON.GLOCK18):
            {
                scale = 500f;
                offset_x = -30f;
                break;
            }
            case (PrefabManager.WEAPON.UZI):
            {
                scale = 400f;
                offset_y = 25f;
                break;
            }
            case (PrefabManager.WEAPON.FAMAS_F1):
            {
                scale = 350f;
                offset_x = -20f;
                break;
            }
            case (PrefabManager.WEAPON.MP_5):
            {
                offset_x = -58f;
                offset_y = 10f;
                break;
            }
            case (PrefabManager.WEAPON.KSG_15):
            {
                scale = 350f;
                offset_x = -23f;
                break;
            }
            case (PrefabManager.WEAPON.SCAR_L):
            {
                offset_x = -40f;
                break;
            }
            case (PrefabManager.WEAPON.REVOLVER):
            {
                scale = 400f;
                offset_x = -80f;
                offset_y = 28f;
                break;
            }
            case (PrefabManager.WEAPON.UMP45):
            {
                offset_x = -15f;
                offset_y = 15f;
                break;
            }
            case (PrefabManager.WEAPON.SPAS_12):
            {
                offset_x = -185f;
                offset_y = 5f;
                break;
            }
            case (PrefabManager.WEAPON.M16):
            {
                offset_x = -60f;
                break;
            }
            case (PrefabManager.WEAPON.P90):
            {
                offset_y = 25f;
                break;
            }
            case (PrefabManager.WEAPON.SAWED_OFF_SHOTGUN):
            {
                scale = 400f;
                offset_x = -140f;
                offset_y = 15f;
                break;
            }
            case (PrefabManager.WEAPON.M4_SUPER_90):
            {
                offset_x = -83f;
                break;
            }
            case (PrefabManager.WEAPON.AK47):
            {
                offset_x = -66f;
                break;
            }
            case (PrefabManager.WEAPON.G36K):
            {
                offset_x = -30f;
                break;
            }
            case (PrefabManager.WEAPON.RPG_7):
            {
                offset_x = 70f;
                break;
            }
            case (PrefabManager.WEAPON.M134):
            {
                offset_x = -350f;
                offset_y = 128f;
                break;
            }
        }
        mWeapon.transform.localScale = new Vector3(scale, scale, scale);
        // The offsets only shift x and y. Here z is always 2500, and the model is turned 90
        // degrees about the y axis before it starts spinning.
        mWeapon.transform.localPosition = new Vector3(offset_x, offset_y, 2500f);
        mWeapon.transform.localRotation = Quaternion.Euler(0.0f, 90f, 0.0f);
		mWeapon.GetComponent<Weapon>().SetLightProbes(false);

		setWaitImage();
	}

	public void setWaitImage()
	{
		if (WaitImage != null)
		{
			WeaponDataUnit weapon_data = GlobalData.getWeaponHandler().getWeaponDataByID(iWeaponID);
			if (weapon_data != null)
			{
				// If no data exists for the id, the overlay's current state is left as it was.
				if (weapon_data.isDoingLevelUp() || weapon_data.isRepairing())
				{
					WaitImage.SetActive(true);
				}
				else
				{
					WaitImage.SetActive(false);
				}
			}
		}
	}

	void Update()
	{
		if (mWeapon != null)
		{
			// Turns the model by a fixed 0.8 through Weapon.Rotate on every frame.
			mWeapon.GetComponent<Weapon>().Rotate(0.8f);
		}
	}
}
