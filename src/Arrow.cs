using UnityEngine;

// A mark on the game canvas pointing at an enemy, held inside the screen's edges; it goes when its enemy dies or is gone.
public class Arrow : MonoBehaviour
{
	private Enemy mEnemy;

	public void SetEnemy(Enemy enemy)
	{
		mEnemy = enemy;
	}

	void LateUpdate()
	{
		if (mEnemy == null || mEnemy.GetHp() <= 0)
		{
			Destroy(gameObject);
			return;
		}

		Vector3 point = GameProcess.GetInstance().GetMainCamera().GetComponent<Camera>().WorldToScreenPoint(mEnemy.transform.position);
		transform.position = new Vector3(System.Math.Max(0, System.Math.Min(Screen.width, point.x)), System.Math.Max(0, System.Math.Min(Screen.height, point.y)), 0);
	}
}
