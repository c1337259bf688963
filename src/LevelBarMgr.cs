using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player level and the progress to the next one, from the level point: every GlobalData.LEVEL_POINT
/// points is a level, starting at level 1.
/// </summary>
public class LevelBarMgr : MonoBehaviour
{
	[SerializeField] private Text LevelLabel;
	[SerializeField] private Image ExpBar;

	private StepupData mLevelPoint = new StepupData();

	public void setLevelPoint(int level_point)
	{
		mLevelPoint.set(level_point);
		show();
	}

	public void stepupLevelPoint(int level_point)
	{
		mLevelPoint.stepup(level_point);
	}

	void Update()
	{
		mLevelPoint.step();
		show();
	}

	private void show()
	{
		long point = mLevelPoint.get();
		LevelLabel.text = "Lv." + (1 + point / GlobalData.LEVEL_POINT);
		ExpBar.fillAmount = (float)(point % GlobalData.LEVEL_POINT) / GlobalData.LEVEL_POINT;
	}
}
