using UnityEngine;

// The first game's lesson, while the waves wait: how to aim and shoot, then the grenade and bullet-time buttons, each a talk
// and a focus. Then the waves start (GameProcess.OnTutorialEnd).
public class Tutorial : MonoBehaviour
{
	private int mStep;

	public void Init()
	{
		mStep = 0;
		Next();
	}

	private void Next()
	{
		GameProcess gp = GameProcess.GetInstance();
		switch (mStep++)
		{
			case 0:
				ShowTalk(0, 1);
				break;
			case 1:
				gp.GetMainUI().gameObject.SetActive(true);
				gp.GetMainUI().Show();
				ShowTalk(2);
				break;
			case 2:
				ShowFocus(gp.GetGrenadeButton().transform);
				break;
			case 3:
				ShowTalk(3);
				break;
			case 4:
				ShowFocus(gp.GetBulletTimeButton().transform);
				break;
			default:
				gameObject.SetActive(false);
				gp.OnTutorialEnd();
				break;
		}
	}

	// Lines of the game's text table.
	private void ShowTalk(params int[] lines)
	{
		string[] talkList = new string[lines.Length];
		for (int i = 0; i < lines.Length; i++)
		{
			talkList[i] = GameProcess.LoadText(lines[i]);
		}
		GameObject talk = Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK), transform);
		talk.GetComponent<Talk>().SetTalk(talkList, (Talk t) => Next());
	}

	private void ShowFocus(Transform target)
	{
		GameObject focus = Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.FOCUS), transform);
		focus.GetComponent<Focus>().SetTarget(target, 2f, (Focus f) => Next());
	}
}
