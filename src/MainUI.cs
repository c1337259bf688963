/*
 * Shows or hides a panel by setting the Animator's Show bool, which holds until changed.
 */
using UnityEngine;

public class MainUI : MonoBehaviour
{
	Animator mAnimator;

	void Awake()
	{
		mAnimator = GetComponent<Animator>();
	}

	public void Show()
	{
		mAnimator.SetBool("Show", true);
	}

	public void Hide()
	{
		mAnimator.SetBool("Show", false);
	}
}
