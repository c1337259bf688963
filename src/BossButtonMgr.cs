using UnityEngine;

/// <summary>
/// Boss button of the main menu; set() lights its boss icon once a boss is on.
/// </summary>
public class BossButtonMgr : MonoBehaviour
{
	[SerializeField] private GameObject BossIcon;

	public void set()
	{
		BossIcon.SetActive(true);
	}
}
