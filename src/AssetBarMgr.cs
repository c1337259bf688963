using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin or diamond count of the top menu; stepupCount lets the shown count run up to the new one.
/// Its plus button opens the shop on the bar's tab and is hidden in the no-plus layout.
/// </summary>
public class AssetBarMgr : MonoBehaviour
{
	[SerializeField] private int ShopTab;
	[SerializeField] private Text CountLabel;
	[SerializeField] private GameObject PlusButton;

	private StepupData mCount = new StepupData();

	public void setType(int type)
	{
		PlusButton.SetActive(type != TopMenuMgr.TYPE_BASIC_NO_PLUS_BUTTON);
	}

	public void setCount(long count)
	{
		mCount.set(count);
		CountLabel.text = count.ToString();
	}

	public void stepupCount(long count)
	{
		mCount.stepup(count);
	}

	void Update()
	{
		mCount.step();
		CountLabel.text = mCount.get().ToString();
	}

	public void onPlusButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

		if (MainHandlerMgr.getInstance() != null)
			MainHandlerMgr.getInstance().makeShopWindow(ShopTab, true, false, null);
	}
}
