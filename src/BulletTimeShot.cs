using UnityEngine;

// The bullet-time look through the main camera: shown while the player's bullet time runs; the shaders switch as it starts and ends.
public class BulletTimeShot : MonoBehaviour
{
	[SerializeField]
	private GameObject mShot = null;

	void LateUpdate()
	{
		GameProcess gp = GameProcess.GetInstance();
		Player player = gp.GetPlayerScript();
		bool bulletTime = player != null && player.IsBulletTime();
		if (bulletTime != mShot.activeSelf)
		{
			mShot.SetActive(bulletTime);
			gp.RefreshShader();
			gp.RefreshEnemyShader();
		}
	}
}
