using UnityEngine;

// The damage number over a hit enemy (view UI/EnemyDamage): it goes after a moment.
public class EnemyDamage : MonoBehaviour
{
	void Start()
	{
		Destroy(gameObject, 0.8f);
	}
}
