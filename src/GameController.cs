/*
 * Runs one battle scene. Awake parks the controller in state -1, and init builds the chosen main
 * hero and an optional partner from prefabs, applies one-shot and passive bonuses, sets up UI and
 * music, and starts EnterBattle, which plays the entry run once ready is set. Update then drives a
 * small state machine held in the static state field: 4 ends the battle as a win, and 5 handles
 * the death of the hero on screen by bringing in the partner or ending the battle. A loss may open
 * a reborn panel whose ToReborn restarts the fight. Otherwise ToDead and WaitRestart record
 * achievement entries, Exit fades to black, and dispose tears everything down before the next
 * scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
	public bool testNoPlayer;
	/// <summary>
	/// Played by ToDead in Chapter and Boss modes before the scene exits.
	/// </summary>
	public GameOverUIControl gameOverControl;

	/// <summary>
	/// The five plain fields frame the main hero and the five Vice fields frame the partner.
	/// Whichever hero is on screen has its set scaled big and the other set scaled small.
	/// </summary>
	public GuiScaleControl guiHP;
	public GuiScaleControl guiRedHP;
	public GuiScaleControl guiImg;
	public GuiScaleControl guiDi;
	public GuiScaleControl guiBlack;
	public GuiScaleControl guiHPVice;
	public GuiScaleControl guiRedHPVice;
	public GuiScaleControl guiImgVice;
	public GuiScaleControl guiDiVice;
	public GuiScaleControl guiBlackVice;

	public GUITexture btnSkill;
	/// <summary>
	/// Holds one skill icon per hero: index 0 for the main hero and index 1 for the partner. It has
	/// length 2 only when a partner exists, so index 1 is only read in paths that have one.
	/// </summary>
	private Texture[] playerIcon;

	public GUITexture playerHeadImg;
	public GUITexture viceplayerHeadImg;

	/// <summary>
	/// Battle state shared through a static field. -1 makes Update do nothing, 0 is set by GameOver
	/// and ends HpRecover, 1 to 3 need no work in Update, 4 means the battle is won, and 5 means
	/// the current hero has died.
	/// </summary>
	public static int state;
	/// <summary>
	/// ChangePlayer uses this as scratch space while it swaps the two heroes' positions, and the
	/// state 5 branch of Update reads it as the spot where the next hero appears.
	/// </summary>
	public static Vector3 curPosition;
	public static bool isMouseDown;

	/// <summary>
	/// These fields always point at the hero now in control. ChangePlayer, resetPlayer and the
	/// state 5 branch of Update rewrite them, so other code that reads them follows every hero
	/// switch.
	/// </summary>
	[NonSerialized]
	public PlayerAttribute curPlayerAttr;
	[NonSerialized]
	public Transform curPlayerTransform;
	[NonSerialized]
	public Transform curPlayerTriggerTransform;
	[NonSerialized]
	public Transform curViceTransform;

	/// <summary>
	/// paths starts with the current hero's position and is cleared when only one hero is left.
	/// Together with dist and curViceTransform it records where the partner trails behind.
	/// </summary>
	[NonSerialized]
	public List<Vector3> paths;
	[NonSerialized]
	public float dist;

	/// <summary>
	/// Filled by ProcessMagic from the GetItemRange magic value each time reset runs.
	/// </summary>
	public float mValueGetItemRange;
	private GameObject player;
	private GameObject viceplayer;
	[NonSerialized]
	public PlayerAttribute playerAttr;
	[NonSerialized]
	public PlayerAttribute viceplayerAttr;
	private MovePlayer playerMove;
	private MovePlayer viceplayerMove;

	private string assetGeneral;
	private string assetViceGeneral;

	public GUITexture blackbg;
	public GameObject ui;
	public GameObject uiNGUI;
	public Transform nguiRoot;
	public float exitWaitTime;
	private Color tmpColor;

	/// <summary>
	/// Number of heroes still able to fight: 2 with a partner, 1 without. It drops by one when a
	/// hero dies while a partner is left, and ToReborn restores it.
	/// </summary>
	[NonSerialized]
	public int playerAmount;
	[NonSerialized]
	public WakanControl wakanControl;
	public SpecialAttrEffectControl specialEffect;

	/// <summary>
	/// NonSerialized keeps these public runtime values out of Unity's saved scene data. Of the buff
	/// flags, only criticalBuff is cleared here, in dispose.
	/// </summary>
	[NonSerialized]
	public bool atkBuff;
	[NonSerialized]
	public bool defBuff;
	[NonSerialized]
	public bool speedBuff;
	[NonSerialized]
	public float atkBuffTime;
	[NonSerialized]
	public float defBuffTime;
	[NonSerialized]
	public float speedBuffTime;

	[NonSerialized]
	public bool criticalBuff;
	[NonSerialized]
	public float criticalBuffTime;

	public GameObject criticalEffectNu;

	/// <summary>
	/// Set once per init from UserData.UseTemporaryMagicValue. The first two are also passed to
	/// each hero's PlayerAttribute.Init.
	/// </summary>
	[NonSerialized]
	public bool temporaryMagicSkill;
	[NonSerialized]
	public bool temporaryMagicAttr;
	[NonSerialized]
	public bool temporaryHpRecoverByHurt;
	[NonSerialized]
	public bool temporaryHurtReduce;
	[NonSerialized]
	public bool temporaryCriticalTime;

	public RebornPanelControl rebornUI;
	public bool canReborn;

	public List<Attribute> listEnemy;
	public KillAmountControl killAmountControl;
	public BattleUnlockControl buControl;
	public BattleUIControl buiControl;

	public GameObject camera1;
	public GameObject cameraUI;

	public GameObject podi;

	public AboutChapterControl chapterControl;

	//战斗成就
	public static bool finalBoss;
	public static int skillUseTimes;
	public static float finalBossTime;
	public static int defendbreakTimes;
	public static int criticalTimes;

	//用于测试
	public bool testMode;
	/// <summary>
	/// EnterBattle waits until this is true, the Escape exit only works once it is true, testMode
	/// sets it in Awake, and dispose clears it.
	/// </summary>
	public static bool ready;
	public static LevelMusicManager music;//音乐管理器
	private MapControl mapControl;
	private GameObject bundary;
	[NonSerialized]
	public float playerAttrAvr;
	[NonSerialized]
	public BossAttrDynModel bossDynModel;
	[NonSerialized]
	public DefendDataControl defendControl;

	private void Awake ()
	{
		// The boundary object stays inactive while heroes and UI are built. init turns it back on,
		// and dispose turns it off again.
		bundary = GameObject.FindWithTag ("Bundary");
		bundary.SetActive (false);
		// In test mode a fixed chapter is chosen and the battle starts at once. Otherwise init is
		// left to other code and only the map manager is looked up.
		if (testMode) {
			ready = true;
			Globe.CurChooseChapter = 20;
			init ();
		} else if (mapControl == null) {
			mapControl = GameObject.FindWithTag ("MapManager").GetComponent<MapControl> ();
		}
		if (music == null) {
			music = GameObject.FindWithTag ("AudioManager").GetComponent<LevelMusicManager> ();
		}
		// Keeps Update idle until init has finished and set state to 1.
		state = -1;
	}

	/// <summary>
	/// Points the current-hero fields back at the main hero and starts a fresh trail from its
	/// position. curViceTransform is null when no partner was created.
	/// </summary>
	private void resetPlayer ()
	{
		curPlayerAttr = playerAttr;
		curPlayerTransform = playerAttr.gameObject.transform;
		curPlayerTriggerTransform = playerAttr.triggerScript.transform;
		curViceTransform = viceplayer == null ? null : viceplayer.transform;
		paths = new List<Vector3> ();
		paths.Add (curPlayerTransform.position);
		// dist is the starting gap between the main hero and the partner, measured from the first
		// point in paths; without a partner nothing follows.
		dist = curViceTransform == null ? 0 : (paths [0] - curViceTransform.position).magnitude;
	}

	/// <summary>
	/// Restores the main hero's skill icon and wakan need, then reapplies the lasting magic bonuses
	/// and the one-shot wakan refill. ToReborn calls this again, which is why ProcessMagic restarts
	/// its coroutine.
	/// </summary>
	private void reset ()
	{
		btnSkill.texture = playerIcon [0];
		wakanControl.needAmount = playerAttr.needWakanCount;
		ProcessMagic ();
		ProcessTemporaryMagic ();
	}

	public void init ()
	{
		// Memory is cleared before the hero prefabs load, and RecoverRes keeps clearing it every
		// 10 seconds until dispose stops all coroutines.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		StartCoroutine (RecoverRes ());
		playerAttrAvr = 0f;
		// Starts the fade overlay fully transparent. Exit later raises its alpha to black out the
		// screen.
		tmpColor = blackbg.color;
		tmpColor.a = 0;
		blackbg.color = tmpColor;
		// When game data was never loaded, data is loaded here and hero IDs 3 and 5 are used, so
		// the scene can run on its own.
		if (!DataManager.Is_Loaded) {
			DataManager.initData ();
			UserData.curGeneralsID = 3;
			UserData.CurViceGeneralID = 5;
		}
		UserData.userEquips [0] = EquipManager.GetGeneralUseEquip (UserData.curGeneralsID);
		UserData.userEquips [1] = EquipManager.GetGeneralUseEquip (UserData.CurViceGeneralID);
		UserData.dicResultCommon.Clear ();
		UserData.dicResultGeneral.Clear ();
		UserData.dicResultViceGeneral.Clear ();
		Globe.curBattleCompletedAchievement.Clear ();
		//统计设置
		finalBoss = false;
		skillUseTimes = 0;
		defendbreakTimes = 0;
		criticalTimes = 0;

		// A chapter value of 0 gives no final boss (-1). Every other chapter looks up its boss in
		// GameConfig.dicChapter, which throws if the chapter is missing.
		if (Globe.gamemode == GameModeEnum.Chapter || Globe.gamemode == GameModeEnum.Defend) {
			if (Globe.CurChooseChapter == 0) { //通关奖励界面
				Globe.curFinalBossID = -1;
			} else {
				Globe.curFinalBossID = GameConfig.dicChapter [Globe.CurChooseChapter];
			}
		}
		// Each call both reports and uses up a one-shot magic, so the result is kept in a flag for
		// the rest of the battle.
		if (UserData.UseTemporaryMagicValue (MagicTypeEnum.ImproveSkill)) {
			temporaryMagicSkill = true;
		} else {
			temporaryMagicSkill = false;
		}
		if (UserData.UseTemporaryMagicValue (MagicTypeEnum.ImproveAtt)) {
			temporaryMagicAttr = true;
		} else {
			temporaryMagicAttr = false;
		}
		if (UserData.UseTemporaryMagicValue (MagicTypeEnum.HpRecoverByHurtSever)) {
			temporaryHpRecoverByHurt = true;
		} else {
			temporaryHpRecoverByHurt = false;
		}
		if (UserData.UseTemporaryMagicValue (MagicTypeEnum.HurtReduceSever)) {
			temporaryHurtReduce = true;
		} else {
			temporaryHurtReduce = false;
		}
		if (UserData.UseTemporaryMagicValue (MagicTypeEnum.CriticalAddTimeSever)) {
			temporaryCriticalTime = true;
		} else {
			temporaryCriticalTime = false;
		}
		// These four one-shot magics are used up here without their results being stored.
		UserData.UseTemporaryMagicValue (MagicTypeEnum.GetAttItem);
		UserData.UseTemporaryMagicValue (MagicTypeEnum.GetWeapon);
		UserData.UseTemporaryMagicValue (MagicTypeEnum.GetMagic);
		UserData.UseTemporaryMagicValue (MagicTypeEnum.GetMoney);
		GeneralsModel gmData = GameConfig.dicGeneralsConf [UserData.curGeneralsID];
		assetGeneral = gmData.asset.Trim ();
		assetViceGeneral = string.Empty;
		// The prefab path is built from the trimmed asset name in the hero's config entry.
		player = (GameObject)Instantiate (Resources.Load ("Prefab/generals/" + assetGeneral));
		playerAttr = player.GetComponent<PlayerAttribute> ();
		playerMove = player.GetComponent<MovePlayer> ();
		playerAttr.Init (true, temporaryMagicSkill, temporaryMagicAttr);
		playerAttr.Show ();
		// The main hero starts at x = -12 and the partner 1.5 units behind at x = -13.5. ToReborn
		// puts them back at the same points.
		player.transform.position = new Vector3 (-12f, 0f, 0.1f);
		// A partner ID of -1 means no partner. In that case viceplayer, viceplayerAttr and
		// viceplayerMove stay null, and playerAmount is 1.
		if (UserData.CurViceGeneralID != -1) { //有副将时
			GeneralsModel gmViceData = GameConfig.dicGeneralsConf [UserData.CurViceGeneralID];
			assetViceGeneral = gmViceData.asset.Trim ();
			viceplayer = (GameObject)Instantiate (Resources.Load ("Prefab/generals/" + assetViceGeneral));
			viceplayerAttr = viceplayer.GetComponent<PlayerAttribute> ();
			viceplayerMove = viceplayer.GetComponent<MovePlayer> ();
			viceplayerAttr.Init (false, temporaryMagicSkill, temporaryMagicAttr);
			viceplayerAttr.Hide ();
			viceplayer.transform.position = new Vector3 (-13.5f, 0f, 0.1f);
			playerAmount = 2;
			playerIcon = new Texture[2];
			playerIcon [0] = (Texture)Resources.Load ("BattleUI/skillIcon/zbjm-jn3-" + UserData.curGeneralsID);
			playerIcon [1] = (Texture)Resources.Load ("BattleUI/skillIcon/zbjm-jn3-" + UserData.CurViceGeneralID);
			playerHeadImg.texture = (Texture)Resources.Load ("BattleUI/headimgicon/" + gmData.ID + "-4");
			viceplayerHeadImg.texture = (Texture)Resources.Load ("BattleUI/headimgicon/" + gmViceData.ID + "-4");
		} else {
			playerIcon = new Texture[1];
			playerIcon [0] = (Texture)Resources.Load ("BattleUI/skillIcon/zbjm-jn3-" + UserData.curGeneralsID);
			playerHeadImg.texture = (Texture)Resources.Load ("BattleUI/headimgicon/" + gmData.ID + "-4");
			playerAmount = 1;
		}

		//boss属性动态设置
		if (Globe.gamemode == GameModeEnum.Boss) {
			// The last table entry is the fallback. The loop takes the first entry whose range
			// [Pattr, PattrNext) holds playerAttrAvr. With playerAttrAvr at 0, an entry with Pattr
			// 0 and PattrNext 100 would be chosen. An empty table makes the fallback index -1 and
			// throws.
			int bossDynLen = GameConfig.listBossAttrDyn.Count;
			bossDynModel = GameConfig.listBossAttrDyn [bossDynLen - 1];
			for (int i = 0; i < bossDynLen; i++) {
				BossAttrDynModel tmpBossDynModel = GameConfig.listBossAttrDyn [i];
				if (tmpBossDynModel.PattrNext > playerAttrAvr && tmpBossDynModel.Pattr <= playerAttrAvr) {
					bossDynModel = tmpBossDynModel;
					break;
				}
			}
		}

		specialEffect.init (this);
		// resetPlayer, ProcessPassive and ToReborn leave out the partner when none was chosen.
		resetPlayer ();
		// The enemy list and wakanControl are set before ProcessPassive and reset, which read or
		// write them.
		listEnemy = new List<Attribute> ();
		wakanControl = GetComponentInChildren<WakanControl> ();
		ProcessPassive ();
		reset ();
		state = 1;
		// Test switch that hides both heroes after setup while the rest of the battle keeps
		// running.
		if (testNoPlayer) {
			player.SetActive (false);
			if (viceplayer != null) viceplayer.SetActive (false);
		}
		UpdateKillShow ();
		camera1.SetActive (true);
		cameraUI.SetActive (true);
		podi.SetActive (true);
		if (music == null) {
			music = GameObject.FindWithTag ("AudioManager").GetComponent<LevelMusicManager> ();
		}
		if (!testMode) {
			if (Globe.gamemode == GameModeEnum.Boss) {
				music.PlayRandomMusic2 ();
			} else {
				music.PlayRandomMusic ();
			}
			if (mapControl == null) {
				mapControl = GameObject.FindWithTag ("MapManager").GetComponent<MapControl> ();
			}
		}

		bundary.SetActive (true);
		wakanControl.init ();
		buiControl.init ();
		buControl.init ();
		chapterControl.init ();
		if (Globe.gamemode == GameModeEnum.Chapter) {
			uiNGUI.SetActive (true);
		} else {
			// Modes other than Chapter hide the Zhan child. Defend mode also adds its own UI
			// prefab under the NGUI root at unit scale.
			uiNGUI.transform.FindChild ("Zhan").gameObject.SetActive (false);
			//初始化防守模式的UI
			if (Globe.gamemode == GameModeEnum.Defend) {
				GameObject goUIDefend = (GameObject)Instantiate (Resources.Load ("BattleUI/UIDefend"));
				goUIDefend.transform.parent = nguiRoot;
				goUIDefend.transform.localPosition = Vector3.zero;
				goUIDefend.transform.localScale = new Vector3 (1f, 1f, 1f);
				defendControl = goUIDefend.GetComponent<DefendDataControl> ();
				defendControl.nguiRoot = nguiRoot;
			}
		}

		StartCoroutine (EnterBattle (true));
	}

	/// <summary>
	/// Entry sequence, used both at the start (isStart true) and after a reborn. The wait loop ends
	/// as soon as ready is true, whatever StoryControl.dialoguing holds.
	/// </summary>
	private IEnumerator EnterBattle (bool isStart)
	{
		while (!ready || StoryControl.dialoguing) {
			if (ready) {
				break;
			}
			yield return new WaitForSeconds (0.5f);
		}
		if (isStart) {
			//成就
			if (Globe.curFinalBossID != -1) {
				// One delayed info message is started for each matching achievement entry, and
				// each one reports the same boss ID.
				List<AchievementModel> listAchievement = AchievementManager.CheckAchivement (AchievementTypeEnum.DefeatBossIfHp, Globe.curFinalBossID);
				if (listAchievement != null) {
					int achLen = listAchievement.Count;
					for (int i = 0; i < achLen; i++) {
						StartCoroutine (ShowAchivementInfo (Globe.curFinalBossID));
					}
				}
			}
		}
		
		// Every 0.02 s the velocity is set to speed, and speed falls by 25 per second. Starting at
		// 17, it takes (17 + 7) / 25 = 0.96 s to reach -7. So the hero dashes right, then drifts
		// back, then stops, and dialogue is released.
		float speed = 17;
		float lastTime = Time.time;
		while (true) {
			if (curPlayerTransform != null) {
				curPlayerTransform.rigidbody.velocity = new Vector3 (speed, 0f, 0f);
				speed -= 25 * (Time.time - lastTime);
				lastTime = Time.time;
				if (curPlayerTransform.rigidbody.velocity.x <= -7) {
					curPlayerTransform.rigidbody.velocity = Vector3.zero;
					StoryControl.dialoguing = false;
					break;
				}
			} else {
				// If there is no current hero, the run is skipped and the rest of the sequence
				// goes on.
				break;
			}
			yield return new WaitForSeconds (0.02f);
		}
		// After a reborn, state returns to 1 after a 1.5 s pause. On first entry, Defend mode
		// queues its five intro messages.
		if (!isStart) {
			yield return new WaitForSeconds (1.5f);
			state = 1;
		} else {
			if (Globe.gamemode == GameModeEnum.Defend) {
				InformationManager.Add (InformationEnum.EnterDefendMode1);
				InformationManager.Add (InformationEnum.EnterDefendMode2);
				InformationManager.Add (InformationEnum.EnterDefendMode3);
				InformationManager.Add (InformationEnum.EnterDefendMode4);
				InformationManager.Add (InformationEnum.EnterDefendMode5);
			}
		}
	}

	private IEnumerator ShowAchivementInfo (int bossid)
	{
		yield return new WaitForSeconds (3f);
		InformationManager.AddAchivementInfoByDefeatChapter (bossid);
	}

	/// <summary>
	/// The AllHpRecoverPS value is a fraction of max HP restored every 5 seconds. Starting the
	/// coroutine by name lets StopCoroutine("HpRecover") remove a copy left from an earlier reset,
	/// so a reborn does not stack heals.
	/// </summary>
	private void ProcessMagic ()
	{
		float valueAllRecoverPS = UserData.GetMagicValue (MagicTypeEnum.AllHpRecoverPS);
		if (valueAllRecoverPS > 0) { //回血BUFF
			StopCoroutine ("HpRecover");
			StartCoroutine ("HpRecover", valueAllRecoverPS);
		}
		mValueGetItemRange = UserData.GetMagicValue (MagicTypeEnum.GetItemRange);
	}

	//处理一次性神曜技能
	private void ProcessTemporaryMagic ()
	{
		bool tmValue = UserData.UseTemporaryMagicValue (MagicTypeEnum.GetWakanAmount);
		//处理一次性自动回神曜
		if (tmValue) {
			// The one-shot wakan magic sets the wakan count straight to 3.
			wakanControl.curWakanCount = 3;
		}
	}

	/// <summary>
	/// With value 0.02 and maxHP 1000, each tick heals 20 HP. With two heroes alive both are
	/// healed, otherwise only the current one. state is checked after the heal, so one more tick
	/// runs after the battle ends.
	/// </summary>
	private IEnumerator HpRecover (float value)
	{
		while (true) {
			yield return new WaitForSeconds (5);
			if (playerAmount > 1) {
				playerAttr.AddjustHP (value * playerAttr.maxHP);
				viceplayerAttr.AddjustHP (value * viceplayerAttr.maxHP);
			} else {
				curPlayerAttr.AddjustHP (value * curPlayerAttr.maxHP);
			}
			if (state == 0) {
				break;
			}
		}
	}

	private void ProcessPassive ()
	{
		// BeforeBattle and ToDie always fire. A faction trigger fires only when a partner exists
		// and both heroes share group 0, 1 or 2.
		specialEffect.TriggerPassive (null, TriggerEnum.BeforeBattle);
		if (viceplayerAttr != null && playerAttr.group == viceplayerAttr.group) {
			switch (playerAttr.group) {
			case 0:
				specialEffect.TriggerPassive (null, TriggerEnum.WithWei);
				break;
			case 1:
				specialEffect.TriggerPassive (null, TriggerEnum.WithShu);
				break;
			case 2:
				specialEffect.TriggerPassive (null, TriggerEnum.WithWu);
				break;
			}
		}
		specialEffect.TriggerPassive (null, TriggerEnum.ToDie);
	}
	
	/// <summary>
	/// Runs until StopAllCoroutines in dispose, clearing unused assets and forcing a garbage
	/// collection every 10 seconds.
	/// </summary>
	IEnumerator RecoverRes ()
	{
		while (true) {
			Resources.UnloadUnusedAssets ();
			System.GC.Collect ();
			yield return new WaitForSeconds (10);
		}
	}

	public void UpdateKillShow ()
	{
		killAmountControl.Show ();
	}

	/// <summary>
	/// Does nothing unless both heroes are alive. The hero leaving the screen is hidden, and the
	/// two swap positions through the static curPosition. The touch state carries over so the move
	/// in progress goes on, then the other hero is shown and made current.
	/// </summary>
	public void ChangePlayer ()
	{
		if (playerAmount > 1) {
			if (curPlayerAttr == playerAttr) { //当前是主角
				StartCoroutine (guiDi.ScaleSmall ());
				StartCoroutine (guiHP.ScaleSmall ());
				StartCoroutine (guiRedHP.ScaleSmall ());
				StartCoroutine (guiImg.ScaleSmall ());
				StartCoroutine (guiBlack.ScaleSmall ());
				StartCoroutine (guiDiVice.ScaleBig ());
				StartCoroutine (guiHPVice.ScaleBig ());
				StartCoroutine (guiRedHPVice.ScaleBig ());
				StartCoroutine (guiImgVice.ScaleBig ());
				StartCoroutine (guiBlackVice.ScaleBig ());
				playerAttr.Hide ();
				viceplayerMove.isMouseDown = playerMove.isMouseDown;
				curPosition = player.transform.position;
				player.transform.position = viceplayer.transform.position;
				viceplayer.transform.position = curPosition;
				viceplayerMove.reset ();
				viceplayerAttr.Show ();
				curPlayerAttr = viceplayerAttr;
				curPlayerTransform = viceplayer.transform;
				curPlayerTriggerTransform = viceplayerAttr.triggerScript.transform;
				curViceTransform = player.transform;
				music.PlayGeneralAudio (curPlayerAttr.id, 1);
				btnSkill.texture = playerIcon [1];
				// The second argument is 0 when the partner takes over and 1 when the main hero
				// does, the same values used in the state 5 branch of Update.
				wakanControl.ChangeSkillBtnState (viceplayerAttr.needWakanCount, 0);
			} else {
				StartCoroutine (guiDiVice.ScaleSmall ());
				StartCoroutine (guiHPVice.ScaleSmall ());
				StartCoroutine (guiRedHPVice.ScaleSmall ());
				StartCoroutine (guiImgVice.ScaleSmall ());
				StartCoroutine (guiBlackVice.ScaleSmall ());
				StartCoroutine (guiDi.ScaleBig ());
				StartCoroutine (guiHP.ScaleBig ());
				StartCoroutine (guiRedHP.ScaleBig ());
				StartCoroutine (guiImg.ScaleBig ());
				StartCoroutine (guiBlack.ScaleBig ());
				viceplayerAttr.Hide ();
				playerMove.isMouseDown = viceplayerMove.isMouseDown;
				curPosition = viceplayer.transform.position;
				viceplayer.transform.position = player.transform.position;
				player.transform.position = curPosition;
				playerMove.reset ();
				playerAttr.Show ();
				curPlayerAttr = playerAttr;
				curPlayerTransform = player.transform;
				curPlayerTriggerTransform = playerAttr.triggerScript.transform;
				curViceTransform = viceplayer.transform;
				music.PlayGeneralAudio (curPlayerAttr.id, 1);
				btnSkill.texture = playerIcon [0];
				wakanControl.ChangeSkillBtnState (playerAttr.needWakanCount, 1);
			}
		}
	}

	private void Update ()
	{
		
		if (state == -1) {
			return;
		}
		// Escape leaves the battle at any time once ready is set. It records the same four
		// counters as WaitRestart, sends Chapter to the Chapter scene, Boss to Magic and Defend to
		// Rank, and loads the Loading scene after dispose.
		if (Input.GetKeyDown (KeyCode.Escape) && ready) { //退出战斗
			TalkingGameSDK.getInstance ().MissionFailed (chapterControl.strChapterName, TextManager.GetText (200003));
			//统计
			Globe.curBattleCompletedAchievement.Add (new int[]{ 
				6,
				UserData.KillCount,
				-1
			});
			Globe.curBattleCompletedAchievement.Add (new int[]{ 
				4,
				UserData.CriticalCount,
				-1
			});
			Globe.curBattleCompletedAchievement.Add (new int[]{ 
				15,
				UserData.DefendBreakCount,
				-1
			});
			Globe.curBattleCompletedAchievement.Add (new int[]{ 
				14,
				UserData.UseSkillCount,
				-1
			});

			ResetPlayerUIScale ();
			if (Globe.gamemode == GameModeEnum.Chapter) {
				Globe.loadName = "Chapter";
			} else if (Globe.gamemode == GameModeEnum.Boss) {
				Globe.loadName = "Magic";
			} else if (Globe.gamemode == GameModeEnum.Defend) {
				Globe.loadName = "Rank";
			}

			music.PlayAmbientSoundInRandom (-1);
			if (!testMode) {
				mapControl.Hide ();
			}
			dispose ();
			Resources.UnloadUnusedAssets ();
			System.GC.Collect ();
			Application.LoadLevel ("Loading");
			return;
		}
		// States 1 to 3 need no work here. State 4 ends the battle as a win, and state 5 handles a
		// hero's death.
		if (state == 1 || state == 2 || state == 3) {
		} else if (state == 4) {
			GameOver (true);
		} else if (state == 5) {
			// With a partner still alive, the survivor takes over at the static curPosition with
			// the static isMouseDown. Otherwise the battle is lost.
			if (playerAmount - 1 > 0) {
				InformationManager.SetSoundType (SoundLayerIndexEnum.InfoNormal, 1);
				InformationManager.Add (InformationEnum.GeneralDie, curPlayerAttr.strName);
				float valueMagicDeadOne = UserData.GetMagicValue (MagicTypeEnum.DeadOneFullState);
				// If the main hero is gone or dead, the partner takes over. Otherwise the partner
				// was the one who died and the main hero comes back.
				if (player == null || playerAttr.isDead) { //换角色时
					StartCoroutine (guiDi.ScaleSmall ());
					StartCoroutine (guiHP.ScaleSmall ());
					StartCoroutine (guiRedHP.ScaleSmall ());
					StartCoroutine (guiImg.ScaleSmall ());
					StartCoroutine (guiBlack.ScaleSmall ());
					StartCoroutine (guiDiVice.ScaleBig ());
					StartCoroutine (guiHPVice.ScaleBig ());
					StartCoroutine (guiRedHPVice.ScaleBig ());
					StartCoroutine (guiImgVice.ScaleBig ());
					StartCoroutine (guiBlackVice.ScaleBig ());
					viceplayer.transform.position = curPosition;
					viceplayerMove.isMouseDown = isMouseDown;
					viceplayerAttr.Show ();
					curPlayerAttr = viceplayerAttr;
					curPlayerTransform = viceplayer.transform;
					curPlayerTriggerTransform = viceplayerAttr.triggerScript.transform;
					btnSkill.texture = playerIcon [1];
					wakanControl.ChangeSkillBtnState (viceplayerAttr.needWakanCount, 0);
					// With the DeadOneFullState magic, the surviving hero also gets full HP and
					// full wakan.
					if (valueMagicDeadOne > 0) {
						viceplayerAttr.AddjustHP (viceplayerAttr.maxHP);
						wakanControl.wakan = wakanControl.maxWakan;
					}
				} else {
					StartCoroutine (guiDiVice.ScaleSmall ());
					StartCoroutine (guiHPVice.ScaleSmall ());
					StartCoroutine (guiRedHPVice.ScaleSmall ());
					StartCoroutine (guiImgVice.ScaleSmall ());
					StartCoroutine (guiBlackVice.ScaleSmall ());
					StartCoroutine (guiDi.ScaleBig ());
					StartCoroutine (guiHP.ScaleBig ());
					StartCoroutine (guiRedHP.ScaleBig ());
					StartCoroutine (guiImg.ScaleBig ());
					StartCoroutine (guiBlack.ScaleBig ());
					player.transform.position = curPosition;
					playerMove.isMouseDown = isMouseDown;
					playerAttr.Show ();
					curPlayerAttr = playerAttr;
					curPlayerTransform = player.transform;
					curPlayerTriggerTransform = playerAttr.triggerScript.transform;
					btnSkill.texture = playerIcon [0];
					wakanControl.ChangeSkillBtnState (playerAttr.needWakanCount, 1);
					if (valueMagicDeadOne > 0) {
						playerAttr.AddjustHP (playerAttr.maxHP);
						wakanControl.wakan = wakanControl.maxWakan;
					}
				}
				// Only one hero is left, so state 2 is used, nothing trails behind anymore, and
				// paths is emptied.
				playerAmount--;
				state = 2;
				curViceTransform = null;
				paths.Clear ();
			} else {
				GameOver (false);
			}
		}
	}

	private void GameOver (bool win)
	{
		// state 0 stops Update from calling GameOver again and makes HpRecover end.
		state = 0;
		if (win) {
			specialEffect.TriggerPassive (null, TriggerEnum.BattleResult);
			Globe.loadName = "BattleOver";
			// On a win, WaitRestart waits up to 10 seconds for BuffItem objects to be picked up
			// before the exit run.
			exitWaitTime = 10;
			StartCoroutine (WaitRestart (win));
		} else {
			// A reborn is offered only when canReborn is set and the mode is not Defend. Dialogue
			// is flagged to hold other action while the panel is open.
			if (canReborn && Globe.gamemode != GameModeEnum.Defend) {
				rebornUI.gameObject.SetActive (true);
				rebornUI.ShowCharacterImg (UserData.curGeneralsID);
				StoryControl.dialoguing = true;
			} else {
				if (Globe.gamemode == GameModeEnum.Defend) {
					defendControl.Stop ();
				}
				ToDead ();
			}
		}
	}

	/// <summary>
	/// Called from the reborn panel. It restores playerAmount from the chosen partner ID, revives
	/// and fully heals the heroes, and makes the main hero current before positions and the trail
	/// are rebuilt.
	/// </summary>
	public void ToReborn ()
	{
		rebornUI.gameObject.SetActive (false);
		if (UserData.CurViceGeneralID != -1) {
			playerAmount = 2;
		} else {
			playerAmount = 1;
		}
		// Both heroes, or the main hero alone when no partner was chosen, return with full HP and
		// become active again. The main hero is made current before positions and paths are rebuilt.
		playerAttr.isDead = false;
		if (viceplayerAttr != null) viceplayerAttr.isDead = false;
		playerAttr.hp = playerAttr.maxHP;
		if (viceplayerAttr != null) viceplayerAttr.hp = viceplayerAttr.maxHP;
		player.SetActive (true);
		if (viceplayer != null) viceplayer.SetActive (true);
		if (curPlayerAttr != playerAttr) {
			ChangePlayer ();
		} else {
			playerAttr.Show ();
			if (viceplayerAttr != null) viceplayerAttr.Hide ();
		}
		player.transform.position = new Vector3 (-12f, 0f, 0.1f);
		if (viceplayer != null) viceplayer.transform.position = new Vector3 (-13.5f, 0f, 0.1f);
		resetPlayer ();
		reset ();

		//清除信息框
		InformationManager.ClearInfo ();
		InformationManager.ClearComment ();
		
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		// Reports the reborn to the analytics SDK as a purchase named "reborn".
		TalkingGameSDK.getInstance ().Purchase ("reborn", 1, 0);
		StartCoroutine (EnterBattle (false));
	}

	/// <summary>
	/// Chooses the next scene and how long to wait before leaving based on the mode. Chapter and
	/// Boss show the game-over UI and wait 3 s, while Defend hides its own UI and waits 1 s.
	/// </summary>
	public void ToDead ()
	{
		if (Globe.gamemode == GameModeEnum.Chapter) {
			Globe.loadName = "Chapter";
			gameOverControl.Do ();
			exitWaitTime = 3;
		} else if (Globe.gamemode == GameModeEnum.Boss) {
			Globe.loadName = "Magic";
			gameOverControl.Do ();
			exitWaitTime = 3;
		} else if (Globe.gamemode == GameModeEnum.Defend) {
			Globe.loadName = "BattleOver";
			defendControl.gameObject.SetActive (false);
			exitWaitTime = 1;
		}
		rebornUI.gameObject.SetActive (false);
		ui.SetActive (false);
		uiNGUI.SetActive (false);
		StartCoroutine (WaitRestart (false));
	}

	/// <summary>
	/// Records the end-of-battle counters, plus the defend time as type 19 in Defend mode. Then it
	/// either plays the win wrap-up or, on a loss, waits exitWaitTime and clears the pending
	/// rewards before Exit.
	/// </summary>
	private IEnumerator WaitRestart (bool win)
	{
		Globe.curBattleCompletedAchievement.Add (new int[]{ 
			6,
			UserData.KillCount,
			-1
		});
		Globe.curBattleCompletedAchievement.Add (new int[]{ 
			4,
			UserData.CriticalCount,
			-1
		});
		Globe.curBattleCompletedAchievement.Add (new int[]{ 
			15,
			UserData.DefendBreakCount,
			-1
		});
		Globe.curBattleCompletedAchievement.Add (new int[]{ 
			14,
			UserData.UseSkillCount,
			-1
		});
		if (Globe.gamemode == GameModeEnum.Defend) {
			Globe.curBattleCompletedAchievement.Add (new int[]{ 
				19,
				UserData.DefendTime,
				-1
			});
		}

		if (win) {
			float passTime = 0;
			// Checks once per second. It stops as soon as no BuffItem-tagged object is left, or
			// once exitWaitTime seconds have passed with some still present.
			while (true) {
				yield return new WaitForSeconds (1);
				GameObject go = GameObject.FindWithTag ("BuffItem");
				if (go != null) {
					passTime += 1f;
					if (passTime >= exitWaitTime) {
						break;
					}
				} else {
					break;
				}
			}
			//通关金钱的buff
			if (UserData.dicResultCommon.ContainsKey (1)) {
				float mValueMoneyUp = UserData.GetMagicValue (MagicTypeEnum.MoneyUp);
				float money = UserData.dicResultCommon [1];
				money *= 1f + mValueMoneyUp;
				UserData.dicResultCommon [1] = (int)money;
			}

			//击败BOSS
			if (Globe.curFinalBossID != -1) {
				//主副将血量比例最低值
				if (playerAmount > 1) {
					// Stores the lower of the two heroes' HP ratios times 100, floored, as type 12
					// for this boss. It is only added while both heroes are alive.
					int minHpRate = Mathf.FloorToInt (Mathf.Min (playerAttr.hp / playerAttr.maxHP, viceplayerAttr.hp / viceplayerAttr.maxHP) * 100f);
					Globe.curBattleCompletedAchievement.Add (new int[]{ 
						12,
						minHpRate,
						Globe.curFinalBossID
					});
				
				}
				//使用神曜
				if (skillUseTimes == 0) {
					Globe.curBattleCompletedAchievement.Add (new int[]{ 
						13,
						0,
						Globe.curFinalBossID
					});
				}
				if (skillUseTimes >= 3) {
					Globe.curBattleCompletedAchievement.Add (new int[]{ 
						13,
						6,
						Globe.curFinalBossID
					});
				}
				if (skillUseTimes >= 1) {
					Globe.curBattleCompletedAchievement.Add (new int[]{ 
						13,
						3,
						Globe.curFinalBossID
					});
				}
				//战斗时间
				if (finalBossTime <= 60) {
					Globe.curBattleCompletedAchievement.Add (new int[]{ 
						13,
						1,
						Globe.curFinalBossID
					});
				}
				if (finalBossTime <= 10) {
					Globe.curBattleCompletedAchievement.Add (new int[]{ 
						13,
						4,
						Globe.curFinalBossID
					});
				}
				if (finalBossTime <= 30) {
					Globe.curBattleCompletedAchievement.Add (new int[]{ 
						13,
						7,
						Globe.curFinalBossID
					});
				}
				//破防
				if (defendbreakTimes >= 3) {
					Globe.curBattleCompletedAchievement.Add (new int[]{ 
						13,
						2,
						Globe.curFinalBossID
					});
				}
				//会心
				if (criticalTimes == 0) {
					Globe.curBattleCompletedAchievement.Add (new int[]{ 
						13,
						5,
						Globe.curFinalBossID
					});
				}

				//完成（60）挑战
				if (Globe.CurChooseChapter == 60) {
					Globe.curBattleCompletedAchievement.Add (new int[]{
						17,
						1,
						UserData.curGeneralsID
					});
					Globe.Pass60GeneralID = UserData.curGeneralsID;
				}
			}

			ui.SetActive (false);
			uiNGUI.SetActive (false);
			
			//报告战斗通关
			TalkingGameSDK.getInstance ().MissionCompleted (chapterControl.strChapterName);
			StoryControl.dialoguing = true;
			// The force grows by 3 each 0.02 s step, so the hero speeds off to the right until it
			// passes x = 15.
			int step = 1;
			while (true) {
				yield return new WaitForSeconds (0.02f);
				curPlayerTransform.rigidbody.AddForce (new Vector3 (3 * step, 0f, 0f));
				step++;
				if (curPlayerTransform.position.x > 15) {
					StoryControl.dialoguing = false;
					break;
				}
			}
		} else {
			TalkingGameSDK.getInstance ().MissionFailed (chapterControl.strChapterName, TextManager.GetText (200004));
			yield return new WaitForSeconds (exitWaitTime);
			UserData.dicResultCommon.Clear ();
			UserData.dicResultGeneral.Clear ();
			UserData.dicResultViceGeneral.Clear ();
		}
		
		// Both the win and loss paths end here with the fade-out and scene load.
		StartCoroutine (Exit ());
	}

	/// <summary>
	/// Raises the overlay alpha by 0.3 every 0.1 s. From the zero alpha set in init, the fourth
	/// step passes 1, and then both heroes are destroyed, music is set for the target scene, and
	/// Globe.loadName is loaded.
	/// </summary>
	private IEnumerator Exit ()
	{
		while (true) {
			yield return new WaitForSeconds (0.1f);
			tmpColor = blackbg.color;
			tmpColor.a += 0.3f;
			blackbg.color = tmpColor;
			if (blackbg.color.a > 1f) {
				ResetPlayerUIScale ();
				Destroy (player);
				Destroy (viceplayer);
				if (Globe.loadName == "BattleOver") {
					music.PlayAmbientSound (0);
				} else if (Globe.loadName == "Chapter") {
					if (!testMode) {
						mapControl.Hide ();
					}
					music.PlayAmbientSoundInRandom (-1);
				}
				dispose ();
				Resources.UnloadUnusedAssets ();
				System.GC.Collect ();
				Application.LoadLevel (Globe.loadName);
				break;
			}
		}
	}

	/// <summary>
	/// Puts the main hero's frame back to big and the partner's to small when the partner was
	/// current at exit.
	/// </summary>
	private void ResetPlayerUIScale ()
	{
		if (curPlayerAttr != null && curPlayerAttr == viceplayerAttr) {
			guiDiVice.ToSmall ();
			guiHPVice.ToSmall ();
			guiRedHPVice.ToSmall ();
			guiImgVice.ToSmall ();
			guiBlackVice.ToSmall ();
			guiDi.ToBig ();
			guiHP.ToBig ();
			guiRedHP.ToBig ();
			guiImg.ToBig ();
			guiBlack.ToBig ();
		}
	}

	/// <summary>
	/// Stops every coroutine, including RecoverRes and HpRecover, resets the shared statics to the
	/// pre-init state -1 and ready false, turns cameras and boundary off, and destroys this
	/// controller's own GameObject.
	/// </summary>
	private void dispose ()
	{
		//卸载脚本里所有的东西
		StopAllCoroutines ();
		bundary.SetActive (false);
		buControl.showAll ();
		state = -1;
		ready = false;
		rebornUI.gameObject.SetActive (false);
		ui.SetActive (true);
		uiNGUI.SetActive (true);
		camera1.SetActive (false);
		cameraUI.SetActive (false);
		criticalBuff = false;
		InformationManager.ClearInfo ();
		InformationManager.ClearComment ();
		mapControl.reset ();

		Destroy (gameObject);
	}
	
	//获得音乐管理器
	public static LevelMusicManager GetMusic ()
	{
		if (music == null) {
			music = GameObject.FindWithTag ("AudioManager").GetComponent<LevelMusicManager> ();
		}
		return music;
	}
}
