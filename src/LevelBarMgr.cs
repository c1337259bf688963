using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player level and the progress to the next one, from the level point: every POINT_PER_LEVEL
/// points is a level, starting at level 1.
/// </summary>
public class LevelBarMgr : MonoBehaviour
{
	private const int POINT_PER_LEVEL = 1000;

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
		LevelLabel.text = "Lv." + (1 + point / POINT_PER_LEVEL);
		ExpBar.fillAmount = (float)(point % POINT_PER_LEVEL) / POINT_PER_LEVEL;
	}
}
