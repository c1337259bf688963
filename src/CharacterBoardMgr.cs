/*
 * Shows a spinning player model holding one of the equipped weapons, and lets the user cycle
 * weapons with buttons or a horizontal swipe. setPlayer builds the model and calls setShow, which
 * calls setWeaponState. That method reads the index, weapon ID and equipped count from the weapon
 * save data, and redoes only the work whose value changed, using the paired previous-value fields.
 * moveLeft and moveRight slide the current model out and slide in a fresh one already wearing the
 * next or previous weapon; the tween's end callback makes it mCurrentPlayer. Update keeps the
 * label's level-up or repair countdown current.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CharacterBoardMgr : ViewController, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	/// <summary>
	/// Template cloned for every model shown; setPlayer and each slide instantiate a new copy under
	/// this transform.
	/// </summary>
	[SerializeField] private ViewController PlayerRectPrefab;
	[SerializeField] private Text WeaponNameLabel;
	[SerializeField] private WeaponDotMgr WeaponDot;
	[SerializeField] private GameObject WaitImage;

	/// <summary>
	/// Model on display; it is replaced when a slide finishes and destroyed before each new
	/// setPlayer builds another.
	/// </summary>
	private ViewController	mCurrentPlayer;
	private PrefabManager.PLAYER iPlayerID;
	private PrefabManager.WEAPON iWeaponID;
	/// <summary>
	/// Each iPrev field holds the value from before the latest update, so setWeaponState can
	/// compare and skip re-equipping, renaming or redrawing dots when nothing changed.
	/// </summary>
	private PrefabManager.WEAPON iPrevWeaponID;
	/// <summary>
	/// Position in the equipped-weapon order; the slide methods keep it within 0 to equipped count
	/// minus 1 by wrapping.
	/// </summary>
	private int		iWeaponIndex;
	private int		iPrevWeaponIndex;
	private int		iWeaponCount;
	private int		iPrevWeaponCount;

	private Vector2 startPosition;
	private Vector2 prevPosition;
	private Vector2 draggingOffset = new Vector2(4f, 0f);

	/// <summary>
	/// Layout offsets of a freshly built model, saved so setShow(true) can put it back after
	/// setShow(false) pushed it away.
	/// </summary>
	private Vector2 player_offsetMin;
	private Vector2 player_offsetMax;
	/// <summary>
	/// True while a slide tween runs; moveLeft and moveRight return at once while it is set, so
	/// only one slide runs at a time.
	/// </summary>
	private bool bMoving;

	public void setPlayer(PrefabManager.PLAYER player_id)
	{
		iPlayerID	= player_id;

		if (mCurrentPlayer != null)
			Destroy(mCurrentPlayer.gameObject);
		// The old model is destroyed first, so only one model sits under the board after a player
		// change.
		mCurrentPlayer = Instantiate(PlayerRectPrefab, transform);
		mCurrentPlayer.gameObject.SetActive(true);
		mCurrentPlayer.GetComponent<PlayerRectMgr>().setPlayer(iPlayerID);

		player_offsetMin = mCurrentPlayer.CachedRectTransform.offsetMin;
		player_offsetMax = mCurrentPlayer.CachedRectTransform.offsetMax;

		// Setting -1 and NONE first makes setWeaponIndex and setWeaponIDByIndex record them as the
		// previous values, so the first setWeaponState always refreshes the select dot and equips
		// the new model.
		iWeaponIndex = -1;
		iWeaponID = PrefabManager.WEAPON.NONE;
		setWeaponIndex(0);

		setShow(true);
	}

	/// <summary>
	/// Hiding sets the board's CanvasGroup alpha to 0 and moves the model's rect 10000 units up by
	/// setting the y of both offsets, leaving x at 0. Showing restores the saved offsets and
	/// refreshes the weapon state.
	/// </summary>
	public void setShow(bool state)
	{
		Vector3 new_offsetMin	= new Vector3();
		Vector3 new_offsetMax	= new Vector3();
		if (state == false)
		{
			this.GetComponent<CanvasGroup>().alpha = 0f;

			new_offsetMin.y = 10000f;
			new_offsetMax.y = 10000f;
		}
		else
		{
			this.GetComponent<CanvasGroup>().alpha = 1f;

			new_offsetMin	= player_offsetMin;
			new_offsetMax	= player_offsetMax;
		}
		mCurrentPlayer.CachedRectTransform.offsetMin = new_offsetMin;
		mCurrentPlayer.CachedRectTransform.offsetMax = new_offsetMax;

		Log.Print("iPrevWeaponID = " + iPrevWeaponID + ", iWeaponID = " + iWeaponID);
		if (state == true)
			setWeaponState();
	}
	
	/// <summary>
	/// Re-reads the weapon ID for the current index and the equipped count, then updates the wait
	/// image. The model is re-equipped and the label rewritten only when the ID changed. The dot
	/// row is rebuilt when the count changed, and the select dot is re-marked when either the index
	/// or the count changed.
	/// </summary>
	public void setWeaponState()
	{
		setWeaponIDByIndex();

		setWeaponCount();
		setWaitImage();
		if (iWeaponID != iPrevWeaponID)
		{
			setCurrentPlayer();

			setWeaponName();
		}
		bool isRefreshDot = false;
		if (iWeaponCount != iPrevWeaponCount)
		{
			isRefreshDot = true;
			WeaponDot.set(iWeaponCount);
		}
		if (iWeaponIndex != iPrevWeaponIndex || isRefreshDot == true)
			setWeaponSelectDot();
	}
	
	public void setCurrentPlayer()
	{
		setWeaponByEquipIndex(mCurrentPlayer);
	}
	
	/// <summary>
	/// Equips the weapon held in iWeaponID, so callers must update the ID first, as the slide
	/// methods do through setNextWeaponIndex and setPrevWeaponIndex.
	/// </summary>
	public void setWeaponByEquipIndex(ViewController player_view)
	{
		player_view.GetComponent<PlayerRectMgr>().equipWeapon(iWeaponID);
	}
	
	public void setWeaponIndex(int index)
	{
		iPrevWeaponIndex = iWeaponIndex;
		iWeaponIndex = index;
	}
	
	/// <summary>
	/// Steps forward with wrap-around: with 3 equipped weapons, index 2 becomes 0. It then
	/// refreshes iWeaponID, which moves the old ID into iPrevWeaponID.
	/// </summary>
	public void setNextWeaponIndex()
	{
		iPrevWeaponIndex = iWeaponIndex;

		WeaponSaveData weapon_handler = GlobalData.getWeaponHandler();

		iWeaponIndex ++;
		if (iWeaponIndex >= weapon_handler.getEquipWeaponCount())
			iWeaponIndex = 0;

		setWeaponIDByIndex ();
	}
	
	/// <summary>
	/// Steps backward with wrap-around: with 3 equipped weapons, index 0 becomes 2.
	/// </summary>
	public void setPrevWeaponIndex()
	{
		iPrevWeaponIndex = iWeaponIndex;
		
		WeaponSaveData weapon_handler = GlobalData.getWeaponHandler();
		
		iWeaponIndex --;
		if (iWeaponIndex < 0)
			iWeaponIndex = weapon_handler.getEquipWeaponCount() - 1;

		setWeaponIDByIndex ();
	}
	
	/// <summary>
	/// Maps the index through the save data's equip order to a weapon ID, keeping the old ID for
	/// comparison.
	/// </summary>
	public void setWeaponIDByIndex()
	{
		iPrevWeaponID = iWeaponID;

		WeaponSaveData weapon_handler = GlobalData.getWeaponHandler();
		iWeaponID = weapon_handler.getWeaponIDByOrderIndex(iWeaponIndex);
	}

	public void setWeaponCount()
	{
		iPrevWeaponCount = iWeaponCount;
		
		WeaponSaveData weapon_handler = GlobalData.getWeaponHandler();
		iWeaponCount = weapon_handler.getEquipWeaponCount();
	}
	
	/// <summary>
	/// Builds the label from the weapon's name and type, plus at most one timer line.
	/// </summary>
	public void setWeaponName()
	{
		string weapon_name = string.Format("<color=#5ed8dd>{0}</color><color=#e1cd45> ({1})</color>", Weapon.GetWeaponName(iWeaponID), Weapon.GetWeaponTypeName(iWeaponID));

		string status_text = null;
		// status
		WeaponSaveData weapon_handler = GlobalData.getWeaponHandler();
		if (weapon_handler != null)
		{
			WeaponDataUnit unitData = weapon_handler.getWeaponDataByID(iWeaponID);
			long left_levelup_time = 0;
			long left_repair_time = 0;
			if (unitData.isDoingLevelUp() == true)
				left_levelup_time = unitData.getLevelUpEndTime() - Times.getNowTime();
			if (unitData.isRepairing() == true)
				left_repair_time = unitData.getRepairEndTime() - Times.getNowTime();
			
			// Only one timer line is shown, the one ending sooner. Example: 100 left on level-up
			// and 50 left on repair fails the first test, so the repair line is shown; 40 left on
			// level-up with no repair shows the level-up line.
			if (left_levelup_time > 0)
			{
				if (left_levelup_time < left_repair_time || left_repair_time == 0)
				{
					status_text = string.Format("\n<color=#00ff00ff>Level Up After {0}</color>", StaticTools.getTimeString(left_levelup_time));
				}
				else if (left_repair_time > 0)
				{
					if (left_repair_time <= left_levelup_time || left_levelup_time == 0)
					{
						status_text = string.Format("\n<color=#ff0000ff>Repair Finish After {0}</color>", StaticTools.getTimeString(left_repair_time));
					}
				}
			}
			else
			{
				// With no level-up time left, the repair line is shown when repair time remains
				// and the level-up time is exactly zero.
				if (left_repair_time > 0)
				{
					if (left_repair_time < left_levelup_time || left_levelup_time == 0)
					{
						status_text = string.Format("\n<color=#ff0000ff>Repair Finish After {0}</color>", StaticTools.getTimeString(left_repair_time));
					}
				}
			}
		}

		// status_text stays null when no timer applies, and concatenating null adds nothing, so
		// only the name is shown.
		WeaponNameLabel.text = weapon_name + status_text;
	}

	public void setWeaponSelectDot()
	{
		Log.Print ("setWeaponSelectDot()");
		WeaponDot.setSelectDotActive(iWeaponIndex);
	}
	
	public void onLeftButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		
		moveLeft();
	}
	
	public void onRightButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		
		moveRight();
	}
	
	/// <summary>
	/// Advances to the next weapon. The current model slides left off the board over 0.3 seconds
	/// and then deactivates. A new model wearing the next weapon starts one board width to the
	/// right and slides to x 0.
	/// </summary>
	public void moveLeft()
	{
		if (bMoving == true)
			return;

		setMoving(true);

		// 현재꺼
		Vector2 end_position = mCurrentPlayer.CachedRectTransform.anchoredPosition;
		end_position.x = -CachedRectTransform.rect.width;
		mCurrentPlayer.CachedRectTransform.MoveTo(end_position, 0.3f, 0, iTween.EaseType.easeOutSine, () => {mCurrentPlayer.gameObject.SetActive(false);});

		ViewController right_player = Instantiate(PlayerRectPrefab, transform);
		right_player.gameObject.SetActive(true);
		right_player.GetComponent<PlayerRectMgr>().setPlayer(iPlayerID);

		// The index and ID change here, before the tween ends, so the incoming model is equipped
		// right away.
		setNextWeaponIndex();
		setWeaponByEquipIndex(right_player);

		Vector2 def_pos = right_player.CachedRectTransform.anchoredPosition;
		right_player.CachedRectTransform.anchoredPosition = new Vector2 (CachedRectTransform.rect.width, def_pos.y);
		def_pos.x = 0;
		// On arrival the sliding flag clears, the old model is destroyed and the new one becomes
		// current; the label, select dot and wait image then follow the new weapon.
		right_player.CachedRectTransform.MoveTo(def_pos, 0.3f, 0, iTween.EaseType.easeOutSine, ()=> { 
			// on end.
			setMoving(false);
			Destroy(mCurrentPlayer.gameObject);
			mCurrentPlayer = right_player;

			setWeaponName();
			setWeaponSelectDot();
			setWaitImage();
		});
	}
	
	/// <summary>
	/// Mirror of moveLeft: the current model exits to the right, and a new one wearing the previous
	/// weapon enters from the left.
	/// </summary>
	public void moveRight()
	{
		if (bMoving == true)
			return;
		
		setMoving(true);
		
		// 현재꺼
		Vector2 end_position = mCurrentPlayer.CachedRectTransform.anchoredPosition;
		end_position.x = CachedRectTransform.rect.width;
		mCurrentPlayer.CachedRectTransform.MoveTo(end_position, 0.3f, 0, iTween.EaseType.easeOutSine, () => {mCurrentPlayer.gameObject.SetActive(false);});
		
		ViewController left_player = Instantiate(PlayerRectPrefab, transform);
		left_player.gameObject.SetActive(true);
		left_player.GetComponent<PlayerRectMgr>().setPlayer(iPlayerID);
		
		setPrevWeaponIndex();
		setWeaponByEquipIndex(left_player);
		
		Vector2 def_pos = left_player.CachedRectTransform.anchoredPosition;
		left_player.CachedRectTransform.anchoredPosition = new Vector2 (- CachedRectTransform.rect.width, def_pos.y);
		def_pos.x = 0;
		left_player.CachedRectTransform.MoveTo(def_pos, 0.3f, 0, iTween.EaseType.easeOutSine, ()=> { 
			// on end.
			setMoving(false);
			Destroy(mCurrentPlayer.gameObject);
			mCurrentPlayer = left_player;

			setWeaponName();
			setWeaponSelectDot();
			setWaitImage();
		});
	}

	private void setMoving(bool isMoving)
	{
		bMoving = isMoving;
	}

	/// <summary>
	/// Rewrites the label every frame while the shown weapon is levelling up or repairing, so the
	/// countdown text stays current.
	/// </summary>
	void Update()
	{
		WeaponSaveData weapon_handler = GlobalData.getWeaponHandler();
		if (weapon_handler != null)
		{
			WeaponDataUnit unitData = weapon_handler.getWeaponDataByID(iWeaponID);
			if (unitData != null)
			{
				if (unitData.isDoingLevelUp() == true || unitData.isRepairing() == true)
				{
					setWeaponName();
				}
			}
		}
	}

	//###########################################################################################
	// DRAG
	//###########################################################################################
	public void OnBeginDrag(PointerEventData pointerEventData)
	{
		// While a slide runs, the start and previous points keep their old values.
		if (bMoving == true)
			return;

		startPosition = pointerEventData.position;
		prevPosition = pointerEventData.position;
	}

	/// <summary>
	/// Nudges the model 0.1 units along x toward the pointer on every drag event, however far the
	/// pointer moved.
	/// </summary>
	public void OnDrag(PointerEventData pointerEventData)
	{
		Vector3 move_position;
		if (pointerEventData.position.x > prevPosition.x)
			move_position = new Vector3(0.1f, 0, 0);
		else
			move_position = new Vector3(-0.1f, 0, 0);
		mCurrentPlayer.transform.Translate(move_position);

		prevPosition = pointerEventData.position;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// A swipe ending left of its start advances to the next weapon. Any other end, including
		// no horizontal change, steps back. moveLeft and moveRight ignore the swipe while a slide
		// runs.
		if (startPosition.x > eventData.position.x)
			this.moveLeft();
		else
			this.moveRight();
	}

	/// <summary>
	/// Shows the wait image while the shown weapon is levelling up or repairing, and hides it
	/// otherwise. With no image assigned, or no data for the ID, nothing changes.
	/// </summary>
	public void setWaitImage()
	{
		if (WaitImage != null)
		{
			WeaponDataUnit unitData = GlobalData.getWeaponHandler().getWeaponDataByID(iWeaponID);
			
			Log.Print("setWaitImage() iWeaponID = " + (iWeaponID) + ", " + (unitData != null && unitData.isDoingLevelUp()));

			if (unitData != null)
			{
				if (unitData.isDoingLevelUp() == true || unitData.isRepairing() == true)
				{
					WaitImage.SetActive(true);
				}
				else
				{
					WaitImage.SetActive(false);
				}
			}
		}
	}
}
