/*
 * Runs one combat session as a scene-wide singleton. Awake picks a stage scene and loads it
 * additively. FixedUpdate polls until that stage's root object exists, then Init and StartGame
 * spawn the player from GameStartData, build the StageWaves sequence and enter a frame-counted
 * state machine (PLAY, SUPPLY, BOSS_APPEAR). Enemies, props, sparks and effects are parented under
 * this object, so the per-step child scans rebuild the enemy and prop lists that explosions,
 * targeting, scoring and wave checks read. Game-over, clear, continue and menu callbacks switch UI
 * panels, update GameResultData and global currencies, and leave through Exit. Scan-line, tint and
 * post-process values are pushed into shared materials and the main camera every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameProcess : MonoBehaviour
{
	/// <summary>
	/// Explosion skips the floating damage label when damage equals exactly this value. Grenade
	/// uses it as power in test mode and in the first-stage tutorial case.
	/// </summary>
	public const float MAX_DAMAGE = 100000000f;

	/// <summary>
	/// The scan sweep runs while mScanLineZ is below this limit, and RefreshShader chooses the scan
	/// shader by the same test. Starting from -5 and adding 0.3 per unpaused fixed step, the line
	/// reaches 50 after 184 steps, since (50 + 5) / 0.3 ≈ 183.3.
	/// </summary>
	private const int SCAN_LINE_Z_MAX = 50;
	/// <summary>
	/// GameOver sets the continue price to this base plus 100 per continue already used, giving
	/// 200, 300 and then 400. After three continues no continue layout is offered.
	/// </summary>
	private const int CONTINUE_PRICE_BASE = 200;
	/// <summary>
	/// This is the base scale for present cards. Pause scales the cards to zero and then restores
	/// them to this value on each axis.
	/// </summary>
	private const float PRESENT_CARD_SCALE = 1.5f;

	// 좀비 섬멸 판정 상수
	private const float RANK_CUTLINE_C = 0.2f;
	/// <summary>
	/// GetRank uses these cutlines as ascending thresholds: D below 0.2, C below 0.5, B below 1, A
	/// below 2, and S at 2 or above. TOP (4) is the most mRankScore can hold.
	/// </summary>
	private const float RANK_CUTLINE_B = 0.5f;
	private const float RANK_CUTLINE_A = 1f;
	private const float RANK_CUTLINE_S = 2f;
	private const float RANK_CUTLINE_TOP = 4f;

	// 싱글톤
	private static GameProcess sGP;
	/// <summary>
	/// This flag is static so that AddGameObject and AddUI calls arriving after OnDestroy return
	/// null instead of parenting to a destroyed object. Awake clears it again for the next session.
	/// </summary>
	private static bool sIsDestroyed = false;

	// 종속객체
	public static GameProcess GetInstance()
	{
		// Awake sets sGP. OnDestroy leaves it assigned and only raises sIsDestroyed.
		return sGP;
	}

	// 생성여부
	private bool mInit = false;

	// 스테이지이름
	private string mStageName;
	/// <summary>
	/// Created in StartGame and null before that. The PLAY branch of FixedUpdate checks it for null
	/// before running waves.
	/// </summary>
	private StageWaves mStageWaves = null;

	/// <summary>
	/// FixedUpdate overwrites the serialized value with the result of GameObject.Find(mStageName).
	/// The object's position then serves as the stage center for barrels, grenades, sparks and the
	/// bullet-time tail effect.
	/// </summary>
	[SerializeField]
	private GameObject mStage = null;

	[SerializeField]
	private Aim mAim = null;
	/// <summary>
	/// Carries one hit to Enemy.Damage, Prop.Damage and AddScore. Prop hits pass a null mEnemy, and
	/// AddScore dereferences mEnemy, so only enemy hits may be scored.
	/// </summary>
	public class AttackInfo
	{
		public float mFinalPower = 0.0f;
		public Player mAttacker = null;
		public Enemy mEnemy = null;
		public PrefabManager.WEAPON mWeaponIdx = PrefabManager.WEAPON.NONE;
		public Enemy.COLLISION_PART mCollisionPart = default(Enemy.COLLISION_PART);
		public bool mCritical = false;
		public AttackInfo(float finalPower, Player attacker, Enemy enemy, PrefabManager.WEAPON weaponIdx, Enemy.COLLISION_PART collisionPart, bool critical)
		{
			this.mFinalPower = finalPower;
			this.mAttacker = attacker;
			this.mEnemy = enemy;
			this.mWeaponIdx = weaponIdx;
			this.mCollisionPart = collisionPart;
			this.mCritical = critical;
		}
	}
	[SerializeField]
	private WeaponInfo mWeaponInfo = null;
	[SerializeField]
	private PlayerInfo mPlayerInfo = null;
	[SerializeField]
	private WaveInfo mWaveInfo = null;
	[SerializeField]
	private EnemyCountInfo mEnemyCountInfo = null;

	[SerializeField]
	private GrenadeButton mGrenadeButton = null;
	[SerializeField]
	private BulletTimeButton mBulletTimeButton = null;
	[SerializeField]
	private ReloadButton mReloadButton = null;
	[SerializeField]
	private ChangeButton mChangeButton = null;

	[SerializeField]
	private ShieldCount mShieldCount = null;

	[SerializeField]
	private GameObject mCanvas = null;

	[SerializeField]
	private MainUI mMainUI = null;
	[SerializeField]
	private GameOver mGameOver = null;
	[SerializeField]
	private GameResult mGameResult = null;
	[SerializeField]
	private GameMenu mGameMenu = null;

	/// <summary>
	/// SetGameState resets mGameStateFrame to 0, and FixedUpdate increments it once per unpaused
	/// step. The frame count therefore measures unpaused fixed steps spent in the current state.
	/// </summary>
	private GAMESTATE mGameState;
	/// <summary>
	/// True while the game menu is open. OnApplicationPause returns early in that case, so
	/// returning from the home screen does not unpause the game underneath the menu.
	/// </summary>
	private bool mIsGameMenu = false;
	/// <summary>
	/// Set once the reward video callback has run. Exit then skips the interstitial ad.
	/// </summary>
	private bool mIsShowedResultAd = false;
	public enum GAMESTATE
	{
		WAIT = 0,
		PLAY = 1,
		SUPPLY = 2,
		BOSS_APPEAR = 3,
	}
	private int mGameStateFrame;

	private GameObject mPlayer;
	private Player mPlayerScript;
	private GameObject mMainCamera;
	private BulletTimeShot mBulletTimeShot;
	private Transform mPlayerPoint;

	/// <summary>
	/// Both arrays are rebuilt from the children at the start of every FixedUpdate. Between
	/// rebuilds an entry can refer to a destroyed object, which is why DestroyAllEnemys tests each
	/// entry for null.
	/// </summary>
	private Enemy[] mEnemyList;
	private Prop[] mPropList;

	[SerializeField]
	private Tutorial mTutorial = null;

	[SerializeField]
	private Image mGroggyEffect = null;

	[SerializeField]
	private GameObject mShieldEffect = null;

	[SerializeField]
	private HeadshotMessage mHeadshotMessage = null;

	[SerializeField]
	private WaveMessage mWaveMessage = null;

	[SerializeField]
	private GameObject mDebugUI = null;

	/// <summary>
	/// Awake sets this when GameStartData was never initialised. In test mode the stage is chosen
	/// at random, grenades deal MAX_DAMAGE, each cleared wave yields at least one supply card, the
	/// result screen's close button restarts the game, and the main-menu confirm does not leave.
	/// </summary>
	private bool mTestMode = false;
	private bool mTutorialEnd = false;

	/// <summary>
	/// While the sweep is active, FixedUpdate writes mScanLineZ and mScanDarkness into _ScanLineZ
	/// and _ScanLineDarkness on every shared material.
	/// </summary>
	private float mScanLineZ = 0.0f;
	private Color mScanDarkness = Color.white;

	private bool mPause = false;

	/*********************
	 * 
	 *  게임 시작.
	 * 
	 *********************/
	void Awake()
	{
		// Unity ignores targetFrameRate while vSyncCount is above zero, so vSync is turned off
		// first for the 60 fps cap to apply.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
        sGP = this;
		sIsDestroyed = false;
		ChargeData.init();
		GameResultData.Init();
		if(GlobalData.getMissionHandler() != null)
		{
			GlobalData.getMissionHandler().SetMissionCompleteParent(mCanvas.transform);
		}

		ProgressManager.SetProgressBar(mCanvas.transform);

		// 테스트 모드.
		mTestMode = false;
		// When no menu has filled GameStartData, a default loadout is built: PLAYER_1 stats at
		// level 1, stamina fixed at 3000, no grenades, 3 bullet times and 3 shields, plus five
		// weapons at level 9.
		if (GameStartData.mInit == false)
		{
			GlobalData.Init();

			mTestMode = true;
			GameStartData.mDebugMode = false;
			GameStartData.mMenuSceneName = null;
			GameStartData.mAreaIndex = 0;
			GameStartData.mStageIndex = 0;
			GameStartData.mGameType = GameDefine.GAMETYPE.SURVIVAL;
			GameStartData.mBossLevel = 10;
			GameStartData.mStageLosingStreak = 0;
			GameStartData.mStagePlayCount = 0;
			GameStartData.mCard = new GameStartDataCard();

			Player player = PrefabManager.GetInstance().GetPlayerPrefab(PrefabManager.PLAYER.PLAYER_1).GetComponent<Player>();
			int playerLevel = 1;
			// The trailing arguments are the grenade, bullet-time and shield counts, in that
			// order. StartGame later passes them to Player.Init as BombCount, BulletCount and
			// ShieldCount.
			GameStartData.mPlayer = new GameStartDataPlayer("name", player.GetPlayerIdx(), player.GetStat_Attack(playerLevel), player.GetStat_Defense(playerLevel), 3000f, player.GetStat_Recovery(playerLevel), player.GetStat_Resistance(playerLevel), player.GetStat_Critial(playerLevel), player.GetStat_Pierce(playerLevel), player.GetStat_ExpUp(playerLevel), player.GetStat_ScoreUp(playerLevel), 0/*grenade*/, 3/*bulletTime*/, 3/*shield*/);
			// There are five slots, and the switch maps each slot index to a weapon. StartGame
			// equips slot 0 (K_9) first.
			GameStartData.mWeapon = new GameStartDataWeapon[5];
			for (int i = 0; i < GameStartData.mWeapon.Length; i++)
			{
				PrefabManager.WEAPON weaponIdx = PrefabManager.WEAPON.NONE;
				switch (i)
				{
					case 0:
						weaponIdx = PrefabManager.WEAPON.K_9;
						break;
					case 1:
						weaponIdx = PrefabManager.WEAPON.P90;
						break;
					case 2:
						weaponIdx = PrefabManager.WEAPON.M4_SUPER_90;
						break;
					case 3:
						weaponIdx = PrefabManager.WEAPON.RPG_7;
						break;
					case 4:
						weaponIdx = PrefabManager.WEAPON.M134;
						break;
				}
				Weapon weapon = PrefabManager.GetInstance().GetWeaponPrefab(weaponIdx).GetComponent<Weapon>();
				int weaponLevel = 9;
				// The final argument 1 is the value StartGame later passes to AddWeaponData as
				// Durability.
				GameStartData.mWeapon[i] = new GameStartDataWeapon(weapon.GetWeaponIdx(), weapon.GetStat_Attack(weaponLevel), weapon.GetStat_Cooldown(weaponLevel), weapon.GetStat_Magazine(weaponLevel), weapon.GetStat_Reload(weaponLevel), weapon.GetStat_Bullet(weaponLevel), weapon.GetStat_Critical(weaponLevel), weapon.GetStat_Pierce(weaponLevel), weapon.GetStat_Accuracy(weaponLevel), weapon.GetStat_Multishot(weaponLevel), 1);

			}
		}


		// Init cannot run yet because the additive stage scene is not loaded in this frame.
		// FixedUpdate sets the flag through Init once the stage root can be found.
		mInit = false;
		if (mTestMode)
		{
			// Test mode picks the stage at random. The int overload of Random.Range excludes its
			// maximum, so Range(0, 2) gives Stage1 or Stage2 for boss games, and Range(0, 3) gives
			// Stage1 to Stage3 otherwise.
			if (GameStartData.mGameType == GameDefine.GAMETYPE.BOSS)
			{
				mStageName = "Stage" + (1 + UnityEngine.Random.Range(0, 2));
			}
			else
			{
				mStageName = "Stage" + (1 + UnityEngine.Random.Range(0, 3));
			}
		}
		else
		{
			// STAGE games cycle the area through three scenes and every other type through two.
			// For example, area 4 gives 4 % 3 = 1, so "Stage2" for STAGE, and 4 % 2 = 0, so
			// "Stage1" otherwise.
			if (GameStartData.mGameType == GameDefine.GAMETYPE.STAGE)
			{
				mStageName = "Stage" + (1 + (GameStartData.mAreaIndex % 3));
			}
			else
			{
				mStageName = "Stage" + (1 + (GameStartData.mAreaIndex % 2));
			}
		}

        // The scene name must match its root object's name, because FixedUpdate finds the loaded
        // stage with GameObject.Find(mStageName).
        SceneManager.LoadScene(mStageName, LoadSceneMode.Additive);
	}

	/// <summary>
	/// Called once from FixedUpdate after the stage root appears. It selects the result panel by
	/// game type, caches the camera, the BulletTimeShot and the "PlayerPoint" transform, and stores
	/// the canvas scaler for GetScreenRatio. It then starts play through StartGame, which needs
	/// mPlayerPoint and mMainCamera already set.
	/// </summary>
	public void Init()
	{
        mInit = true;

        // 클리어/실패 창 설정. 클리어 창은 스테이지에 따라 다르다.
        if (GameStartData.mGameType == GameDefine.GAMETYPE.STAGE)
		{
			// GetTransformInChildren also searches inactive objects, so the hidden result panels
			// can be found. STAGE games use "GameResult" and every other type uses
			// "GameResult_Simple".
			mGameResult = GetTransformInChildren(mCanvas, "GameResult").gameObject.GetComponent<GameResult>();
		}
		else
		{
			mGameResult = GetTransformInChildren(mCanvas, "GameResult_Simple").gameObject.GetComponent<GameResult>();
		}

		mMainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		mBulletTimeShot = mMainCamera.GetComponentInChildren<BulletTimeShot>(true);
		mPlayerPoint = GameObject.Find("PlayerPoint").GetComponent<Transform>();

		// Stored in a static field so the static GetScreenRatio can read the canvas match setting.
		// Before this assignment the ratio falls back to height-only scaling.
		mCanvasScaler = mCanvas.GetComponent<CanvasScaler>();

		if (GameStartData.mDebugMode)
		{
			mDebugUI.SetActive(true);
		}
		else
		{
			mDebugUI.SetActive(false);
		}

		StartGame();
	}

	/*********************
	 * 
	 *  종료.
	 * 
	 *********************/
	void OnDestroy()
	{
		sIsDestroyed = true;
		// Arrows are children of the canvas rather than of this object, so they are cleaned up
		// explicitly here.
		DestroyAllArrow();
	}

	/// <summary>
	/// Finds the active Arrow components under the canvas, clears each arrow's enemy reference and
	/// then destroys it. Nothing happens if the canvas is null.
	/// </summary>
	public void DestroyAllArrow()
	{
		GameObject canvas = GetCanvas();
		if (canvas != null)
		{
			Arrow[] arrowList = canvas.GetComponentsInChildren<Arrow>();
			if (arrowList != null)
			{
				for (int i = 0; i < arrowList.Length; i++)
				{
					arrowList[i].SetEnemy(null);
					Destroy(arrowList[i].gameObject);
				}
			}
		}
	}

	/*********************
	 * 
	 *  일시정지.
	 * 
	 *********************/
	// 게임오버창 : 내가 죽으면 일시정지 설정이 파괴되므로, OnApplicationPause에서 체크한다.
	public void OnApplicationPause(bool pause)
    {
		// 게임메뉴 : pause가 관리하지 않는다.
		if (mIsGameMenu)
		{
			return;
		}

        // A home-screen pause during live play with the player alive opens the game menu instead of
        // a silent pause, unless the tutorial is running. A null player counts as HP 0.
        if ((mPlayerScript == null ? 0.0f : mPlayerScript.GetHp()) > 0.0f && pause && mPause == false && mGameState == GAMESTATE.PLAY && mGameResult.gameObject.activeSelf == false && mGameOver.gameObject.activeSelf == false)
		{
			// While the tutorial is still running, a home-screen pause falls through to a plain
			// Pause instead of opening the menu.
			if (GameStartData.mTutorial == false || mTutorialEnd == true)
			{
				OnPauseButtonDown();
				return;
			}
		}

		Pause(pause);
	}

	/// <summary>
	/// Sets the pause flag, which FixedUpdate, AddBulletTimeTailEffect and the scan sweep read. It
	/// also stops or resumes PauseableObject children and hides or restores every present card on
	/// the canvas.
	/// </summary>
	public void Pause(bool pause)
	{
		mPause = pause;
		CheckTimeScale();

		// 카드 일시정지.
		PresentCardMgr[] presentCardList = mCanvas.GetComponentsInChildren<PresentCardMgr>();
		if (presentCardList != null)
		{
			for (int i = 0; i < presentCardList.Length; i++)
			{
				if (pause)
				{
					// A zero scale hides a card without deactivating it, so the card still exists
					// and can be restored on resume.
					presentCardList[i].transform.localScale = Vector3.zero;
				}
				else
				{
					presentCardList[i].transform.localScale = new Vector3(PRESENT_CARD_SCALE, PRESENT_CARD_SCALE, PRESENT_CARD_SCALE);
				}
			}
		}
	}

	public bool IsPause()
	{
		return mPause;
	}

	// 화면 일시정지중 특정 객체들을 계속 움직이고 싶을 때, PauseableObject.cs 스크립트를 붙여준다.
	public void CheckTimeScale()
	{
		// 게임 객체의 PauseableObject.cs 는 조작하기
		if (mPause)
		{
			// GetComponentsInChildren without includeInactive finds only active PauseableObject
			// children of this object. Objects outside this hierarchy are not paused.
			PauseableObject[] list = GetComponentsInChildren<PauseableObject>();
			if (list != null)
			{
				for (int i = 0; i < list.Length; i++)
				{
					list[i].Pause();
				}
			}
		}
		else
		{
			PauseableObject[] list = GetComponentsInChildren<PauseableObject>();
			if (list != null)
			{
				for (int i = 0; i < list.Length; i++)
				{
					list[i].Resume();
				}
			}
		}
	}

	/*********************
	 * 
	 *  Update()
	 * 
	 *********************/
	void Update()
    {
		// Nothing runs until Init has created the player, because CheckPPE reads mPlayerScript.
		if (mInit == false)
		{
			return;
		}

		if (IsPause())
		{
			// While paused, the camera's effect list is cleared before CheckPPE adds the current
			// debuff effects again.
			MainCamera.GetInstance().ClearPPE();
		}

		CheckPPE();
	}

	/// <summary>
	/// For each active player debuff (damage, bleeding, poison, stun), reads the y of its
	/// effect-curve point as intensity and adds an overlay, ripple or blur effect. It then adds one
	/// shockwave effect per Shockwave child. Nothing is added if the MainCamera instance is
	/// missing.
	/// </summary>
	public void CheckPPE()
	{
		MainCamera mc = MainCamera.GetInstance();
		if (mc != null)
		{
			BuffDebuff bdDamage = mPlayerScript.GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_DAMAGE);
			if (bdDamage != null)
			{
				Vector3 damagePoint = bdDamage.GetEffectCurve().GetPoint();
				// Worked example: damage intensity 0.5 gives a tint halfway from black to (2.5,
				// 1.5, 1.5), which is (1.25, 0.75, 0.75), with strength 1.1 + 0.5 × 0.2 = 1.2.
				mc.AddPPE(new PostProcessEffect_Overlay(Color.Lerp(Color.black, new Color(2.5f, 1.5f, 1.5f), damagePoint.y), Color.black, 1.1f + damagePoint.y * 0.2f));
			}

			BuffDebuff bdBleeding = mPlayerScript.GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_BLEEDING);
			if (bdBleeding != null)
			{
				Vector3 bleedingPoint = bdBleeding.GetEffectCurve().GetPoint();
				mc.AddPPE(new PostProcessEffect_Overlay(Color.Lerp(Color.black, new Color(1f, 0f, 0f), bleedingPoint.y), Color.black, 1.05f + bleedingPoint.y * 0.15f));
			}

			BuffDebuff bdPoison = mPlayerScript.GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_POISON);
			if (bdPoison != null)
			{
				Vector3 poisonPoint = bdPoison.GetEffectCurve().GetPoint();
				// The ripple phase grows with the debuff's frame count at 0.001 per frame.
				mc.AddPPE(new PostProcessEffect_Ripple(Color.Lerp(Color.white, new Color(0.3f, 1f, 0.3f), poisonPoint.y), Color.black, 0.8f * poisonPoint.y, bdPoison.GetFrame() * 0.001f));
			}

			BuffDebuff bdStun = mPlayerScript.GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_STUN);
			if (bdStun != null)
			{
				Vector3 stunPoint = bdStun.GetEffectCurve().GetPoint();
				mc.AddPPE(new PostProcessEffect_Blur(Color.Lerp(Color.white, new Color(2.5f, 2.5f, 2.5f), stunPoint.y), Color.black, stunPoint.y * 30f));
			}

			Shockwave[] shockwaveList = GetComponentsInChildren<Shockwave>();
			if (shockwaveList != null)
			{
				for (int i = 0; i < shockwaveList.Length; i++)
				{
					mc.AddPPE(new PostProcessEffect_Shockwave(Color.white, Color.black, shockwaveList[i].GetSize(), shockwaveList[i].GetX(), shockwaveList[i].GetY()));
				}
			}
		}
	}

	/*********************
	 * 
	 *  FixedUpdate()
	 * 
	 *********************/
	void FixedUpdate () {
		// Polls each fixed step until the additively loaded stage root exists. Nothing else runs
		// before that.
		if (mInit == false)
		{
			mStage = GameObject.Find(mStageName);
			if (mStage != null)
			{
				Init();
			}
			else
			{
				return;
			}
		}

		// Rebuilding the lists here picks up enemies and props spawned or destroyed since the last
		// step. Everything below reads these arrays.
		mEnemyList = GetComponentsInChildren<Enemy>();
		mPropList = GetComponentsInChildren<Prop>();

        // 적 움직임 제한 거리 설정.
        // 보스는 고려하지 않기.
        if (mEnemyList != null)
		{
			// Both bounds start at 0, so the range always includes straight ahead. Example:
			// enemies at -30° and 50° give a rotation limit of (-40, 60). With no enemies the
			// limit is (-10, 10).
			float xMax = 0;
			float xMin = 0;
            for (int j = 0; j < mEnemyList.Length; j++)
            {
                float angle = Tools.Angle.GetAngle360(mMainCamera.transform.position.x, -mMainCamera.transform.position.z,
                    mEnemyList[j].transform.position.x, -mEnemyList[j].transform.position.z);
                // GetAngle360 returns 0–360, with z negated for both points. Folding values above
                // 180 into -180..180 lets min and max compare left against right.
                if (angle > 180) angle -= 360;
				if (xMin > angle)
				{
					xMin = angle;
				}
				if (xMax < angle)
				{
					xMax = angle;
				}
            }
			// The 10° margin lets the view turn slightly past the outermost enemy on either side.
			mPlayerScript.SetRotateYLimit(xMin - 10f, xMax + 10f);
		}

		if (mPause == false)
		{
            switch (mGameState)
            {
                case GAMESTATE.PLAY:
					// 튜토리얼 중에는 웨이브 비활성화.
					if (GameStartData.mTutorial == true && mTutorialEnd == false)
					{
					}
					else
					{
						// Waves run in PLAY only after the tutorial has ended, or when no tutorial
						// is active.
						if (mStageWaves != null)
						{
							Enemy bossEnemy = null;

							// StageWaves.Step is called only while fewer enemies are alive than
							// the regeneration count, so the spawn rate follows the number of
							// living enemies.
							int aliveEnemyCount = GetAliveEnemyCount();
							if (aliveEnemyCount < mStageWaves.GetRegenerationCount())
							{
								// With fewer than 4 enemies alive, the StageWaves frame counter is
								// reset before Step is called.
								if (aliveEnemyCount < 4)
								{
									mStageWaves.ResetFrame();
								}

								bossEnemy = mStageWaves.Step();
							}

							// 적이 모두 사라지면, 다음 웨이브.
							if (mStageWaves.GetLeftEnemyCount() == 0 && GetEnemyCount() == 0 && bossEnemy == null)
							{
								NextWave();
							}
						}
					}

					// 1스테이지 초보자용 이벤트.
					if (IsPause() == false && GameStartData.mTutorial == true && GameStartData.mStageIndex == 0 && mStageWaves.GetWaveIdx() == 1 && mPlayerScript.mStat_Grenade == 1 && GetAliveEnemyCount() >= 10)
					{
						// First-stage tutorial event, triggered on wave index 1 with exactly one
						// grenade and at least 10 living enemies. It pauses the game, shows text
						// 19, then focuses the grenade button. When the focus closes, it unpauses,
						// throws a grenade and restores control. The pause blocks the event from
						// firing again while the talk is open.
						Pause(true);
						GameObject talk = Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
						talk.transform.SetParent(mCanvas.transform);
						string[] talkList = new string[]
						{
							LoadText(19)
						};
						talk.GetComponent<Talk>().SetTalk(talkList, (Talk talk_window) =>
						{
							GameObject focus = Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.FOCUS));
							focus.transform.SetParent(mCanvas.transform);
							focus.GetComponent<Focus>().SetTarget(mGrenadeButton.transform, 2f, (Focus focus_window) =>
							{
								Pause(false);
								Grenade(true);
								mPlayerScript.SetControlable(true);
							});
						});
					}

					// 보스 이벤트.
					if (IsPause() == false && GameStartData.mGameType == GameDefine.GAMETYPE.BOSS && GameStartData.mTutorial == true && mPlayerScript.IsControlable() == true && mPlayerScript.mStat_BulletTime == 3)
					{
						// Boss tutorial event, triggered while all 3 bullet times remain and
						// control is enabled. It fires when the equipped weapon's remaining ammo
						// drops below 40% of its magazine stat, or HP falls below half. Example:
						// 11 of 30 is 0.367 and triggers it, while 12 of 30 is exactly 0.4 and
						// does not.
						WeaponData weaponData = mPlayerScript.GetEquipedWeaponData();
						// Negative mLeftBullet values fail the first test, so only the HP
						// condition can trigger the event for such weapons.
						if ((weaponData.mLeftBullet >= 0 && ((float) weaponData.mLeftBullet / weaponData.mStat_Bullet) < 0.4f) || mPlayerScript.GetHp() < mPlayerScript.mStat_Hp * 0.5f)
						{
							Pause(true);
							GameObject talk = Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.TALK));
							talk.transform.SetParent(mCanvas.transform);
							string[] talkList = new string[]
							{
								LoadText(20)
							};
							talk.GetComponent<Talk>().SetTalk(talkList, (Talk talk_window) =>
							{
								GameObject focus = Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.FOCUS));
								focus.transform.SetParent(mCanvas.transform);
								focus.GetComponent<Focus>().SetTarget(mBulletTimeButton.transform, 2f, (Focus focus_window) =>
								{
									Pause(false);
									BulletTime(true);
								});
							});
						}
					}
					break;
                case GAMESTATE.SUPPLY:
                {
                    // SUPPLY waits until frame 50 + 50 per card, which is 150 for two cards. It
                    // then plays each card's "Hide" trigger and destroys it 0.8 s later. Once no
                    // cards remain, the next step calls NextWave, which returns to PLAY and
                    // advances the wave.
                    var presentList = mCanvas.GetComponentsInChildren<PresentCardMgr>();
                    if (presentList != null)
                    {
                        if (presentList.Length == 0)
                        {
                            NextWave();
                        }
                        else if (mGameStateFrame == 50 + (presentList.Length * 50))
                        {
                            for (int i = 0; i < presentList.Length; i++)
                            {
                                presentList[i].GetComponent<Animator>().SetTrigger("Hide");
                                Destroy(presentList[i].gameObject, 0.8f);
                            }
                        }
                    }
                    else
                    {
                        NextWave();
                    }
                    break;
                }
                case GAMESTATE.BOSS_APPEAR:
					// The boss is spawned at frame 60 of BOSS_APPEAR, and control returns at frame
					// 200.
					if (mGameStateFrame == 60)
					{
						// Step must return the boss here, because its result is dereferenced
						// without a null check. A ZOMBIE_TANK is placed at the player's x and z =
						// 20, then leaps toward the stage center.
						Enemy boss = mStageWaves.Step();
						if (boss.GetEnemyIdx() == PrefabManager.ENEMY.ZOMBIE_TANK)
						{
							boss.transform.position = new Vector3(mPlayer.transform.position.x, 0, 20);
							boss.SetMotion(Character.MOTION.MOTION_TANK_LEAPATTACK);
							boss.SetTargetPosition(GetStageCenter());
							SoundManager.GetInstance().Play(SoundManager.SOUND.SHOUT);
						}
					}
					else if (mGameStateFrame == 200)
					{
						// Control and the main UI come back 140 unpaused steps after the boss
						// spawned.
						SetGameState(GAMESTATE.PLAY);
						mPlayerScript.SetControlable(true);
						mMainUI.gameObject.SetActive(true);
						mMainUI.Show();
					}
                    break;
            }
        }

        // 스캔라인.
        if (mScanLineZ < SCAN_LINE_Z_MAX)
		{
			// The sweep advances only while unpaused. The material values are still written each
			// step, so a paused sweep keeps its current look.
			if (mPause == false)
			{
				mScanLineZ += 0.3f;
			}

            Material[] materialList = MaterialManager.GetInstance().mMaterialList;
            if (materialList != null)
            {
				for (int i = 0; i < materialList.Length; i++)
				{
					var mat = materialList[i];
					mat.SetFloat("_ScanLineZ", mScanLineZ);
					mat.SetColor("_ScanLineDarkness", mScanDarkness);
				}
			}

			// On reaching the limit, ResetScanLine moves the line to 100 and lets RefreshShader
			// switch the materials away from the scan shader.
			if (mScanLineZ >= SCAN_LINE_Z_MAX)
			{
				ResetScanLine();
			}
		}

        // 실명.
        Color multiply = Color.white * mPlayerScript.GetBlindColorMultiply();

        // 총알이 잘보이게.
        if (mPlayerScript.IsBulletTime())
        {
            AddBulletTimeTailEffect();

            // Worked example: full bullet-time alpha 1 gives color 0, so the materials are
            // multiplied by (0, 0.4, 0.4), a cyan tint. Alpha 0 leaves the blind tint unchanged.
            float color = 1f - mPlayerScript.GetBulletTimeAlpha();
            multiply *= new Color(color, 0.4f + color * 0.6f, 0.4f + color * 0.6f);
        }

        // _Color is written to every shared material each step, so this blind and bullet-time tint
        // replaces any _Color set elsewhere.
        Material[] materialListColor = MaterialManager.GetInstance().mMaterialList;
		if (materialListColor != null)
		{
			for (int i = 0; i < materialListColor.Length; i++)
			{
				materialListColor[i].SetColor("_Color", multiply);
			}
		}

		if (mPause == false)
		{
			// The increment runs after the state switch. A state set during the switch is first
			// seen as frame 1 on the next step, while one set from outside FixedUpdate is first
			// seen as frame 0.
			mGameStateFrame++;
		}
    }

    private void LateUpdate()
    {
		// Android 뒤로가기 버튼.
		if (BackButtonMgr.Check() == false)
		{
			// Escape opens the menu only when BackButtonMgr.Check() returns false and the main
			// UI's CanvasGroup accepts raycasts.
			if (Input.GetKeyDown(KeyCode.Escape) && mMainUI.GetComponent<CanvasGroup>().blocksRaycasts)
			{
				OnPauseButtonDown();
			}
		}
	}

    /*********************
	 * 
	 *  외부접근.
	 * 
	 *********************/
    public static Transform GetTransformInChildren(GameObject parent, string name)
	{
		// Searches all descendants, including inactive ones and the parent itself, in hierarchy
		// order. It returns the first exact name match, or null if none matches.
		Transform[] tr = parent.GetComponentsInChildren<Transform>(true);
		if (tr != null)
		{
			for (int i = 0; i < tr.Length; i++)
			{
				if (tr[i].name.Equals(name))
				{
					return tr[i];
				}
			}
		}
		return null;
	}

	public static bool IsDebugMode()
	{
		return false;
	}

	public Tutorial GetTutorial()
	{
		return mTutorial;
	}

	/*********************
	 * 
	 *  UI.
	 * 
	 *********************/
	public GameObject AddGameObject(GameObject go)
	{
		// Parenting under this object is what lets the per-step GetComponentsInChildren scans find
		// spawned enemies, props and effects. Returns null once the session is destroyed or when
		// go is null.
		if (sIsDestroyed)
		{
			return null;
		}

		if (go == null)
		{
			return null;
		}

		go.transform.SetParent(this.transform);

		return go;
	}

	public GameObject AddUI(GameObject ui)
	{
		if (sIsDestroyed)
		{
			return null;
		}

		if (ui == null)
		{
			return ui;
		}

		ui.transform.SetParent(mCanvas.transform);
		// AddUI scales the element by GetScreenRatio after parenting it to the canvas.
		ui.transform.localScale *= GetScreenRatio();

		return ui;
	}

	/// <summary>
	/// Set in Init and read by the static GetScreenRatio. It stays null until Init runs.
	/// </summary>
	private static CanvasScaler mCanvasScaler;

	/// <summary>
	/// With no scaler stored yet, matchWidthOrHeight falls back to 1, so only the height ratio
	/// counts.
	/// </summary>
	public static float GetScreenRatio()
	{
		float matchWidthOrHeight = 1f;
		if (mCanvasScaler != null)
		{
			matchWidthOrHeight = mCanvasScaler.matchWidthOrHeight;
		}

		return GetScreenRatio(matchWidthOrHeight);
	}

	public static float GetScreenRatio(float matchWidthOrHeight)
	{
		float x = Screen.width / 1280f;
		float y = Screen.height / 720f;

		// Blends the width and height ratios against a 1280×720 reference. Example: a 1280×1080
		// screen with match 0.5 gives 0.5 × 1 + 0.5 × 1.5 = 1.25.
		return ((1 - matchWidthOrHeight) * x) + (matchWidthOrHeight * y);
	}

	/*********************
	 * 
	 *  Camera.
	 * 
	 *********************/
	public GameObject GetMainCamera()
	{
		return mMainCamera;
	}

	public BulletTimeShot GetBulletTimeShot()
	{
		return mBulletTimeShot;
	}

	/*********************
	 * 
	 *  Enemy.
	 * 
	 *********************/
	public Enemy GetBoss()
	{
		// Returns the first ZOMBIE_TANK in the list from the last fixed step, or null if there is
		// none.
		if (mEnemyList != null)
		{
			for (int i = 0; i < mEnemyList.Length; i++)
			{
				if (mEnemyList[i].GetEnemyIdx() == PrefabManager.ENEMY.ZOMBIE_TANK)
				{
					return mEnemyList[i];
				}
			}
		}
		return null;
	}

	public Enemy[] GetEnemyList()
	{
		return mEnemyList;
	}

	public int GetEnemyCount()
	{
		if (mEnemyList != null)
		{
			// Counts dead enemies that still exist as well, unlike GetAliveEnemyCount.
			return mEnemyList.Length;
		}
		return 0;
	}

	public int GetAliveEnemyCount()
	{
		int count = 0;
		if (mEnemyList != null)
		{
			for (int i = 0; i < mEnemyList.Length; i++)
			{
				if (mEnemyList[i].GetHp() > 0.0f)
				{
					count++;
				}
			}
		}
		return count;
	}

	public Prop[] GetPropList()
	{
		return mPropList;
	}

	public void DestroyAllEnemys()
	{
		Enemy[] enemyList = GetEnemyList();
		if (enemyList != null)
		{
			for (int i = 0; i < enemyList.Length; i++)
			{
				if (enemyList[i] != null)
				{
					Destroy(enemyList[i].gameObject);
				}
			}
		}
	}

	public Enemy GetNearEnemy(GameObject fromObject, float distance)
	{
		if(fromObject == null || mEnemyList == null)
		{
			return null;
		}

		Enemy enemy = null;
		Enemy outEnemy = null;

		float calDistance;
		for (int i = 0; i < mEnemyList.Length; i++)
		{
			enemy = mEnemyList[i];
			// The source object itself and enemies with HP at or below zero are skipped.
			if (enemy.gameObject == fromObject || enemy.GetHp() <= 0)
			{
				continue;
			}

			calDistance = Vector3.Distance(fromObject.transform.position, enemy.transform.position);
			// distance starts as the search radius and shrinks to each closer hit, so only
			// strictly nearer enemies replace the current pick. Example: radius 10 with enemies at
			// 8 and then 5 returns the one at 5. Equal distances keep the earlier enemy.
			if (distance > calDistance)
			{
				distance = calDistance;
				outEnemy = enemy;
			}
		}

		return outEnemy;
	}

	/*********************
	 * 
	 *  Player.
	 * 
	 *********************/
	public GameObject GetPlayer()
	{
		return mPlayer;
	}

	public Player GetPlayerScript()
	{
		return mPlayerScript;
	}

	/*********************
	 * 
	 *  Game System.
	 * 
	 *********************/
	public void StartGame()
	{
		// Starts or restarts a session: it resets results, clears enemies and replaces the player.
		// It then builds StageWaves, sets up the HUD, scatters barrels and enters BOSS_APPEAR or
		// PLAY. OnGameOver_Restart and the test-mode result close button call it again.
		GameResultData.Init();

		DestroyAllEnemys();

		if (mPlayer != null)
		{
			// The main camera is detached before the old player is destroyed so that it survives
			// the swap.
			mMainCamera.transform.SetParent(null);
			Destroy(mPlayer);
		}

		mPlayer = AddGameObject(Instantiate(PrefabManager.GetInstance().GetPlayerPrefab(GameStartData.mPlayer.PlayerID), mPlayerPoint.position, mPlayerPoint.rotation));
		mPlayerScript = mPlayer.GetComponent<Player>();
		mPlayerScript.Init(GameStartData.mPlayer.Attack, GameStartData.mPlayer.Defense, GameStartData.mPlayer.Stamina, GameStartData.mPlayer.Recovery, GameStartData.mPlayer.Resistance, GameStartData.mPlayer.Critical, GameStartData.mPlayer.Pierce, GameStartData.mPlayer.ExpUp, GameStartData.mPlayer.PointUp, GameStartData.mPlayer.BombCount, GameStartData.mPlayer.BulletCount, GameStartData.mPlayer.ShieldCount);
		for (int i = 0; i < GameStartData.mWeapon.Length; i++)
		{
			mPlayerScript.AddWeaponData(GameStartData.mWeapon[i].ID, (int) GameStartData.mWeapon[i].BulletCount, GameStartData.mWeapon[i].Attack, (int) GameStartData.mWeapon[i].Magazine, GameStartData.mWeapon[i].ShootSpeed, GameStartData.mWeapon[i].Reload, GameStartData.mWeapon[i].Critical, GameStartData.mWeapon[i].Pierce, GameStartData.mWeapon[i].Accuracy, GameStartData.mWeapon[i].Multishot, GameStartData.mWeapon[i].Durability);
		}
		mPlayerScript.EquipWeapon(0, true);
		mPlayerInfo.SetActiveRank(GameStartData.mGameType == GameDefine.GAMETYPE.STAGE);

        // Physics.gravity is global, so this setting applies to every rigidbody in the scene.
        Physics.gravity = new Vector3(0, -25, 0);

		// Every game type gets up to 50 waves. The first stage with the tutorial on uses a base
		// wave count of 12 instead of 7.
		int maxWave = 50;
		int baseWaveCount = 7;
		if (GameStartData.mTutorial == true && GameStartData.mStageIndex == 0)
		{
			baseWaveCount = 12;
		}
        if (GameStartData.mGameType == GameDefine.GAMETYPE.STAGE)
		{
			// Only STAGE games pass their area and stage indices to StageWaves; the other types
			// pass 0 for both.
			mStageWaves = new StageWaves(GameStartData.mGameType, GameStartData.mAreaIndex, GameStartData.mStageIndex, maxWave, baseWaveCount, GameStartData.mStageLosingStreak);
		}
		else
		{
			mStageWaves = new StageWaves(GameStartData.mGameType, 0, 0, maxWave, baseWaveCount, GameStartData.mStageLosingStreak);
		}
		// SURVIVAL shows a kill counter and BOSS shows boss HP. STAGE and any other type show the
		// counter together with wave progress.
		if (GameStartData.mGameType == GameDefine.GAMETYPE.SURVIVAL)
		{
			mEnemyCountInfo.SetType(EnemyCountInfo.TYPE.COUNT);
			mEnemyCountInfo.InitEnemyCount(mStageWaves.GetKillEnemyCount(), mStageWaves.GetCurrentTotalEnemyCount());
		}
		else if (GameStartData.mGameType == GameDefine.GAMETYPE.BOSS)
		{
			mEnemyCountInfo.SetType(EnemyCountInfo.TYPE.BOSSHP);
		}
		else
		{
			mEnemyCountInfo.SetType(EnemyCountInfo.TYPE.COUNT_WAVE);
			mEnemyCountInfo.InitEnemyCount(mStageWaves.GetKillEnemyCount(), mStageWaves.GetCurrentTotalEnemyCount());
		}
		UpdateWaveInfo();

		UpdateGrenadeCount();
		UpdateBulletTimeCount();
		UpdateShieldCount();
		UpdateScore();

		// The sweep restarts from -5 with a reddish darkness at every game start.
		SetScanLine(-5, new Color(1f, 0.5f, 0.5f));

		RandomBarrels();

        mPlayerScript.ResetBulletTime();

		// Must come after StageWaves is created, because InitRankScore reads its total enemy
		// count.
		InitRankScore();

        // 보스스테이지는 화면일시정지후 시작.
        if (GameStartData.mGameType == GameDefine.GAMETYPE.BOSS)
		{
			// The boss intro removes control and hides the HUD. FixedUpdate's BOSS_APPEAR branch
			// spawns the boss at frame 60 and restores play at frame 200.
			mPlayerScript.SetControlable(false);
			mMainUI.gameObject.SetActive(false);

			SoundManager.GetInstance().Play(SoundManager.SOUND.BOSS_IN);
			SoundManager.GetInstance().Play(SoundManager.SOUND.BOSS_IN2);

			SetGameState(GAMESTATE.BOSS_APPEAR);
			return;
		}
		else if (GameStartData.mTutorial == true && mTutorialEnd == false)
		{
			// With the tutorial active, the state is still set to PLAY below, but waves stay idle
			// until OnTutorialEnd sets mTutorialEnd.
			mMainUI.gameObject.SetActive(false);
			mTutorial.gameObject.SetActive(true);
			mTutorial.Init();
		}
		// 보스가 아닌 스테이지는 바로 시작.
		else
		{
			mMainUI.gameObject.SetActive(true);
            mMainUI.Show();
            mWaveMessage.Show(mStageWaves.GetWaveIdx() + 1);
			SoundManager.GetInstance().Play(SoundManager.SOUND.WAVE_START, 1.5f);
        }

        SetGameState(GAMESTATE.PLAY);
    }

	/// <summary>
	/// Revives the player after a game over: full heal by mStat_Hp, re-equips the last weapon,
	/// clears buffs and debuffs, adds 100 to every weapon's ammo and recentres the aim. Enemies are
	/// held so they do not attack at once.
	/// </summary>
	public void ContinueGame()
	{
		mGameOver.gameObject.SetActive(false);

		mMainUI.Show();
		mPlayerScript.SetControlable(true);
		mPlayerScript.AddHp(mPlayerScript.mStat_Hp);
		mPlayerScript.EquipWeapon(mPlayerScript.GetLastEquipedWeaponDataIdx(), true);
		mPlayerScript.DeleteBuffDebuffAll();
		mPlayerScript.AddBullet_AllWeapon(100);
        mPlayerScript.SetRotateAngle(0, 0);

		// 근처 적들이 공격하지 않도록, 강제지연.
		Enemy[] enemyList = GetEnemyList();
		if (enemyList != null)
		{
			for (int i = 0; i < enemyList.Length; i++)
			{
				if (enemyList[i] != null)
				{
					// The int overload excludes its maximum, so each enemy is held for 50 to 149
					// frames.
					enemyList[i].SetHoldFrame(UnityEngine.Random.Range(50, 150));
				}
			}
		}

		SetGameState(GAMESTATE.PLAY);

		// GameOver and GameClear both return early when the result code already matches their own.
		// Resetting the code to EXIT lets a later GameOver run again.
		GameResultData.mResultCode = GameResultData.RESULTCODE.EXIT;

		// The continue count raises the next continue price by 100. At 3 or more continues,
		// GameOver stops offering a continue.
		mContinueCount++;
    }

	private int mContinueCount;
	public int GetContinueCount()
	{
		return mContinueCount;
	}

	public void GameClear()
	{
		// Repeated calls in one game are ignored once the result code is GAMECLEAR.
		if(GameResultData.mResultCode == GameResultData.RESULTCODE.GAMECLEAR)
		{
			return;
		}

		GameResultData.mResultCode = GameResultData.RESULTCODE.GAMECLEAR;

		// 게임결과 리셋
		GameResultData.mBossLevel = 0;
		GameResultData.mBossHp = 0;
		GameResultData.mBossMaxHp = 0;

		// 꾸러미 보상.
        if (GameStartData.mGameType == GameDefine.GAMETYPE.STAGE && GameStartData.mStagePlayCount == 0)
		{
			// The stage reward is added only on the first play of a STAGE game, and only when its
			// type is coin. It goes into GameResultData.mCoin here, not into the global coin
			// balance.
			int rewardType = StageDefine.getRewardType(GameStartData.mAreaIndex, GameStartData.mStageIndex);
			int rewardCount = StageDefine.getRewardCount(GameStartData.mAreaIndex, GameStartData.mStageIndex);
			if (rewardType == ItemDefine.COIN)
			{
				GameResultData.mCoin += rewardCount;
			}
		}

		mPlayerScript.SetControlable(false);
		mMainUI.Hide();
		mGameResult.gameObject.SetActive(true);
		mGameResult.Set(GameResultData.mKill, GameResultData.mHeadShot, GameResultData.mCombo, (int) GameResultData.mDamage, (int) GameResultData.mScore, GameResultData.mCoin, GameResultData.mRank);
		mGameResult.Show();
	}

	/// <summary>
	/// Runs once per death: the result-code guard blocks repeats until ContinueGame resets the
	/// code. Boss games record the boss's level and HP for the result. The layout then depends on
	/// game type and continues used.
	/// </summary>
	public void GameOver()
    {
		if(GameResultData.mResultCode == GameResultData.RESULTCODE.GAMEOVER)
		{
			return;
		}

		GameResultData.mResultCode = GameResultData.RESULTCODE.GAMEOVER;

		if(GameStartData.mGameType == GameDefine.GAMETYPE.BOSS)
		{
			Enemy boss = GetBoss();
			if(boss != null)
			{
				GameResultData.mBossLevel = boss.mLevel;
				GameResultData.mBossHp = boss.GetHp();
				GameResultData.mBossMaxHp = boss.mStat_Hp;
			}
			else
			{
				GameResultData.mBossLevel = 0;
				GameResultData.mBossHp = 0;
				GameResultData.mBossMaxHp = 0;
			}
		}

		mGameOver.gameObject.SetActive(true);
        // Example: with two continues used the price is 200 + 2 × 100 = 400.
        mGameOver.SetContinuePrice(CONTINUE_PRICE_BASE + (mContinueCount * 100));
        mGameOver.Show();

		// SURVIVAL offers continue or result for the first three deaths. After that it skips the
		// game-over panel and goes straight to GameClear.
		if (GameStartData.mGameType == GameDefine.GAMETYPE.SURVIVAL)
		{
			if (mContinueCount < 3)
			{
				mGameOver.SetLayout(global::GameOver.LAYOUT.CONTINUE_RESULT);
			}
			else
			{
				mGameOver.gameObject.SetActive(false);
				// The result code is GAMEOVER at this point, so GameClear's GAMECLEAR guard does
				// not stop it, and the code is overwritten to GAMECLEAR.
				GameClear();
			}
		}
		else
		{
			if (mContinueCount < 3)
			{
				mGameOver.SetLayout(global::GameOver.LAYOUT.CONTINUE_MAINMENU);
			}
			else
			{
				mGameOver.SetLayout(global::GameOver.LAYOUT.MAINMENU);
			}
		}
    }

	// 총알타임 등 보정 리셋.
	public void Exit()
	{
		// Saves the weapon data into GameResultData and resets bullet time and the scan line
		// before leaving for the "Load" scene.
		GameResultData.mWeaponDataList = mPlayerScript.GetWeaponDataList();

		mPlayerScript.ResetBulletTime();
		ResetScanLine();

		// The interstitial is shown only when one is ready, the tutorial handler reports the
		// tutorial as finished, and no reward video was watched on the result screen. Otherwise
		// the scene loads immediately.
		if(AdHandler.GetInstance().IsReadyInterstitialAd() && GlobalData.getTutorialHandler().isTutorialEnd() && mIsShowedResultAd == false)
		{
			SoundManager.GetInstance().SetBGMsVolume(0);
			ProgressManager.makeProgressBar();
			AdHandler.GetInstance().ShowInterstitialAd((AdHandler.RESULT result)=>
			{
				if(result == AdHandler.RESULT.CLOSE)
				{
					SceneManager.LoadScene("Load");
				}
				ProgressManager.destoryProgressBar();
			});
		}
		else
		{
			SceneManager.LoadScene("Load");
		}
	}

	public void OnWeaponChange()
	{
        // The right-screen touch flag is cleared so that pressing a HUD button is not also treated
        // as an aim touch.
        mPlayerScript.SetRightScreenTouch( false);
		mPlayerScript.ChangeWeapon();
	}

	public void OnWeaponReload()
	{
        mPlayerScript.SetRightScreenTouch(false);

		mPlayerScript.ReloadWeapon();
	}

	public void OnGrenade()
	{
		// 에임 터치는 false가 된다.
        mPlayerScript.SetRightScreenTouch(false);

		Grenade(true);
	}

	/// <summary>
	/// With useGrenadeItem true, the grenade requires control, at least one living enemy and a
	/// successful UseGrenade, and its use is recorded in the global item data. With false those
	/// checks are skipped. Either way it explodes at the stage center's x and z = -5 with radius
	/// 30, sprays sparks and pauses wave regeneration by 35. Returns false only when a check fails.
	/// </summary>
	public bool Grenade(bool useGrenadeItem)
	{
		Player player = mPlayerScript;

		if (useGrenadeItem)
		{
			if (player.IsControlable() == false)
			{
				return false;
			}

			if (GetAliveEnemyCount() == 0)
			{
				return false;
			}

			if (player.UseGrenade() == false)
			{
				return false;
			}
		}

		// The grenade button is refreshed even for a free grenade.
		UpdateGrenadeCount();
		if (useGrenadeItem)
		{
			GlobalData.getItemData().calItemValue(4, -1);
		}

		float power;
		if (mTestMode)
		{
			power = MAX_DAMAGE;
		}
		else
		{
			power = 300;
		}

		float rate = 0;
		// On the first stage's wave index 1 with the tutorial on, a grenade count of 0 at this
		// point makes the grenade deal MAX_DAMAGE.
		if (GameStartData.mTutorial == true && GameStartData.mStageIndex == 0 && mStageWaves.GetWaveIdx() == 1 && mPlayerScript.mStat_Grenade == 0)
		{
			power = MAX_DAMAGE;
		}

		GameStartDataCard card = GameStartData.mCard;
		if(card != null)
		{
			rate += card.get(GameStartDataCard.CARD.BOOM_DAMAGE);
			if(IsDebugMode() && card.get(GameStartDataCard.CARD.BOOM_DAMAGE) != 0)
			{
				Debug.Log("데미지 증가(폭탄) : " + card.get(GameStartDataCard.CARD.BOOM_DAMAGE) + "%");
			}
		}

		// The card bonus is a percentage. For example, power 300 with a BOOM_DAMAGE of 20 gives
		// 300 + 300 × 20 / 100 = 360.
		power = power + (power * rate / 100);

		float x = GetStageCenter().x;
		float z = -5;

		Explosion(x, 2, z, power, 30, PrefabManager.WEAPON.GRENADE);

		AddSpark(GetStageCenter().x, 2, 0, 5, 3.5f, 70, Spark.TYPE.NORMAL);

		if (mStageWaves != null)
		{
			// The 35 passed to StopRegen is in whatever units StageWaves uses. It pauses enemy
			// regeneration after the blast.
			mStageWaves.StopRegen(35);
		}

		return true;
	}

	public void OnBulletTime()
	{
        mPlayerScript.SetRightScreenTouch(false);

		BulletTime(true);

    }

	/// <summary>
	/// Returns true only if bullet time was not already active and, when useBulletTimeItem is true,
	/// control is enabled and UseBulletTime succeeds. While bullet time is already running the call
	/// returns false and consumes nothing.
	/// </summary>
	public bool BulletTime(bool useBulletTimeItem)
	{
		Player player = mPlayerScript;

		if (useBulletTimeItem)
		{
			if (player.IsControlable() == false)
			{
				return false;
			}
		}

		if (player.IsBulletTime() == false)
		{
			if (useBulletTimeItem)
			{
				if (player.UseBulletTime() == false)
				{
					return false;
				}
			}

			UpdateBulletTimeCount();

			if (useBulletTimeItem)
			{
				GlobalData.getItemData().calItemValue(5, -1);
			}

            return true;
		}

		return false;
	}

	/*********************
	 * 
	 *  Event.
	 * 
	 *********************/
	public void OnLeftScreenTouchDown()
	{
		// Touch events before Init are ignored because mPlayerScript does not exist yet.
		if (mInit == false)
		{
			return;
		}

		mPlayerScript.SetLeftScreenTouch(true);
	}

	public void OnLeftScreenTouchUp()
	{
		if (mInit == false)
		{
			return;
		}

		mPlayerScript.SetLeftScreenTouch(false);
	}

    public void OnRightScreenTouchDown()
    {
        if (mInit == false)
        {
            return;
        }

        mPlayerScript.SetRightScreenTouch(true);
    }

    public void OnRightScreenTouchUp()
    {
        if (mInit == false)
        {
            return;
        }

        mPlayerScript.SetRightScreenTouch(false);
    }

    /// <summary>
    /// Both touch flags are cleared so the player does not keep moving or firing once the menu
    /// closes. mIsGameMenu makes OnApplicationPause leave the menu's pause alone.
    /// </summary>
    public void OnPauseButtonDown()
	{
		mPlayerScript.SetLeftScreenTouch(false);
        mPlayerScript.SetRightScreenTouch(false);

		Pause(true);
		mMainUI.Hide();
		mGameMenu.gameObject.SetActive(true);
		mGameMenu.Show();
		mIsGameMenu = true;
	}

	public void OnGameOver_Continue()
	{
		bool noMoney = false;

		// The local flag is true when the diamond balance covers the current price. In that case
		// the price is deducted and ContinueGame runs; otherwise a shop window opens.
		if (GlobalData.getDiamondCount() >= mGameOver.GetContinuePrice())
		{
			noMoney = true;
		}

		if(noMoney == true)
		{
			GlobalData.calDiamondCount(-mGameOver.GetContinuePrice());
			ContinueGame();
		}
		else
		{
			GameObject buyWindow = Instantiate(Resources.Load<GameObject>("Prefabs/Shop/ShopWindow"), mCanvas.transform);
			// The shop window's z is set to 0 after instantiating it under the canvas.
			buyWindow.transform.position = new Vector3(buyWindow.transform.position.x, buyWindow.transform.position.y, 0);
			buyWindow.SetActive(true);

			buyWindow.GetComponent<ShopWindowMgr>().init(1, false, false);
		}

	}

	public void OnGameOver_Restart()
	{
		mGameOver.gameObject.SetActive(false);

		mMainUI.Show();
		StartGame();
	}

	public void OnGameOver_Exit()
	{
		Exit();
	}

	public void OnGameOver_Result()
	{
		mGameOver.gameObject.SetActive(false);

		GameClear();
	}

	/// <summary>
	/// In test mode the close button restarts the session in place instead of leaving the scene.
	/// </summary>
	public void OnGameClear_X()
	{
		// 체험 모드면 다시 시작 가능.
		if (mTestMode)
		{
			mGameResult.gameObject.SetActive(false);
			mMainUI.Show();
			StartGame();
			return;
		}

		Exit();
	}

	/// <summary>
	/// Plays a reward video. On success or skip it hides the ad button, adds a coin card at x 400
	/// with scale 0.7 worth GetAdCoinCount, and saves. mIsShowedResultAd is set whatever the
	/// result, which makes Exit skip its interstitial.
	/// </summary>
	public void OnGameClear_Ad()
	{
		ProgressManager.makeProgressBar();
		SoundManager.GetInstance().SetBGMsVolume(0);
		AdHandler.GetInstance().showRewardVideo(
		(AdHandler.RESULT result)=>
		{
			if((result == AdHandler.RESULT.SUCCESS || result == AdHandler.RESULT.SKIP))
			{
				mGameResult.SetActiveAdButton(false);
				AddPresentCard(ItemDefine.COIN, 400, 0, mGameResult.GetAdCoinCount(), 0.7f);
				DataStoreHandler.save(null);
			}
			ProgressManager.destoryProgressBar();
			mIsShowedResultAd = true;
		});
	}

	public void OnGameMenu_X()
	{
		OnGameMenu_Continue();
	}

	public void OnGameMenu_Continue()
	{
		mGameMenu.gameObject.SetActive(false);

		mMainUI.Show();
		Pause(false);

		mIsGameMenu = false;
	}

	public void OnGameMenu_Option()
	{
		GameObject optionWindow = Instantiate(Resources.Load<GameObject>("Prefabs/Window/GameOptionWindow"), mCanvas.transform);
		optionWindow.SetActive(true);
		// The game menu is hidden while the option window is open and shown again by the window's
		// close callback.
		optionWindow.GetComponent<OptionWindowMgr>().setCallBack((OptionWindowMgr script) => {
			mGameMenu.gameObject.SetActive(true);
		});
		optionWindow.GetComponent<OptionWindowMgr>().SetOptionChangeCallBack((OptionWindowMgr.OPTION_STATE state) => {
			switch (state)
			{
				case OptionWindowMgr.OPTION_STATE.MUSIC_ON:
					SoundManager.GetInstance().SetBGMsVolume(1f);
					break;
				case OptionWindowMgr.OPTION_STATE.MUSIC_OFF:
					SoundManager.GetInstance().SetBGMsVolume(0);
					break;
				case OptionWindowMgr.OPTION_STATE.SOUND_FX_ON:
					SoundManager.GetInstance().Play(SoundManager.SOUND.SHOT_COLT1911);
					break;
			}
		});

		mGameMenu.gameObject.SetActive(false);
	}

	/// <summary>
	/// Asks for confirmation before leaving. On YES outside test mode it runs GameOver to record
	/// boss data, marks the result as EXIT and leaves. In test mode YES does nothing. NO closes the
	/// window.
	/// </summary>
	public void OnGameMenu_MainMenu()
	{
		//메인메뉴로 돌아갈 것인지 물어보는 윈도우
		GameObject confirmWindow = Instantiate(Resources.Load<GameObject>("Prefabs/Window/YesNoWindow"), mCanvas.transform);
		confirmWindow.transform.position = new Vector3(confirmWindow.transform.position.x, confirmWindow.transform.position.y, 0);
		confirmWindow.SetActive(true);

		confirmWindow.GetComponent<YesNoWindowMgr>().set(0, LoadText(18), null, (YesNoWindowMgr script, YesNoWindowMgr.BUTTON button) => {
			if (button == YesNoWindowMgr.BUTTON.YES)
			{
				if (mTestMode == false)
				{
					GameOver();
					// This overrides the GAMEOVER code set by GameOver just above.
					GameResultData.mResultCode = GameResultData.RESULTCODE.EXIT;
					Exit();
				}
			}
			else
			{
				script.destoryWindow();
			}
		});
	}

	/*********************
	 * 
	 *  Data.
	 * 
	 *********************/
	public void AddPresentCard(int assetDefineType, float x, float y)
	{
		// Picks a value for the asset type, then creates the card and grants the reward through
		// the five-argument overload. Diamonds are 5 to 14, since the int Range excludes its
		// maximum. Types 11, 13, 17 and 18 get 1, and type 52 gets 10, 25 or 50 with equal odds.
		// Any other type gets 0.
		int value = 0;
		switch (assetDefineType)
		{
			case ItemDefine.DIAMOND:
				value = UnityEngine.Random.Range(5, 15);
				break;
			case 17:
				value = 1;
				break;
			case 18:
				value = 1;
				break;
			case 11:
				value = 1;
				break;
			case 13:
				value = 1;
				break;
			case ItemDefine.COIN:
				// Coin odds by roll: 0–2 gives 1000 (3%), 3–9 gives 700 (7%), 10–29 gives 500
				// (20%), 30–59 gives 300 (30%), and 60–99 gives 100 (40%).
				int kind = UnityEngine.Random.Range(0, 100);
				if (kind < 3)
				{
					value = 1000;
				}
				else if (kind < 10)
				{
					value = 700;
				}
				else if (kind < 30)
				{
					value = 500;
				}
				else if (kind < 60)
				{
					value = 300;
				}
				else
				{
					value = 100;
				}
				// The level bonus grows with area and stage. Example: area 1, stage 4 gives ((20 +
				// 4) + 1) × 2 = 50, so a roll of 500 becomes 550 before the spread.
				int levelCoin = ((GameStartData.mAreaIndex * 20) + GameStartData.mStageIndex + 1) * 2;
				value += levelCoin;
				// Adds a random spread of up to ±20% of the value. Example: value 506 gives
				// Random.Range(-101, 101), so the int overload returns -101 to 100 and the top end
				// is never reached.
				value += UnityEngine.Random.Range((int) (-value * 0.2f), (int) (value * 0.2f));
				break;
			case 52:
                switch (UnityEngine.Random.Range(0, 3)){
                    case 0:
                        value = 10;
                        break;
                    case 1:
                        value = 25;
                        break;
                    case 2:
                        value = 50;
                        break;
                }
				break;
		}

		AddPresentCard(assetDefineType, x, y, value, 1f);
	}

	/// <summary>
	/// The reward is granted here, when the card is created, before the card is shown. Type 52 is
	/// labelled "+value%" and every other type "x" followed by the value. The per-card scale
	/// multiplies the base card scale.
	/// </summary>
	public void AddPresentCard(int assetDefineType, float x, float y,  int value, float scale)
	{
		AddReward(assetDefineType, value);

		GameObject presentCard = Instantiate(UnityEngine.Resources.Load<GameObject>("Prefabs/Card/PresentCard"), mCanvas.transform);
		presentCard.SetActive(true);
		if (assetDefineType == 52)
		{
			presentCard.GetComponent<PresentCardMgr>().UpdateContent(assetDefineType, "+" + value + "%");
		}
		else
		{
			presentCard.GetComponent<PresentCardMgr>().UpdateContent(assetDefineType, "x" + value);
		}
		presentCard.transform.localPosition = new Vector3(x, y, 0);
		presentCard.transform.localScale = new Vector3(PRESENT_CARD_SCALE * scale, PRESENT_CARD_SCALE * scale, PRESENT_CARD_SCALE * scale);
		presentCard.GetComponent<Animator>().SetTrigger("Show");

		// Called after each new card is set up.
		SpriteMgr.RemovePresentCardSprietes();
	}

	/// <summary>
	/// Applies a reward immediately. Type 52 adds ammo to all weapons, coins and diamonds go to the
	/// global balances, and 11, 13 and 15 add player stock and record it in the global item data.
	/// Types 17 and 18 add tickets. Unknown types do nothing.
	/// </summary>
	public void AddReward(int assetDefineType, int value)
	{
		Player player = mPlayerScript;

		switch (assetDefineType)
		{
			case 52:
				player.AddBullet_AllWeapon(value);
				break;
			case ItemDefine.COIN:
			{
				GameStartDataCard card = GameStartData.mCard;
				if (card != null)
				{
					// The card bonus is a percentage truncated to int. Example: 550 coins with a
					// COIN bonus of 10 gives 550 + 55 = 605.
					value += (int)(value * card.get(GameStartDataCard.CARD.COIN) / 100);
				}
				GlobalData.calCoinCount(value);
				break;
			}
			case ItemDefine.DIAMOND:
				GlobalData.calDiamondCount(value);
				break;
			case 11:
				player.AddBomb(value);
				UpdateGrenadeCount();
				GlobalData.getItemData().calItemValue(4, value);
				break;
			case 13:
				player.AddBulletTime(value);
				UpdateBulletTimeCount();
				GlobalData.getItemData().calItemValue(5, value);
				break;
			case 15:
				player.AddShield(value);
				GlobalData.getItemData().calItemValue(7, value);
				break;
			case 17:
				GlobalData.addCardTicketCount(value);
				break;
			case 18:
				GlobalData.addCardPremiumTicketCount(value);
				break;
		}
	}

	/// <summary>
	/// Once mTutorialEnd is set, the next FixedUpdate starts running waves in the PLAY branch. The
	/// scan sweep and wave message replay here as at a normal wave start.
	/// </summary>
	public void OnTutorialEnd()
	{
		mTutorialEnd = true;
		SetScanLine(-5, new Color(1f, 0.7f, 0.7f));
        mWaveMessage.Show(mStageWaves.GetWaveIdx() + 1);
		SoundManager.GetInstance().Play(SoundManager.SOUND.WAVE_START, 1.5f);
	}

    /// <summary>
    /// First destroys barrels spawned earlier under this object; Instantiate names them
    /// "Barrel(Clone)". It then hides every stage template named "Barrel" and, with a 15% chance
    /// each, clones it under this object with a random yaw. The clones therefore join the prop list
    /// on the next fixed step.
    /// </summary>
    public void RandomBarrels()
    {
        Prop[] propList = gameObject.GetComponentsInChildren<Prop>(true);
        if (propList != null)
        {
            for (int i = 0; i < propList.Length; i++)
            {
                // Destroy is deferred to the end of the frame, so the old clones stay in the prop
                // list until the next rebuild.
                if (propList[i].name.Equals("Barrel(Clone)"))
                {
                    Destroy(propList[i].gameObject);
                }
            }
        }

        propList = mStage.GetComponentsInChildren<Prop>(true);
        if (propList != null)
        {
            for (int i = 0; i < propList.Length; i++)
            {
                if (propList[i].name.Equals("Barrel"))
                {
                    propList[i].gameObject.SetActive(false);

                    // 15% 확률.
                    if (Tools.Rand.CheckPercent(15))
                    {
                        GameObject barrel = Instantiate(propList[i].gameObject, this.transform);
                        barrel.SetActive(true);
                        // The clone keeps the template's world position, shifted along x by the
                        // stage center's x.
                        barrel.transform.position += new Vector3(GetStageCenter().x, 0, 0);
						barrel.transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0);
						barrel.GetComponent<Prop>().Init(1, 500f);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Spawns short-lived physics sparks at a point, with the total spark count capped at 150.
	/// Nothing spawns when 150 or more sparks already exist.
	/// </summary>
	public void AddSpark(float x, float y, float z, float scale, float force, int count, Spark.TYPE sparkType)
	{
		int maxCount = 150;
		{
			Spark[] sparkList = gameObject.GetComponentsInChildren<Spark>();
			if (sparkList != null)
			{
				maxCount -= sparkList.Length;
			}
		}

		PrefabManager prefabManager = PrefabManager.GetInstance();

		// The count is jittered by ±20% and capped by the remaining room. Example: count 70
		// becomes 56 to 84, and with 100 sparks already alive the cap is 50.
		int adjustedCount = (int)(UnityEngine.Random.Range(0.8f, 1.2f) * count);
		if(adjustedCount > maxCount)
		{
			adjustedCount = maxCount;
		}

		Color color = new Color(1f, 0.5f, 0f);

		switch (sparkType)
		{
			case Spark.TYPE.CRITICAL:
				scale *= 1.5f;
				force *= 1.2f;
				// Critical sparks are 1.5 times larger, 1.2 times stronger and 1.5 times more
				// numerous, still within the cap.
				adjustedCount = Mathf.Min((int) (adjustedCount * 1.5f), maxCount);

				color = new Color(1f, 0f, 0f);
				break;
			case Spark.TYPE.BARRIER:
				color = new Color(0f, 1f, 1f);
				break;
			case Spark.TYPE.INVALID:
				color = new Color(0.7f, 0.7f, 0.3f);
				break;
		}

		for (int i = 0; i < adjustedCount; i++)
		{
			float xForce = UnityEngine.Random.Range(-1f, 1f) * force;
			float yForce = UnityEngine.Random.Range(1.6f, 0.1f) * force;
			float zForce = UnityEngine.Random.Range(-0.8f, 0.8f);

			Vector3 oneSpark = new Vector3(xForce, yForce, zForce);

			GameObject spark = AddGameObject(Instantiate(prefabManager.GetEffectPrefab(PrefabManager.EFFECT.SPARK), new Vector3(x, y, z), new Quaternion()));
			// The random force vector is scaled down by 0.023 before it is applied.
			spark.GetComponent<Rigidbody>().AddForce(oneSpark * 0.023f);
			spark.GetComponent<Spark>().SetScale(scale * UnityEngine.Random.Range(0.3f, 0.4f));
			spark.GetComponent<SpriteRenderer>().color = color;
		}
	}

	public void AddBulletTimeTailEffect()
	{
		if (mPause)
		{
			return;
		}

		// 주인공의 좌우 10에서 랜덤으로.
		float x = UnityEngine.Random.Range(-10, 10) + GetStageCenter().x;
		float y = UnityEngine.Random.Range(0, 10);
		float z = UnityEngine.Random.Range(50, 100);

		// The tail spawns within x ±10 of the stage center, y 0–9 and z 50–99 (the int Range
		// excludes its maximum). It is pushed toward -z by an impulse and destroyed after one
		// second. Nothing spawns while paused.
		GameObject tailEffect = AddGameObject(Instantiate(PrefabManager.GetInstance().GetEffectPrefab(PrefabManager.EFFECT.TAIL), new Vector3(x, y, z), new Quaternion()));
		tailEffect.GetComponent<Rigidbody>().AddForce(0, 0, -300, ForceMode.Impulse);
		Destroy(tailEffect, 1f);
	}

	/// <summary>
	/// Deals flat, undiminished damage to every living, non-invincible enemy within a horizontal
	/// x–z radius, and pushes them away unless they are the tank. Rocks in range take damage, and
	/// barrels only take damage from RPG_7. BOOMER blasts can also hit the player. Passing
	/// WEAPON.NONE applies the damage without visuals, sound or camera shake.
	/// </summary>
	public void Explosion(float x, float y, float z, float damage, float distance, PrefabManager.WEAPON weaponIdx)
	{
        // The explosion light range is set to twice the damage radius.
        if (weaponIdx != PrefabManager.WEAPON.NONE)
		{
			AddGameObject(Instantiate(PrefabManager.GetInstance().GetEffectPrefab(PrefabManager.EFFECT.EXPLOSION_AREA), new Vector3(x, y, z), new Quaternion())).GetComponent<ExplosionArea>().SetLightRange(distance * 2);
			if (weaponIdx == PrefabManager.WEAPON.GRENADE || weaponIdx == PrefabManager.WEAPON.BARREL)
			{
				Destroy(AddGameObject(Instantiate(PrefabManager.GetInstance().GetEffectPrefab(PrefabManager.EFFECT.EXPLOSION_GRENADE), new Vector3(x, y, z), new Quaternion())), 2f);
			}
			else
			{
				Destroy(AddGameObject(Instantiate(PrefabManager.GetInstance().GetEffectPrefab(PrefabManager.EFFECT.EXPLOSION_ROCKET), new Vector3(x, y, z), new Quaternion())), 2f);
			}
            SoundManager.GetInstance().Play(SoundManager.SOUND.BOMB);
			mPlayerScript.SetShake(distance);
		}

		if (mEnemyList != null)
		{
			for (int i = 0; i < mEnemyList.Length; i++)
			{
				Enemy enemy = mEnemyList[i];
				// Distance is measured on x and z only, so height does not matter.
				if(enemy.GetHp() > 0 && Tools.Angle.GetDistance(x, z, enemy.gameObject.transform.position.x, enemy.gameObject.transform.position.z) <= distance)
                {
					if (enemy.IsInvincible() == true)
					{
						continue;
					}

					enemy.Damage(new GameProcess.AttackInfo(damage, this.mPlayerScript, enemy, weaponIdx, Enemy.COLLISION_PART.ETC, false));
					// Damage labels are skipped for negative damage and for exactly MAX_DAMAGE.
					if (damage >= 0 && damage != MAX_DAMAGE)
					{
						Vector3 downPoint = enemy.GetHead().position;
						downPoint = mMainCamera.GetComponent<Camera>().WorldToScreenPoint(downPoint);
						downPoint.y += (35 * GetScreenRatio());
						GameObject damageLabel = AddUI(Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.ENEMY_DAMAGE), downPoint, new Quaternion()));
						damageLabel.transform.SetParent(mMainUI.transform);
						damageLabel.GetComponentInChildren<Text>().text = "" + (int) damage;
						damageLabel.transform.localScale *= 0.8f;
					}

					float power = 10;

					// Knockback uses a fixed power of 10 along the angle from the blast, scaled by
					// the enemy's animation speed, plus an upward velocity change of 3.
					if (power > 0 && enemy.GetEnemyIdx() != PrefabManager.ENEMY.ZOMBIE_TANK)
                    {
                        float angle = Tools.Angle.GetAngle360(x, z, enemy.gameObject.transform.position.x, enemy.gameObject.transform.position.z);
                        float pushX = Tools.Angle.GetArcX(angle, power) * enemy.GetAnimationSpeed();
                        float pushZ = Tools.Angle.GetArcY(angle, power) * enemy.GetAnimationSpeed();
                        enemy.GetRigidBody().AddForce(pushX, 3, pushZ, ForceMode.VelocityChange);
                    }
				}
			}
		}

		if (mPropList != null)
		{
			for (int i = 0; i < mPropList.Length; i++)
			{
				Prop prop = mPropList[i];
				if (prop.GetHp() > 0 && Tools.Angle.GetDistance(x, z, prop.gameObject.transform.position.x, prop.gameObject.transform.position.z) <= distance)
				{
					PrefabManager.PROP propIdx = prop.GetPropIdx();
					switch (propIdx)
					{
						case PrefabManager.PROP.ROCK:
							// Rock hits carry a null enemy in AttackInfo.
							prop.Damage(new GameProcess.AttackInfo(damage, this.mPlayerScript, null, weaponIdx, Enemy.COLLISION_PART.ETC, false));
							if (damage >= 0)
							{
								Vector3 downPoint = prop.transform.position;
								downPoint = mMainCamera.GetComponent<Camera>().WorldToScreenPoint(downPoint);
								downPoint.y += (35 * GetScreenRatio());
								GameObject damageLabel = AddUI(Instantiate(PrefabManager.GetInstance().GetUIPrefab(PrefabManager.UI.ENEMY_DAMAGE), downPoint, new Quaternion()));
								damageLabel.transform.SetParent(mMainUI.transform);
								damageLabel.GetComponentInChildren<Text>().text = "" + (int) damage;
								damageLabel.transform.localScale *= 0.8f;
							}
							break;
						case PrefabManager.PROP.BARREL:
							// 로켓도 한번 맞으면 연쇄충돌하도록 하려면 조건 삭제.
							if (weaponIdx == PrefabManager.WEAPON.RPG_7)
							{
								prop.Damage(new GameProcess.AttackInfo(damage, this.mPlayerScript, null, weaponIdx, Enemy.COLLISION_PART.ETC, false));
							}
							break;
					}
				}
			}
		}

		// BOOMER explosions also damage the player if the player is within the radius.
		if (weaponIdx == PrefabManager.WEAPON.BOOMER)
		{
			Player player = mPlayerScript;
			if (Tools.Angle.GetDistance(x, z, player.gameObject.transform.position.x, player.gameObject.transform.position.z) <= distance)
			{
				player.Damage(damage, true);
			}
		}
	}

	public Aim GetAim()
	{
		return mAim;
	}

	public WeaponInfo GetWeaponInfo()
	{
		return mWeaponInfo;
	}

	public PlayerInfo GetPlayerInfo()
	{
		return mPlayerInfo;
	}

	public WaveInfo GetWaveInfo()
	{
		return mWaveInfo;
	}

	public EnemyCountInfo GetEnemyCountInfo()
	{
		return mEnemyCountInfo;
	}

	public GrenadeButton GetGrenadeButton()
	{
		return mGrenadeButton;
	}

	public BulletTimeButton GetBulletTimeButton()
	{
		return mBulletTimeButton;
	}

	public ReloadButton GetReloadButton()
	{
		return mReloadButton;
	}

	public ChangeButton GetChangeButton()
	{
		return mChangeButton;
	}

	public MainUI GetMainUI()
	{
		return mMainUI;
	}

	public Image GetGroggyEffect()
	{
		return mGroggyEffect;
	}

	public GameObject GetShieldEffect()
	{
		return mShieldEffect;
	}

	public HeadshotMessage GetHeadshotMessage()
	{
		return mHeadshotMessage;
	}

	public GameObject GetCanvas()
	{
		return mCanvas;
	}

    /// <summary>
    /// mStage must already have been found by FixedUpdate.
    /// </summary>
    public Vector3 GetStageCenter()
	{
		return mStage.transform.position;
	}

	public StageWaves GetStageWaves()
	{
		return mStageWaves;
	}

	/// <summary>
	/// Adds the score for one hit and returns the new total. The base score is the enemy's score
	/// stat times the fraction of its max HP the hit dealt. Example: score 100, HP 200 and 50
	/// damage give 25. Card bonuses for points, giant enemies and headshots are summed as
	/// percentages.
	/// </summary>
	public float AddScore(AttackInfo attackInfo)
	{
		float score = attackInfo.mEnemy.mStat_Score * (attackInfo.mFinalPower / attackInfo.mEnemy.mStat_Hp);

		float rate = 0;
		GameStartDataCard card = GameStartData.mCard;
		if (card != null)
		{
			rate += card.get(GameStartDataCard.CARD.POINT);
			if(IsDebugMode() && card.get(GameStartDataCard.CARD.POINT) != 0)
			{
				Debug.Log("점수 증가(좀비) : " + card.get(GameStartDataCard.CARD.POINT) + "%");
			}

			if (attackInfo.mEnemy.IsGiant())
			{
				rate += card.get(GameStartDataCard.CARD.TANK_POINT);
				if(IsDebugMode() && card.get(GameStartDataCard.CARD.TANK_POINT) != 0)
				{
					Debug.Log("점수 증가(거대좀비) : " + card.get(GameStartDataCard.CARD.TANK_POINT) + "%");
				}
			}
			if (attackInfo.mCollisionPart == Enemy.COLLISION_PART.HEAD)
			{
				rate += card.get(GameStartDataCard.CARD.HEADSHOT_POINT);
				if(IsDebugMode() && card.get(GameStartDataCard.CARD.HEADSHOT_POINT) != 0)
				{
					Debug.Log("점수 증가(헤드샷) : " + card.get(GameStartDataCard.CARD.HEADSHOT_POINT) + "%");
				}
			}

			if(rate != 0 && IsDebugMode())
			{
				Debug.Log("점수 증가 총합 : " + rate + "% : " + score + "." + score * (1f + rate / 100f));
			}
		}
		rate += attackInfo.mAttacker.mStat_ScoreUp;
		// The attacker's ScoreUp stat is added to the card rate. Example: 25 with a total rate of
		// 20 gives 25 × 120 / 100 = 30. Damage above max HP raises the score beyond the stat.
		score = score * (100 + rate) / 100;

		GameResultData.mScore += score;

		UpdateScore();

		return GameResultData.mScore;
	}

	/// <summary>
	/// Spawns an enemy under this object at the given point and initialises it at the given level.
	/// On the first stage's wave index 1 with the tutorial on and exactly one grenade, every spawn
	/// becomes a ZOMBIE_ACIDER with HP scale 100. That is the same condition that triggers the
	/// grenade talk event.
	/// </summary>
	public Enemy AddEnemy(PrefabManager.ENEMY enemyIdx, float x, float y, float z, int level)
	{
		if (GameStartData.mTutorial == true && GameStartData.mStageIndex == 0 && mStageWaves.GetWaveIdx() == 1 && mPlayerScript.mStat_Grenade == 1)
		{
			enemyIdx = PrefabManager.ENEMY.ZOMBIE_ACIDER;
		}

		GameObject enemyPrefab = PrefabManager.GetInstance().GetEnemyPrefab(enemyIdx);

		GameObject enemy = AddGameObject(Instantiate(enemyPrefab, new Vector3(x, y, z), new Quaternion(0, 180, 0, 0)));
		Enemy enemyScript = enemy.GetComponent<Enemy>();
		enemyScript.Init(level);

		if (GameStartData.mTutorial == true && GameStartData.mStageIndex == 0 && mStageWaves.GetWaveIdx() == 1 && mPlayerScript.mStat_Grenade == 1)
		{
			enemyScript.SetHPScale(100);
		}

		return enemyScript;
	}

	public void NextWave()
    {
		// After the last wave, NextWave ends the game with GameClear instead of advancing.
		if (mStageWaves.IsLastWave() == false)
		{
			if (mGameState == GAMESTATE.PLAY)
            {
				if (GameStartData.mTutorial == true && GameStartData.mStageIndex == 0 && mStageWaves.GetWaveIdx() == 0 && mPlayerScript.mStat_Grenade == 0)
				{
					AddPresentCard(11, 0, 0);
					SoundManager.GetInstance().Play(SoundManager.SOUND.ITEM_GET);
					SetGameState(GAMESTATE.SUPPLY);
					return;
				}

				// Coming from PLAY, supply cards are rolled first: a 30% chance of one regular
				// card, plus a bonus type-52 card with the card's BULLET_DROP percent chance. With
				// any cards rolled, the state switches to SUPPLY and the wave advances on the
				// later call from SUPPLY. With none, it advances immediately.
				int supplies = 0;
				bool bonus = false;

				// 30% 확률
				if(Tools.Rand.CheckPercent(30))
				{
					supplies++;
				}

				// Test mode forces exactly one regular card, then the bonus roll can still add a
				// second.
				if (mTestMode)
				{
					supplies = 1;
				}

				GameStartDataCard card = GameStartData.mCard;
				if (card != null)
				{
					// X% 확률 추가지급.
					int rate = (int)card.get(GameStartDataCard.CARD.BULLET_DROP);
					if(IsDebugMode() && card.get(GameStartDataCard.CARD.BULLET_DROP) != 0)
					{
						Debug.Log("탄약 보급 확률 : " + card.get(GameStartDataCard.CARD.BULLET_DROP) + "%");
					}
					if (Tools.Rand.CheckPercent(rate))
					{
						bonus = true;
						supplies++;
					}
				}

				if (supplies > 0)
				{
					// Cards are spaced 350 apart around zero using integer math. Example: 2 cards
					// give startX -175, placing them at -175 and 175; 3 cards give -350, 0 and
					// 350.
					float startX = (supplies - 1) * -350 / 2;
					
					for (int i = 0; i < supplies; i++)
					{
						int assetType = 3;
						// The bonus card is always the last one.
						if (bonus && i == supplies - 1)
						{
							assetType = 52;
						}
						else
						{
							// Regular card odds by roll: 0–2 gives type 2 (3%), 3–7 type 17 (5%),
							// 8–17 type 11 (10%), 18–27 type 13 (10%), and the rest type 3 (72%).
							int kind = UnityEngine.Random.Range(0, 100);
							if (kind < 3)
							{
								assetType = 2;
							}
							else if (kind < 8)
							{
								assetType = 17;
							}
							else if (kind < 18)
							{
								assetType = 11;
							}
							else if (kind < 28)
							{
								assetType = 13;
							}
							else
							{
								assetType = 3;
							}
						}
						AddPresentCard(assetType, startX + i * 350, 0);
					}
					SoundManager.GetInstance().Play(SoundManager.SOUND.ITEM_GET);
					SetGameState(GAMESTATE.SUPPLY);
					return;
				}
            }
			else if (mGameState == GAMESTATE.SUPPLY)
			{
				// Coming from SUPPLY, the state returns to PLAY and the wave advances below.
				SetGameState(GAMESTATE.PLAY);
			}

			// Barrels are rerolled at every wave start.
			RandomBarrels();
			mStageWaves.NextWave();
            mEnemyCountInfo.InitEnemyCount(mStageWaves.GetKillEnemyCount(), mStageWaves.GetCurrentTotalEnemyCount());
            UpdateWaveInfo();

			GameResultData.mWave = mStageWaves.GetWaveIdx() + 1;

			SetScanLine(-5, new Color(1f, 0.7f, 0.7f));
            mWaveMessage.Show(mStageWaves.GetWaveIdx() + 1);
			SoundManager.GetInstance().Play(SoundManager.SOUND.WAVE_START, 1.5f);
		}
        else
        {
			GameClear();
        }
	}

	// 좀비 섬멸 판정.
	private float mRankScore = 0;
	private float mRankTotalEnemyCount = 0;
	/// <summary>
	/// Resets the rank score and caches the stage's total enemy count. AddRankScore divides by that
	/// count.
	/// </summary>
	public void InitRankScore()
	{
		mRankScore = 0;
		mRankTotalEnemyCount = mStageWaves.GetTotalEnemyCount();

		UpdateRank();
	}

	/// <summary>
	/// Each call adds TOP divided by the total enemy count, capped at TOP. Example: 40 enemies give
	/// 0.1 each, so all 40 reach 4. A total of 0 divides to infinity and is clamped to 4.
	/// </summary>
	public float AddRankScore()
	{
		// 최대값 해당 압도적.
		float score = RANK_CUTLINE_TOP / mRankTotalEnemyCount;

		mRankScore += score;
		if (mRankScore > RANK_CUTLINE_TOP)
		{
			mRankScore = RANK_CUTLINE_TOP;
		}

		UpdateRank();

		return mRankScore;
	}

	/// <summary>
	/// Removes 30% of the current score, so it never goes below zero. Example: 1.0 becomes 0.7,
	/// dropping from rank A to B.
	/// </summary>
	public float MinusRankScore()
	{
		mRankScore -= mRankScore * 0.3f;
		if (mRankScore < 0)
		{
			mRankScore = 0;
		}

		UpdateRank();

		return mRankScore;
	}

	public float GetRankScore()
	{
		return mRankScore;
	}

	public GameResultData.RANK GetRank()
	{
		return GetRank(GetRankScore());
	}

	/// <summary>
	/// The thresholds are half-open: a score exactly on a cutline gets the higher rank. For
	/// example, 0.5 is C-band's end and counts as B.
	/// </summary>
	public GameResultData.RANK GetRank(float rankScore)
	{
		if (rankScore < RANK_CUTLINE_C)
		{
			return GameResultData.RANK.RANK_D;
		}
		else if (rankScore < RANK_CUTLINE_B)
		{
			return GameResultData.RANK.RANK_C;
		}
		else if (rankScore < RANK_CUTLINE_A)
		{
			return GameResultData.RANK.RANK_B;
		}
		else if (rankScore < RANK_CUTLINE_S)
		{
			return GameResultData.RANK.RANK_A;
		}
		else
		{
			return GameResultData.RANK.RANK_S;
		}
	}

	/// <summary>
	/// Maps the language option to a text folder code, using EN for unknown values. It loads
	/// "Text/{lang}/Game_{lang}", splits it into lines, and returns line idx with "&lt;br&gt;"
	/// replaced by newlines. Returns null when idx is past the end. idx must not be negative, and a
	/// missing asset throws when .text is read.
	/// </summary>
	public static string LoadText(int idx)
	{
		string lang = "EN";
		switch(GlobalData.getOptionData().getLanguage())
		{
			case OptionSaveData.LANGUAGE_KR:
				lang = "KR";
				break;
			case OptionSaveData.LANGUAGE_EN:
				lang = "EN";
				break;
			case 3:
				lang = "JA";
				break;
			case 4:
				lang = "CN_HANT";
				break;
			case 7:
				lang = "ID";
				break;
			case 6:
				lang = "PT_BR";
				break;
			case 5:
				lang = "ES";
				break;
			case 8:
				lang = "ZH_HANS";
				break;
			case 9:
				lang = "IT";
				break;
			case 10:
				lang = "FR";
				break;
			case 11:
				lang = "DE";
				break;
			case 12:
				lang = "TH";
				break;
			case 13:
				lang = "TR";
				break;
			case 14:
				lang = "VI";
				break;
			case 15:
				lang = "HI";
				break;
			case 16:
				lang = "RU";
				break;
			default:
				lang = "EN";
				break;
		}
		string[] textList = Tools.String.GetStringLines((Resources.Load("Text/" + lang + "/Game_" + lang) as TextAsset).text);
        if (textList == null)
        {
            return null;
        }
        // An index equal to or past the line count returns null instead of throwing.
        if (idx >= textList.Length)
        {
            return null;
        }
        return textList[idx].Replace("<br>", "\n");
	}

    /// <summary>
    /// Every state change restarts the frame count that the SUPPLY and BOSS_APPEAR timings compare
    /// against.
    /// </summary>
    public void SetGameState(GAMESTATE gameState)
    {
		mGameState = gameState;
		mGameStateFrame = 0;
	}

	public GAMESTATE GetGameState()
    {
		return mGameState;
	}

	public int GetGameStateFrame()
    {
		return mGameStateFrame;
	}

	// 스캔라인.
	public void SetScanLine(float lineZ, Color darkness)
	{
		// A start value of -5 begins a sweep that FixedUpdate advances. Values of 50 or more leave
		// the sweep idle. The shaders are refreshed at once in either case.
		mScanLineZ = lineZ;
		mScanDarkness = darkness;

		RefreshShader();
	}

	public void ResetScanLine()
	{
		// 100 is past SCAN_LINE_Z_MAX, so the sweep stops and RefreshShader picks a non-scan
		// shader.
		this.SetScanLine(100, Color.white);
	}

	// 총알타임, 실명 쉐이더 갱신.
	public void RefreshShader()
	{
		// Sets the shader on every shared material by priority: an active scan sweep uses
		// "Custom/Scan"; otherwise bullet time or a blind debuff uses "Legacy Shaders/Diffuse",
		// and anything else uses "Mobile/Diffuse". Needs mPlayerScript once the scan is not
		// active.
		Material[] materialList = MaterialManager.GetInstance().mMaterialList;
		if (materialList != null)
		{
			for (int i = 0; i < materialList.Length; i++)
			{
				var mat = materialList[i];
				// The scan shader takes priority over the bullet-time and blind shader while the
				// sweep runs.
				if (mScanLineZ < SCAN_LINE_Z_MAX)
				{
					mat.shader = Shader.Find("Custom/Scan");
				}
				else if (mPlayerScript.IsBulletTime() || mPlayerScript.GetBuffDebuff(BuffDebuff.BUFF_DEBUFF.DEBUFF_BLIND) != null)
				{
					mat.shader = Shader.Find("Legacy Shaders/Diffuse");
				}
				else
				{
					mat.shader = Shader.Find("Mobile/Diffuse");
				}
			}
		}
	}

	// 적.
	public void RefreshEnemyShader()
    {
		if (mEnemyList != null)
		{
			for (int i = 0; i < mEnemyList.Length; i++)
			{
				mEnemyList[i].RefreshShader();
			}
		}
    }

    /*********************
	 * 
	 *  UI 갱신.
	 * 
	 *********************/
    public void UpdateWaveInfo()
    {
		// The wave number is shown 1-based. Only STAGE games show wave progress against the total;
		// other types pass 0 and 0.
		mWaveInfo.SetWave(mStageWaves.GetWaveIdx() + 1);
        if (GameStartData.mGameType == GameDefine.GAMETYPE.STAGE)
        {
            mEnemyCountInfo.SetWaveProgress(mStageWaves.GetWaveIdx() + 1, mStageWaves.GetTotalWave());
        }
        else
        {
            mEnemyCountInfo.SetWaveProgress(0, 0);
        }
    }

	public void UpdateScore()
	{
		mPlayerInfo.SetScore(GameResultData.mScore);
	}

	/// <summary>
	/// Converts the rank score into the rank and its progress within that band, clamped to 0..1 and
	/// shown as 0.1 + 0.9 × progress. Example: 0.7 is rank B with progress (0.7 - 0.5) / 0.5 = 0.4,
	/// shown as 0.46. The rank is also written to GameResultData.
	/// </summary>
	public void UpdateRank()
	{
		float rankScore = GetRankScore();

		GameResultData.RANK rank = GetRank(rankScore);
		float rankRate = 0;
		switch(rank)
		{
			case GameResultData.RANK.RANK_D:
				rankRate = rankScore / RANK_CUTLINE_C;
				break;
			case GameResultData.RANK.RANK_C:
				rankRate = (rankScore - RANK_CUTLINE_C) / (RANK_CUTLINE_B - RANK_CUTLINE_C);
				break;
			case GameResultData.RANK.RANK_B:
				rankRate = (rankScore - RANK_CUTLINE_B) / (RANK_CUTLINE_A - RANK_CUTLINE_B);
				break;
			case GameResultData.RANK.RANK_A:
				rankRate = (rankScore - RANK_CUTLINE_A) / (RANK_CUTLINE_S - RANK_CUTLINE_A);
				break;
			case GameResultData.RANK.RANK_S:
				rankRate = (rankScore - RANK_CUTLINE_S) / (RANK_CUTLINE_TOP - RANK_CUTLINE_S);
				break;
		}
		if (rankRate < 0)
		{
			rankRate = 0;
		}
		if (rankRate > 1)
		{
			rankRate = 1;
		}
		GameResultData.mRank = rank;
		mPlayerInfo.SetRank(rank, 0.1f + (rankRate * 0.9f));
	}

	public void UpdateGrenadeCount()
	{
		mGrenadeButton.SetGrenadeCount(mPlayerScript.mStat_Grenade);
	}

	public void UpdateBulletTimeCount()
	{
		mBulletTimeButton.SetBulletTimeCount(mPlayerScript.mStat_BulletTime);
	}

	public void UpdateShieldCount()
	{
		mShieldCount.SetShieldCount(mPlayerScript.mStat_Shield);
	}

	/*********************
	 * 
	 *  미션 체크.
	 * 
	 *********************/

	public void MissionCheck_Kill(PrefabManager.ENEMY enemytype, PrefabManager.WEAPON weaponid)
	{
		MissionCheck(enemytype, true, weaponid, false, 0);
	}

	public void MissionCheck_Headshot(int headshotcombo)
	{
		MissionCheck(PrefabManager.ENEMY.NONE, false, PrefabManager.WEAPON.NONE, true, headshotcombo);
	}

	public void MissionCheck(PrefabManager.ENEMY enemytype, bool enemydie, PrefabManager.WEAPON weaponid, bool headshot, int headshotcombo)
	{
		// A headshot adds to missions 10 and 24, a combo updates mission 25, and a kill adds to 23
		// and 17. Kills with weapons other than GRENADE, BARREL and BOOMER also count toward the
		// mission for their weapon type.
		MissionSaveData mh = GlobalData.getMissionHandler();
		if(headshot)
		{
            MissionAddCount(mh, 10);
            MissionAddCount(mh, 24);
        }
		if(headshotcombo > 0)
		{
			MissionAddCount(mh, 25, headshotcombo);
		}

        if (enemydie)
        {
            MissionAddCount(mh, 23);
            MissionAddCount(mh, 17);
        }

        if (weaponid != PrefabManager.WEAPON.GRENADE &&
			weaponid != PrefabManager.WEAPON.BARREL &&
			weaponid != PrefabManager.WEAPON.BOOMER)
		{
			if(enemydie && WeaponData.GetWeaponType(weaponid) == WeaponData.WEAPON_TYPE.HANDGUN)
			{
				MissionAddCount(mh, 11);
			}
			if (enemydie && WeaponData.GetWeaponType(weaponid) == WeaponData.WEAPON_TYPE.ASSAULT_RIFLE)
			{
				MissionAddCount(mh, 12);
			}
			if (enemydie && WeaponData.GetWeaponType(weaponid) == WeaponData.WEAPON_TYPE.SUBMACHINE_GUN)
			{
				MissionAddCount(mh, 13);
			}
			if (enemydie && WeaponData.GetWeaponType(weaponid) == WeaponData.WEAPON_TYPE.SHOTGUN)
			{
				MissionAddCount(mh, 14);
			}
			if (enemydie && WeaponData.GetWeaponType(weaponid) == WeaponData.WEAPON_TYPE.BAZOOKA)
			{
				MissionAddCount(mh, 15);
			}
			if (enemydie && WeaponData.GetWeaponType(weaponid) == WeaponData.WEAPON_TYPE.MINIGUN)
			{
				MissionAddCount(mh, 16);
			}
		}
	}

	/// <summary>
	/// Both overloads count nothing until the tutorial handler reports the tutorial as finished.
	/// </summary>
	public void MissionAddCount(MissionSaveData mh, int missionid)
	{
		if(TutorialHandler.getInstance().isTutorialEnd() == false)
		{
			return;
		}

		MissionAddCount(mh, missionid, 1);
	}

	public void MissionAddCount(MissionSaveData mh, int missionid, int count)
	{
		if(TutorialHandler.getInstance().isTutorialEnd() == false)
		{
			return;
		}

		MissionDataUnit mdu = mh.getMissionDataByID(missionid);
		if(mdu != null)
		{
			// Mission 25 stores the highest combo seen instead of a sum. Example: a record of 5
			// with a combo of 3 stays 5, and a combo of 7 raises it to 7.
			if(missionid == 25)
			{
				if(count > mdu.getRecordCount())
				{
					mh.setRecordCount(missionid, count, false);
				}
			}
			else
			{
				mh.addRecordCount(missionid, count, false);
			}
		}
	}

	public void SendGamePacket_Progress()
	{
	}
}
