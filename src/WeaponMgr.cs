using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The weapon page: steps through the weapons in their default order and shows the selected one;
/// an owned weapon levels up for coins or is brought into games, a locked one is unlocked for
/// diamonds.
/// </summary>
public class WeaponMgr : MonoBehaviour
{
	[SerializeField] private WeaponBoardMgr WeaponBoard;
	[SerializeField] private WeaponDataMgr WeaponData;
	[SerializeField] private Text PriceLabel;
	[SerializeField] private Text BringLabel;
	[SerializeField] private Text UnlockLabel;

	private MainHandlerMgr mMainHandler;
	private WeaponSaveData mWeaponHandler;
	private int iIndex;

	void Start()
	{
		mMainHandler = MainHandlerMgr.getInstance();
		mWeaponHandler = GlobalData.getWeaponHandler();
		updateWeapon();
	}

	public void updateWeapon()
	{
		WeaponDataUnit unit_data = mWeaponHandler.getWeaponData(iIndex);
		int level = unit_data.getLevel();

		WeaponBoard.updateWeapon(unit_data.getID(), 1f);
		WeaponData.updateWeaponData(unit_data.getID(), level, true);

		if (level >= WeaponDefine.MAX_LEVEL)
			PriceLabel.text = "MAX";
		else
			PriceLabel.text = string.Format("x {0}", StaticTools.getNumberCommaString(getLevelUpPrice(unit_data)));

		BringLabel.text = unit_data.isBring() ? "BROUGHT" : "BRING";

		if (unit_data.isOpen())
			UnlockLabel.text = "OWNED";
		else
			UnlockLabel.text = string.Format("UNLOCK x {0} (free at Lv.{1})", ChargeData.getWeaponUnlock().getPrice(iIndex), WeaponUnlockHandler.getUnlockLevel(iIndex));
	}

	/// <summary>
	/// The price of the next level is the entry of the current level: entry 0, the base, takes a
	/// weapon from level 0 to 1.
	/// </summary>
	private int getLevelUpPrice(WeaponDataUnit unit_data)
	{
		return ChargeData.getWeaponLevelUp(iIndex).getPrice(unit_data.getLevel());
	}

	public void onPrevButtonClick()
	{
		selectWeapon(iIndex - 1);
	}

	public void onNextButtonClick()
	{
		selectWeapon(iIndex + 1);
	}

	private void selectWeapon(int index)
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);

		int count = mWeaponHandler.getWeaponCount();
		iIndex = (index + count) % count;
		updateWeapon();
	}

	/// <summary>
	/// Starts a level-up of the selected weapon; WeaponTimerHandler ends it after
	/// WeaponDefine.getLevelUpTime. A locked, levelling or top-level weapon does nothing.
	/// </summary>
	public void levelupProc()
	{
		WeaponDataUnit unit_data = mWeaponHandler.getWeaponData(iIndex);
		if (!unit_data.isOpen() || unit_data.isDoingLevelUp() || unit_data.getLevel() >= WeaponDefine.MAX_LEVEL)
			return;

		string error = BuyItemPacket.pay(ItemDefine.COIN, getLevelUpPrice(unit_data));
		if (error != null)
		{
			showShortage(error, 2);
			return;
		}

		unit_data.setLevelUpEndTime(Times.getNowTime() + WeaponDefine.getLevelUpTime(unit_data.getID(), unit_data.getLevel() + 1));
		DataStoreHandler.save();

		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_UPGRADE_SUCCESS);
		mMainHandler.updateTopMenu();
		WeaponBoard.setWaitImage();
	}

	public void onBringButtonClick()
	{
		WeaponDataUnit unit_data = mWeaponHandler.getWeaponData(iIndex);
		if (!unit_data.isOpen())
			return;

		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		unit_data.setBring(!unit_data.isBring());
		DataStoreHandler.save();
		updateWeapon();
	}

	public void onUnlockButtonClick()
	{
		if (mWeaponHandler.getWeaponData(iIndex).isOpen())
			return;

		WeaponUnlockHandler unlock_handler = new WeaponUnlockHandler();
		bool is_bought = unlock_handler.buy(iIndex);
		unlock_handler.release();

		if (!is_bought)
		{
			showShortage(BuyItemPacket.MSG_SHORTAGE_DIAMOND, 1);
			return;
		}

		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_BUY_SUCCESS);
		mMainHandler.updateTopMenu();
		MainMenuPopupWindowScheduler.checkUnlockWeapon();
		updateWeapon();
	}

	/// <summary>
	/// YES opens the shop at shop_tab.
	/// </summary>
	private void showShortage(string message, int shop_tab)
	{
		PopupWindowData popup_data = new PopupWindowData((int)PopupWindowHandler.ID.YES_NO);
		PopupWindowHandler.getInstance().addWindow(popup_data, (GameObject window) =>
		{
			window.GetComponent<YesNoWindowMgr>().set(0, message, null, (YesNoWindowMgr script, YesNoWindowMgr.BUTTON button) =>
			{
				if (button == YesNoWindowMgr.BUTTON.YES)
					mMainHandler.makeShopWindow(shop_tab, false, false, null);
			});
		});
	}

	public void onBackButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		mMainHandler.destroyWeapon();
		mMainHandler.setTopMenuType(TopMenuMgr.TYPE_ALL);
		mMainHandler.GetComponentInChildren<MainMenuMgr>().updateWeaponWaitImage();
	}
}
