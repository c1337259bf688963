/*
 * Shows or hides a menu by firing triggers on the Animator cached in Awake.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
	Animator mAnimator;

	void Awake()
	{
		mAnimator = GetComponent<Animator>();
	}

	public void Show()
	{
		mAnimator.SetTrigger("MoveDown");
	}

	public void Hide()
	{
		mAnimator.SetTrigger("MoveUp");
	}
}
