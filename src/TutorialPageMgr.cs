/*
 * Runs the scripted tutorials as a per-frame state machine on a UI page. Update calls
 * stepTutorial, which checks the tutorial type set by setTutorialType and, for the main tutorial,
 * the state held by the shared TutorialHandler. Each state opens either a Talk dialog or a Focus
 * on a named button, and while that is open bTutorial is false, so later frames do nothing. The
 * callback advances the handler state, saves, runs the button's action and sets bTutorial back to
 * true. The card, survival and PvP tutorials each show one dialog, set their done flag and destroy
 * the page.
 */
using UnityEngine;

public class TutorialPageMgr : MonoBehaviour
{
	/// <summary>
	/// INVALID is 0, so a page whose type was never set matches no branch and stays idle.
	/// </summary>
	public enum TUTORIAL_TYPE
	{
		TUTORIAL = 1,
		CARD = 2,
		SURVIVAL = 3,
		PVP = 4,
		INVALID = 0
	};
	
	private TutorialHandler mTutorialHandler;

	/// <summary>
	/// Guards against opening a second dialog or focus. It is false from the moment one is shown
	/// until its callback finishes.
	/// </summary>
	private bool bTutorial;

	private TUTORIAL_TYPE iTutorialType;
	
	// Use this for initialization
	void Start ()
	{
		mTutorialHandler = GlobalData.getTutorialHandler();
		bTutorial = true;
	}

	public void setTutorialType(TUTORIAL_TYPE type)
	{
		// Must be called before the page does anything. The next Update follows whatever type was
		// set last.
		iTutorialType = type;
	}
	
	// Update is called once per frame
	void Update ()
	{
		stepTutorial();	
	}
	
	public void stepTutorial()
	{
		// States with no case here, such as 4, 9, 14 and 18, leave bTutorial true and do nothing,
		// so the check repeats every frame until the state changes. The same happens while a
		// target button is not yet on screen.
		if (bTutorial && mTutorialHandler != null)
		{
			GameObject target_object = null;
			
			if (iTutorialType == TUTORIAL_TYPE.TUTORIAL)
			{
				if(!mTutorialHandler.isTutorialEnd())
				{
					// The state is read on each pass, so whatever a callback advanced it to is
					// picked up on the next frame.
					int state = mTutorialHandler.getState();
					switch(state)
					{
						case 0:
						{
							bTutorial = false;
							
							string text_1 = MenuString.loadText(22, 0);
							// The first line has its *00 placeholder replaced with the game title.
							text_1 = text_1.Replace("*00", "Pixel Zombie Hunter");
							string text_2 = MenuString.loadText(22, 1);

							// Talk and Focus objects are parented to this page, so they sit under
							// it and are destroyed along with it.
							GameObject talk_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
							talk_object.transform.SetParent(this.transform);

							string[] talk_list = new string[] { text_1, text_2 };
							// When the dialog closes, the state advances and is saved before
							// bTutorial reopens, so the next frame handles the following state.
							talk_object.GetComponent<Talk>().SetTalk(talk_list, delegate(Talk talk)
							{
								mTutorialHandler.setNextState();
								
								DataStoreHandler.save();
								
								bTutorial = true;
							});
						}
						break;

						case 1:
						// States 1 and 11 share the stage-button step. The pairs 2/12 and 3/13
						// likewise share the start-button and stage-cell steps.
						case 11:
						{
							// 스테이지 버튼
							target_object = GameObject.Find("StageButton");
							if (target_object != null)
							{
								bTutorial = false;
								
								GameObject focus_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.FOCUS));
								focus_object.transform.SetParent(this.transform);
								
								focus_object.GetComponent<Focus>().SetTarget(target_object.transform, 2.0f, delegate(Focus focus)
								{
									mTutorialHandler.setNextState();
									
									DataStoreHandler.save();
									
									// The callback performs the click the player was guided to. It
									// then moves this page to the last sibling so it draws above
									// whatever window the click opened.
									GameObject.Find("MainHandler").GetComponentInChildren<MainMenuMgr>().onStageButtonClick();

									this.transform.SetAsLastSibling();
									
									bTutorial = true;
								});
							}
						}
						break;

						case 2:
						case 12:
						{
							// 시작 버튼
							target_object = GameObject.Find("StartButton");
							if (target_object != null)
							{
								bTutorial = false;
								
								GameObject focus_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.FOCUS));
								focus_object.transform.SetParent(this.transform);
								
								focus_object.GetComponent<Focus>().SetTarget(target_object.transform, 3.0f, delegate(Focus focus)
								{
									mTutorialHandler.setNextState();
									
									DataStoreHandler.save();
									
									GameObject.Find("MainHandler").GetComponentInChildren<ItemMgr>().onGameStartButtonClick();
									
									this.transform.SetAsLastSibling();
									
									bTutorial = true;
								});
							}
						}
						break;

						case 3:
						case 13:
						{
							// The scroll position is reset before the cell is looked up by name.
							StageTableViewController mStageTableViewController = GameObject.Find("MainHandler").GetComponentInChildren<StageTableViewController>();
							if (mStageTableViewController != null)
							{
								mStageTableViewController.initScrollPos();

								// State 3 targets StageCell_0 and state 13 targets StageCell_1.
								// The same index is passed as the stage to startStageGame, and the
								// focus points at that cell's OpenCell child.
								int stage_index = 0;
								if (mTutorialHandler.getState() == 3)
								{
									stage_index = 0;
								}
								else
								{
									stage_index = 1; // 인덱스는 +1 되어야 하기에...
								}

								target_object = GameObject.Find("StageCell_" + stage_index);
								if (target_object != null)
								{
									bTutorial = false;

									GameObject focus_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.FOCUS));
									focus_object.transform.SetParent(this.transform);
									
									focus_object.GetComponent<Focus>().SetTarget(GameProcess.GetTransformInChildren(target_object, "OpenCell"), 3.0f, delegate(Focus focus)
									{
										mTutorialHandler.setNextState();
										
										DataStoreHandler.save();
										
										GameObject.Find("MainHandler").GetComponent<MainHandlerMgr>().startStageGame(GameDefine.GAMETYPE.STAGE, 0, stage_index, false);
										
										this.transform.SetAsLastSibling();
										
										bTutorial = true;
									});
								}
							}
						}
						break;

						case 5:
						{
							bTutorial = false;
							
							string text_1 = MenuString.loadText(22, 3);
							
							GameObject talk_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
							talk_object.transform.SetParent(this.transform);
							
							string[] talk_list = new string[] { text_1 };
							talk_object.GetComponent<Talk>().SetTalk(talk_list, delegate(Talk talk)
							{
								mTutorialHandler.setNextState();

								// If stage data (0, 1) has a non-zero state, it is reset with
								// init(0, 0, 0, 0) before saving.
								StageDataUnit mStageDataUnit = GlobalData.getStageHandler().getStageData(0, 1);
								if (mStageDataUnit != null && mStageDataUnit.getState() != 0)
								{
									mStageDataUnit.init(0, 0, 0, 0);
								}
								
								DataStoreHandler.save();
								
								bTutorial = true;
							});
						}
						break;

						case 6:
						{
							// 무기 버튼
							target_object = GameObject.Find("WeaponButton");
							if (target_object != null)
							{
								bTutorial = false;
								
								GameObject focus_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.FOCUS));
								focus_object.transform.SetParent(this.transform);
								
								focus_object.GetComponent<Focus>().SetTarget(target_object.transform, 2.5f, delegate(Focus focus)
								{
									mTutorialHandler.setNextState();
									
									DataStoreHandler.save();
									
									// Steps 6 and 7 lead the player to the weapon screen and then
									// trigger a level-up through WeaponMgr.levelupProc.
									GameObject.Find("MainHandler").GetComponentInChildren<MainMenuMgr>().onWeaponButtonClick();

									this.transform.SetAsLastSibling();
									
									bTutorial = true;
								});
							}
						}
						break;

						case 7:
						{
							// 레벨업 버튼
							target_object = GameObject.Find("LevelUpButton");
							if (target_object != null)
							{
								bTutorial = false;
								
								GameObject focus_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.FOCUS));
								focus_object.transform.SetParent(this.transform);
								
								focus_object.GetComponent<Focus>().SetTarget(target_object.transform, 3.0f, delegate(Focus focus)
								{
									mTutorialHandler.setNextState();
									
									DataStoreHandler.save();
									
									GameObject.Find("MainHandler").GetComponentInChildren<WeaponMgr>().levelupProc();
									
									this.transform.SetAsLastSibling();
									
									bTutorial = true;
								});
							}
						}
						break;

						case 8:
						{
							bTutorial = false;
							
							// The first line is formatted with the time string for
							// WeaponDefine.getLevelUpTime of K_9 and 1.
							string text_1 = string.Format(MenuString.loadText(22, 21), StaticTools.getTimeString(WeaponDefine.getLevelUpTime(PrefabManager.WEAPON.K_9, 1)));
							string text_2 = MenuString.loadText(22, 22);
							
							GameObject talk_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
							talk_object.transform.SetParent(this.transform);
							
							string[] talk_list = new string[] { text_1, text_2 };
							talk_object.GetComponent<Talk>().SetTalk(talk_list, delegate(Talk talk)
							{
								mTutorialHandler.setNextState();
								
								// Closing the dialog grants IZH_43. A TutorialRewardPacket is
								// sent, progress is saved, the weapon list is refreshed and popup
								// 3 opens for that weapon.
								PrefabManager.WEAPON weapon_id = PrefabManager.WEAPON.IZH_43;
								
								TutorialRewardPacket packet = new TutorialRewardPacket();
								packet.send(weapon_id);
								
								DataStoreHandler.save();
								
								MainHandlerMgr.getInstance().GetComponentInChildren<WeaponMgr>().updateWeapon();
								
								PopupWindowData data = new PopupWindowData(3);
								data.iWeaponID = weapon_id;
								PopupWindowHandler.getInstance().addWindow(data);
								
								bTutorial = true;
							});
						}
						break;

						case 10:
						{
							bTutorial = false;
							
							string text_1 = MenuString.loadText(22, 23);
							
							GameObject talk_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
							talk_object.transform.SetParent(this.transform);
							
							string[] talk_list = new string[] { text_1 };
							talk_object.GetComponent<Talk>().SetTalk(talk_list, delegate(Talk talk)
							{
								mTutorialHandler.setNextState();
								
								DataStoreHandler.save();
								
								// Here bTutorial reopens before the back action runs, unlike in
								// the focus steps.
								bTutorial = true;
								
								GameObject.Find("MainHandler").GetComponentInChildren<WeaponMgr>().onBackButtonClick();
								
								this.transform.SetAsLastSibling();
							});
						}
						break;

						case 15:
						{
							bTutorial = false;
							
							// A three-line talk with no button action; it only advances the state.
							string text_1 = MenuString.loadText(22, 24);
							string text_2 = MenuString.loadText(22, 25);
							string text_3 = MenuString.loadText(22, 26);
							
							GameObject talk_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
							talk_object.transform.SetParent(this.transform);
							
							string[] talk_list = new string[] { text_1, text_2, text_3 };
							talk_object.GetComponent<Talk>().SetTalk(talk_list, delegate(Talk talk)
							{
								mTutorialHandler.setNextState();
								
								DataStoreHandler.save();
								
								bTutorial = true;
							});
						}
						break;

						// Steps 16 and 17 lead from the boss button to the boss window's
						// YesButton.
						case 16:
						{
							// 보스 버튼
							target_object = GameObject.Find("BossButton");
							if (target_object != null)
							{
								bTutorial = false;
								
								GameObject focus_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.FOCUS));
								focus_object.transform.SetParent(this.transform);
								
								focus_object.GetComponent<Focus>().SetTarget(target_object.transform, 2.0f, delegate(Focus focus)
								{
									mTutorialHandler.setNextState();
									
									DataStoreHandler.save();
									
									GameObject.Find("MainHandler").GetComponentInChildren<MainMenuMgr>().onBossButtonClick();
									
									this.transform.SetAsLastSibling();
									
									bTutorial = true;
								});
							}
						}
						break;

						case 17:
						{
							// This step waits until a BossWindowMgr exists under MainHandler and a
							// YesButton is on screen.
							BossWindowMgr mBossWindowMgr = GameObject.Find("MainHandler").GetComponentInChildren<BossWindowMgr>();
							if (mBossWindowMgr != null)
							{
								// 네
								target_object = GameObject.Find("YesButton");
								if (target_object != null)
								{
									bTutorial = false;
									
									GameObject focus_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.FOCUS));
									focus_object.transform.SetParent(this.transform);
									
									focus_object.GetComponent<Focus>().SetTarget(target_object.transform, 3.0f, delegate(Focus focus)
									{
										mTutorialHandler.setNextState();
										
										// Three MED_KIT and three ARMOUR items are added and saved
										// before the boss game starts.
										GlobalData.getItemData().plusItemValue((int)PrefabManager.ITEM.MED_KIT, 3);
										GlobalData.getItemData().plusItemValue((int)PrefabManager.ITEM.ARMOUR, 3);
										
										DataStoreHandler.save();
										
										GameObject.Find("MainHandler").GetComponent<MainHandlerMgr>().startStageGame(GameDefine.GAMETYPE.BOSS, 0, 0, false);
										
										this.transform.SetAsLastSibling();
										
										bTutorial = true;
									});
								}
							}
						}
						break;

						case 19:
						{
							bTutorial = false;
							
							string text_1 = null;
							// The opening line depends on whether the boss handler reports a boss
							// at the current time.
							if(!GlobalData.getBossHandler().isBoss(Times.getNowTime()))
							{
								text_1 = MenuString.loadText(22, 27);
							}
							else
							{
								text_1 = MenuString.loadText(22, 28);
							}
							
							string text_2 = MenuString.loadText(22, 29);
							string text_3 = MenuString.loadText(22, 10);
							
							GameObject talk_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
							talk_object.transform.SetParent(this.transform);
							
							string[] talk_list = new string[] { text_1, text_2, text_3 };
							talk_object.GetComponent<Talk>().SetTalk(talk_list, delegate(Talk talk)
							{
								mTutorialHandler.setNextState();
								
								DataStoreHandler.save();
									
								bTutorial = true;
								
								// After the last step, the tutorial-finished hook runs and this
								// page destroys itself, which ends all further Update calls.
								if (mTutorialHandler.isTutorialEnd())
								{
									MainMenuPopupWindowScheduler.doFinishTutorial();

									Object.Destroy(this.gameObject);
								}
							});
						}
						break;
					}
				}
			} // 튜토리얼

			else if (iTutorialType == TUTORIAL_TYPE.CARD)
			{
				// The flag set in the callback keeps this branch from firing again. If the flag is
				// already set, the page is never destroyed and simply stays idle.
				if (!mTutorialHandler.getTutorialCard())
				{
					bTutorial = false;
					
					string text_1 = MenuString.loadText(22, 11);
					string text_2 = MenuString.loadText(22, 12);
					string text_3 = MenuString.loadText(22, 13);
					string text_4 = MenuString.loadText(22, 14);
					
					GameObject talk_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
					talk_object.transform.SetParent(this.transform);
					
					string[] talk_list = new string[] { text_1, text_2, text_3, text_4 };
					talk_object.GetComponent<Talk>().SetTalk(talk_list, delegate(Talk talk)
					{
						mTutorialHandler.setTutorialCard(true);
						
						DataStoreHandler.save();
						
						bTutorial = true;
						
						Object.Destroy(this.gameObject);
					});
				}
			} // 카드 튜토리얼

			else if (iTutorialType == TUTORIAL_TYPE.SURVIVAL)
			{
				// Same one-dialog pattern as the card tutorial, keyed on the survival flag.
				if (!mTutorialHandler.getTutorialSurvival())
				{
					bTutorial = false;
					
					string text_1 = MenuString.loadText(22, 30);
					string text_2 = MenuString.loadText(22, 31);
					
					GameObject talk_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
					talk_object.transform.SetParent(this.transform);
					
					string[] talk_list = new string[] { text_1, text_2 };
					talk_object.GetComponent<Talk>().SetTalk(talk_list, delegate(Talk talk)
					{
						mTutorialHandler.setTutorialSurvival(true);
						
						DataStoreHandler.save();
						
						bTutorial = true;
						
						Object.Destroy(this.gameObject);
					});
				}
			} // 서바이벌 튜토리얼

			else if (iTutorialType == TUTORIAL_TYPE.PVP)
			{
				// Same pattern again for PvP, keyed on its own flag.
				if (!mTutorialHandler.getTutorialPvP())
				{
					bTutorial = false;
					
					string text_1 = MenuString.loadText(22, 32);
					string text_2 = MenuString.loadText(22, 33);
					
					GameObject talk_object = Object.Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
					talk_object.transform.SetParent(this.transform);
					
					string[] talk_list = new string[] { text_1, text_2 };
					talk_object.GetComponent<Talk>().SetTalk(talk_list, delegate(Talk talk)
					{
						mTutorialHandler.setTutorialPvP(true);
						
						DataStoreHandler.save();
						
						bTutorial = true;
						
						Object.Destroy(this.gameObject);
					});
				}
			} // PvP 튜토리얼
		}
	}
}
