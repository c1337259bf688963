/*
 * Drives the top menu bar. It switches between a full and a basic layout, refreshes the level,
 * coin and diamond bars from GlobalData, shows the mail badge, and handles the mail, more-games
 * and option buttons. setType records the mode so that setMark() can reuse it, and it passes the
 * same mode to both asset bars. Each set call writes a value straight to a child bar, while each
 * stepup call hands the bar a new target through stepupCount or stepupLevelPoint. Children are
 * looked up by name on every call, so the LevelBar, Buttons, CoinBar, DiamondBar and MailButton
 * names must stay as they are.
 */
using System.Collections;
using UnityEngine;

public class TopMenuMgr : MonoBehaviour
{
	public const int TYPE_ALL = 0;
	public const int TYPE_BASIC = 1;
	public const int TYPE_BASIC_NO_PLUS_BUTTON = 2;

	/// <summary>
	/// Filled in Start; the mail and option handlers skip their work while it is null.
	/// </summary>
	private MainHandlerMgr mMainHandler;

	private int iCurrentType;

	// Use this for initialization
	void Start ()
	{
		mMainHandler = MainHandlerMgr.getInstance();
	}

	public void setType(int type)
	{
		iCurrentType = type;
		
		GameObject level_bar_object = MainHandlerMgr.GetTransformInChildren(this.gameObject, "LevelBar").gameObject;
		GameObject button_object = MainHandlerMgr.GetTransformInChildren(this.gameObject, "Buttons").gameObject;

		// Both basic modes hide the level bar and buttons and move the left edge in by 100 units.
		// A type other than the three constants leaves the layout as it was, but it is still
		// passed to the bars and to setMark.
		if (type == TopMenuMgr.TYPE_BASIC || type == TopMenuMgr.TYPE_BASIC_NO_PLUS_BUTTON)
		{
			level_bar_object.SetActive(false);
			button_object.SetActive(false);

			RectTransform rt = this.GetComponent<RectTransform>();
			Vector3 offset_min = rt.offsetMin;
			offset_min.x = 100;
			rt.offsetMin = offset_min;
		}
		else if (type == TopMenuMgr.TYPE_ALL)
		{	
			level_bar_object.SetActive(true);
			button_object.SetActive(true);
			
			RectTransform rt = this.GetComponent<RectTransform>();
			Vector3 offset_min = rt.offsetMin;
			offset_min.x = 0;
			rt.offsetMin = offset_min;
		}
		
		GameObject coin_bar_object = MainHandlerMgr.GetTransformInChildren(this.gameObject, "CoinBar").gameObject;
		coin_bar_object.GetComponent<AssetBarMgr>().setType(type);
		
		GameObject diamond_bar_object = MainHandlerMgr.GetTransformInChildren(this.gameObject, "DiamondBar").gameObject;
		diamond_bar_object.GetComponent<AssetBarMgr>().setType(type);

		setMark(type);
	}

	public void onMailButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		if (mMainHandler != null)
		{
			// Switches the bar to basic mode first, which also clears the mail badge, since
			// setMark only lights it in TYPE_ALL.
			mMainHandler.setTopMenuType(TopMenuMgr.TYPE_BASIC);
			mMainHandler.makeMailWindow();	
		}
	}
	
	public void onMoreGameButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		
		StartCoroutine(MoreGame());
	}
	
	/// <summary>
	/// Waits for the more-games list to load. With no packages it hands off to the platform's own
	/// more-games page. Otherwise it opens popup 13 and gives its container a callback that removes
	/// that popup by index and tears the container down.
	/// </summary>
	public IEnumerator MoreGame()
	{
		yield return StartCoroutine(MoreGameManager.Instance.Initialize());

		if (MoreGameManager.Instance.moreGamePackages.Count <= 0)
		{
			PlatformToolsManager.Instance.OpenMoregame();
		}
		else
		{
			PopupWindowData data = new PopupWindowData(13);
			PopupWindowHandler.getInstance().addWindow(data, delegate(GameObject window)
			{
				window.GetComponent<MoreGameContainer>().SetMoreGame(delegate
				{
					PopupWindowHandler.getInstance().deleteWindow(data.iIndex);
					window.GetComponent<MoreGameContainer>().destory();
				});
			});
		}
	}
	
	public void onOptionButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		if (mMainHandler != null)
		{
			mMainHandler.makeOptionWindow();	
		}
	}

	public void setLevel()
	{
		GameObject level_bar_object = MainHandlerMgr.GetTransformInChildren(this.gameObject, "LevelBar").gameObject;
		if (level_bar_object != null)
		{
			int level_point = (int)GlobalData.getLevelPoint();
			level_bar_object.GetComponent<LevelBarMgr>().setLevelPoint(level_point);
		}
	}

	public void stepupLevel()
	{
		GameObject level_bar_object = MainHandlerMgr.GetTransformInChildren(this.gameObject, "LevelBar").gameObject;
		if (level_bar_object != null)
		{
			int level_point = (int)GlobalData.getLevelPoint();
			level_bar_object.GetComponent<LevelBarMgr>().stepupLevelPoint(level_point);
		}
	}

	public void setCoinCount()
	{
		GameObject coin_bar = MainHandlerMgr.GetTransformInChildren(this.gameObject, "CoinBar").gameObject;
		long count = GlobalData.getCoinCount();
		coin_bar.GetComponent<AssetBarMgr>().setCount(count);
	}
	
	public void stepupCoinCount()
	{
		GameObject coin_bar = MainHandlerMgr.GetTransformInChildren(this.gameObject, "CoinBar").gameObject;
		long count = GlobalData.getCoinCount();
		coin_bar.GetComponent<AssetBarMgr>().stepupCount(count);
	}
	
	public void setDiamondCount()
	{
		GameObject diamond_bar = MainHandlerMgr.GetTransformInChildren(this.gameObject, "DiamondBar").gameObject;
		long count = GlobalData.getDiamondCount();
		diamond_bar.GetComponent<AssetBarMgr>().setCount(count);
	}
	
	public void stepupDiamondCount()
	{
		GameObject diamond_bar = MainHandlerMgr.GetTransformInChildren(this.gameObject, "DiamondBar").gameObject;
		long count = GlobalData.getDiamondCount();
		diamond_bar.GetComponent<AssetBarMgr>().stepupCount(count);
	}
	
	public void setMark()
	{
		setMark(iCurrentType);
	}
	
	public void setMark(int type)
	{
		// Until the main tutorial ends, the badge is left untouched.
		if (!GlobalData.getTutorialHandler().isTutorialEnd())
		{
			return;
		}

		bool set = false;

		// The badge lights only in full mode and only when there is at least one mail.
		if (type == TopMenuMgr.TYPE_ALL && GlobalData.getMailData().getCount() > 0)
		{
			set = true;
		}
		
		GameObject mail_mark = MainHandlerMgr.GetTransformInChildren(this.gameObject, "MailButton").gameObject;
		mail_mark.GetComponent<MarkMgr>().set(set, true);
	}
}
