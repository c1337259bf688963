using UnityEngine;

/// <summary>
/// Shows the selected weapon model on the board, slowly turning, with a wait image while it levels
/// up or is repaired.
/// </summary>
public class WeaponBoardMgr : MonoBehaviour
{
	[SerializeField]
	GameObject WaitImage;
	
	private GameObject mWeapon;

	private PrefabManager.WEAPON iWeaponID;

	public void updateWeapon(PrefabManager.WEAPON weapon_id, float weapon_scale)
	{
		// Only one model is kept; the old one is destroyed before the new one is made.
		if (mWeapon != null)
		{
			Destroy(mWeapon);
		}
		
		iWeaponID = weapon_id;
		mWeapon = Instantiate(PrefabManager.GetInstance().GetWeaponPrefab(weapon_id), this.transform);
		mWeapon.SetActive(true);
        // Default size is 280 times the given scale; the cases below replace it with a fixed size
        // and an offset per weapon model so each fits the board.
        float sF = 280.0f * weapon_scale;
        float xF = 0.0f;
        float yF = 0.0f;
        switch (weapon_id)
        {
            case (PrefabManager.WEAPON.K_9):
            {
                sF = 400f;
                xF = -100f;
                break;
            }
            case (PrefabManager.WEAPON.COLT1911):
            {
                sF = 500f;
                xF = -100f;
                break;
            }
            case (PrefabManager.WEAPON.IZH_43):
            {
                xF = -90f;
                yF = 50f;
                break;
            }
            case (PrefabManager.WEAPON.GLOCK18):
            {
                sF = 500f;
                xF = -30f;
                break;
            }
            case (PrefabManager.WEAPON.UZI):
            {
                sF = 400f;
                yF = 25f;
                break;
            }
            case (PrefabManager.WEAPON.FAMAS_F1):
            {
                sF = 350f;
                xF = -20f;
                break;
            }
            case (PrefabManager.WEAPON.MP_5):
            {
                xF = -58f;
                yF = 10f;
                break;
            }
            case (PrefabManager.WEAPON.KSG_15):
            {
                sF = 350f;
                xF = -23f;
                break;
            }
            case (PrefabManager.WEAPON.SCAR_L):
            {
                xF = -40f;
                break;
            }
            case (PrefabManager.WEAPON.REVOLVER):
            {
                sF = 400f;
                xF = -80f;
                yF = 28f;
                break;
            }
            case (PrefabManager.WEAPON.UMP45):
            {
                xF = -15f;
                yF = 15f;
                break;
            }
            case (PrefabManager.WEAPON.SPAS_12):
            {
                xF = -185f;
                yF = 5f;
                break;
            }
            case (PrefabManager.WEAPON.M16):
            {
                xF = -60f;
                break;
            }
            case (PrefabManager.WEAPON.P90):
            {
                yF = 25f;
                break;
            }
            case (PrefabManager.WEAPON.SAWED_OFF_SHOTGUN):
            {
                sF = 400f;
                xF = -140f;
                yF = 15f;
                break;
            }
            case (PrefabManager.WEAPON.M4_SUPER_90):
            {
                xF = -83f;
                break;
            }
            case (PrefabManager.WEAPON.AK47):
            {
                xF = -66f;
                break;
            }
            case (PrefabManager.WEAPON.G36K):
            {
                xF = -30f;
                break;
            }
            case (PrefabManager.WEAPON.RPG_7):
            {
                xF = 70f;
                break;
            }
            case (PrefabManager.WEAPON.M134):
            {
                xF = -350f;
                yF = 128f;
                break;
            }
        }
        mWeapon.transform.localScale = new Vector3(sF, sF, sF);
        // Placed far in front along z, and turned 90 degrees on y so it is seen side on.
        mWeapon.transform.localPosition = new Vector3(xF, yF, 2500f);
        mWeapon.transform.localRotation = Quaternion.Euler(0.0f, 90f, 0.0f);
		// Light probes are turned off on the board model.
		mWeapon.GetComponent<Weapon>().SetLightProbes(false);

		setWaitImage();
	}

	/// <summary>
	/// Leaves the image as it is if the weapon has no data entry.
	/// </summary>
	public void setWaitImage()
	{
		if (WaitImage != null)
		{
			WeaponDataUnit mWeaponDataUnit = GlobalData.getWeaponHandler().getWeaponDataByID(iWeaponID);
			if (mWeaponDataUnit != null)
			{
				if (mWeaponDataUnit.isDoingLevelUp() || mWeaponDataUnit.isRepairing())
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
			// Turned by 0.8 each frame, so the speed follows the frame rate.
			mWeapon.GetComponent<Weapon>().Rotate(0.8f);
		}
	}
}
