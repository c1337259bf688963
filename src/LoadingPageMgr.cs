/*
 * Shows a loading screen with a randomly picked weapon at max level. After a few frames it asks
 * the scene loader for the game scene if a game load is pending, otherwise for the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingPageMgr : MonoBehaviour
{
    WeaponBoardMgr mWeaponBoard;
    WeaponDataMgr mWeaponData;
	
	int count;
	bool bLoad;

	void Awake()
    {
        mWeaponBoard = GetComponentInChildren<WeaponBoardMgr>();
        mWeaponData = GetComponentInChildren<WeaponDataMgr>();
    }

	void Start()
    {
        // The integer Range excludes WEAPON_COUNT, so weapons 0 to 19 are picked.
        PrefabManager.WEAPON weapon = (PrefabManager.WEAPON)UnityEngine.Random.Range(0, WeaponDefine.WEAPON_COUNT);
        if (mWeaponBoard != null)
        {
            mWeaponBoard.updateWeapon(weapon, 1.2f);
        }
        if (mWeaponData != null)
        {
            mWeaponData.updateWeaponData(weapon, WeaponDefine.MAX_LEVEL, false);
        }
    }
	
	private void startLoad()
	{
		if (GlobalData.isGameLoad())
        {
            SceneLoaderMgr.getInstance().LoadScene("CubeZombieGame");
            GlobalData.setGameLoad(false);
        }
        else
        {
            SceneLoaderMgr.getInstance().LoadScene("Menu");
        }
    }
	
	void LateUpdate()
	{
		// count passes 5 on the sixth LateUpdate. bLoad then keeps startLoad to a single call.
		if(++count > 5)
		{
			if(!bLoad)
			{
				bLoad = true;
				startLoad();
			}
		}
	}
}
