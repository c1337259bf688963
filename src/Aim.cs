using UnityEngine;

// The crosshair; its Lock mark shows while an enemy is in the sights.
public class Aim : MonoBehaviour
{
	[SerializeField]
	private GameObject mLock = null;

	void Update()
	{
		Player player = GameProcess.GetInstance().GetPlayerScript();
		mLock.SetActive(player != null && player.GetTarget() != null);
	}
}
