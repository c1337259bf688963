/*
 * Builds the stage list in Start from the save data and sends cell and back taps to
 * MainHandlerMgr. The area and its last open stage are read only once, in Start, so progress made
 * while the list exists is not shown until the list is built again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the stages of the last open area as cells StageCell_0, StageCell_1, ...; an open stage
/// starts a stage game, a locked one does nothing.
/// </summary>
public class StageTableViewController : MonoBehaviour
{
	[SerializeField] private GameObject Cell;
	[SerializeField] private RectTransform Content;

	private MainHandlerMgr mMainHandler;
	private int iAreaIndex;
	private int iLastStageIndex;

	void Start()
	{
		mMainHandler = MainHandlerMgr.getInstance();

		StageSaveData stage_handler = GlobalData.getStageHandler();
		iAreaIndex = stage_handler.getLastOpenAreaIndex();
		iLastStageIndex = stage_handler.getLastStageIndex(iAreaIndex);

		// The template is hidden so that it stays out of the list while its copies are shown.
		Cell.SetActive(false);
		for (int i = 0; i < StageDefine.STAGE_COUNT; i++)
		{
			GameObject cell = Instantiate(Cell, Content);
			cell.name = "StageCell_" + i;
			cell.SetActive(true);

			bool is_open = i <= iLastStageIndex;
			MainHandlerMgr.GetTransformInChildren(cell, "OpenCell").gameObject.SetActive(is_open);
			MainHandlerMgr.GetTransformInChildren(cell, "LockCell").gameObject.SetActive(!is_open);

			// A copy is made on each pass so that every listener keeps its own index instead of
			// the shared loop variable.
			int stage_index = i;
			cell.GetComponent<Button>().onClick.AddListener(() => onStageClick(stage_index));
		}
	}

	public void initScrollPos()
	{
		Content.anchoredPosition = new Vector2(0f, 0f);
	}

	private void onStageClick(int stage_index)
	{
		// Locked cells still get a listener, and this check makes their taps do nothing.
		if (stage_index > iLastStageIndex)
			return;

		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		mMainHandler.startStageGame(GameDefine.GAMETYPE.STAGE, iAreaIndex, stage_index, false);
	}

	public void onBackButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		mMainHandler.destroyStage();
		mMainHandler.SetMainMenuActive(true, true);
		mMainHandler.setTopMenuType(TopMenuMgr.TYPE_ALL);
	}
}
