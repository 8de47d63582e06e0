/*
 * Drives one boss enemy from spawn to death. Awake loads its stats from the boss config or from
 * the active mode's controller and switches its combat components off, and init binds the shared
 * boss UI and starts either a direct entrance or a warning followed by one. WaitForFight then
 * marks it ready and calls Fight once the boss has slid into place. Update moves the boss during
 * that entrance and drains its defend-break gauge. AddjustHP applies hits and fills the gauge, and
 * at zero HP it strips combat and hands off to ToDie for explosions, drops and destruction. init
 * relies on group and strName, so it must run after Awake.
 */
using LitJson;
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossAttribute : Attribute
{
	/// <summary>
	/// Key into GameConfig.dicBoss; Awake reads name, stats and flags from that entry, and ToDie
	/// builds the drop key from it.
	/// </summary>
	public int ID;
	public float bulletspeed;
	public float bulletrate;
	/// <summary>
	/// Capacity of the defend-break gauge; reaching it in AddjustHP sets defendBreak.
	/// </summary>
	public float maxDB;
	/// <summary>
	/// Gauge units drained per second while not broken and canRecoverDB is set.
	/// </summary>
	public float recoverDB;
	/// <summary>
	/// Seconds a break lasts: Start divides maxDB by it, so maxDB 100 and timeDB 5 drain the gauge
	/// at 20 per second.
	/// </summary>
	public float timeDB;
	public float effectDB;
	/// <summary>
	/// Current gauge fill, kept between 0 and maxDB by AddjustHP and Update.
	/// </summary>
	public float curDB;
	public bool defendBreak;
	/// <summary>
	/// Index into the per-difficulty arrays of the boss config in Chapter mode.
	/// </summary>
	private int difficult;
	private Transform myTransform;
	/// <summary>
	/// Explosion prefab spawned from the Container pool during ToDie; its z is the base depth for
	/// every blast.
	/// </summary>
	public GameObject bome;
	public GameObject enemyHurt;
	private GUITexture textureHP;
	private float maxLenHP;
	private float curLenHP;
	[NonSerialized]
	public float maxHP;
	private Rect rectHP;
	private GUITexture textureDB;
	private GameObject goPoDi;
	private float maxLenDB;
	private float curLenDB;
	private Rect rectDB;
	private DropItemControl dropControl;
	private SpecialAttrEffectControl specialEffect;
	private SkillBlackScreen blackScreen;
	public Renderer[] render;
	public Material[] mat;
	/// <summary>
	/// Shader colour property that every renderer and material tint is written to.
	/// </summary>
	private string strMatColorName;
	/// <summary>
	/// Tints restored after hit and break flashes, one per entry of render and mat, all set to mid
	/// grey in Start.
	/// </summary>
	private Color[] originalRenderColor;
	private Color[] originalMatColor;
	/// <summary>
	/// Set once HP reaches zero so later hits are ignored and the death path runs once.
	/// </summary>
	private bool isDead;
	private bool needWarning;
	private int group;
	public string warningID;
	[NonSerialized]
	public bool canRecoverDB;
	/// <summary>
	/// Time.time from which Update turns canRecoverDB back on.
	/// </summary>
	[NonSerialized]
	public float stopRecoverDBTime;
	[NonSerialized]
	public BattleEventType bossType;
	private BossShowType showType;
	[NonSerialized]
	public bool Invincible;
	[NonSerialized]
	public bool InvincibleHP;
	/// <summary>
	/// When set, hits never add to curDB.
	/// </summary>
	public bool noDefendbreak;
	/// <summary>
	/// True while a red hit flash shows, so ChangeColor is not restarted before RecoverColor clears
	/// it.
	/// </summary>
	private bool colorChange;
	public BossHpTrigger hpTrigger;
	private GameController control;
	public Transform bomePosition;
	public Transform[] lookAtPos;
	[NonSerialized]
	public int phase = 1;
	[NonSerialized]
	private string strName;
	private bool dialogue;
	/// <summary>
	/// Resting colour of the gauge bar; Update alternates the bar between it and white during a
	/// break.
	/// </summary>
	private Color oldColor;
	/// <summary>
	/// Gauge drain per second during a break, set in Start.
	/// </summary>
	private float dbReducePS;
	public bool PartBoss;
	public bool bigBoss;
	public string bossImage;
	private GameObject BossUI;
	private GUIText bossImg;
	private BossTrigger[] scriptT;
	private BossSkillManager[] scriptS;
	private BossMove scriptM;
	private BoxCollider[] scriptCollider;
	/// <summary>
	/// Entrance mode for Update: 0 slides left along x, 1 slides up along y, -1 stays put.
	/// </summary>
	private int moveType;
	public float destPos;
	/// <summary>
	/// True while the entrance slide runs in Update.
	/// </summary>
	private bool initMove;
	private Vector3 initVec;
	private float moveSpeed = 5f;
	/// <summary>
	/// Stays false until the entrance finishes, so AddjustHP ignores hits made before the fight.
	/// </summary>
	private bool ready;
	
	/// <summary>
	/// Resolves shared controllers on the GameController object, loads stats for the current game
	/// mode and turns off combat until Fight runs.
	/// </summary>
	private void Awake()
	{
		GameObject gameObject = GameObject.FindWithTag("GameController");
		this.dropControl = gameObject.GetComponent<DropItemControl>();
		this.specialEffect = gameObject.GetComponent<SpecialAttrEffectControl>();
		this.control = gameObject.GetComponent<GameController>();
		this.blackScreen = gameObject.GetComponent<SkillBlackScreen>();
		BossModel bossModel = GameConfig.dicBoss[this.ID];
		this.strName = bossModel.name;
		this.warningID = bossModel.warningID;
		this.difficult = Globe.CurChapterLevel;
		this.bigBoss = bossModel.bigBoss;
		this.dialogue = bossModel.dialogue;
		// Lower-cased so PlayBossSound can compare against lower-case names.
		this.bossImage = bossModel.bossimage.ToLower();
		// Boss and Defend modes take numbers from runtime controllers; Chapter mode indexes the
		// config arrays by chapter level, which must be a valid index, and is the only mode that
		// sets movespeed and bullet stats.
		if (Globe.gamemode == GameModeEnum.Boss)
		{
			this.hp = control.bossDynModel.hp;
			this.attack = control.bossDynModel.atk;
			this.defend = control.bossDynModel.defend;
			this.maxDB = control.bossDynModel.maxDB;
			this.recoverDB = control.bossDynModel.recoverDB;
			this.timeDB = this.control.bossDynModel.timeDB;
			this.effectDB = this.control.bossDynModel.effectDB;
		}
		else if (Globe.gamemode == GameModeEnum.Chapter)
		{
			this.hp = bossModel.hp[this.difficult];
			this.attack = bossModel.attack[this.difficult];
			this.defend = bossModel.defend[this.difficult];
			this.movespeed = bossModel.movespeed[this.difficult];
			this.bulletspeed = bossModel.bulletspeed[this.difficult];
			this.bulletrate = bossModel.bulletrate[this.difficult];
			this.maxDB = bossModel.maxDB[this.difficult];
			this.recoverDB = bossModel.recoverDB[this.difficult];
			this.timeDB = bossModel.timeDB[this.difficult];
			this.effectDB = bossModel.effectDB;
		}
		else if (Globe.gamemode == GameModeEnum.Defend)
		{
			this.hp = control.defendControl.bossHP;
			this.attack = control.defendControl.bossAttack;
			this.defend = control.defendControl.bossDefend;
			this.maxDB = control.defendControl.bossMaxDB;
			this.recoverDB = control.defendControl.bossRecoverDB;
			this.timeDB = this.control.defendControl.bossTimeDB;
			this.effectDB = this.control.defendControl.bossEffectDB;
			this.control.defendControl.ChangeBossAttribute();
		}
		// maxHP is fixed from the starting HP and scales the HP bar and the heal cap.
		this.maxHP = this.hp;
		this.group = bossModel.group;
		this.atkValue = 0f;
		this.atkMin = 0f;
		this.passiveReduce = 0f;
		// Damage reduction is computed here from defend with passiveReduce zeroed.
		this.atkReduceByDef = Formula.CalAtkReduceByDefend(defend, this.passiveReduce);
		this.coefficient3 = 0f;
		this.curDB = 0f;
		this.defendBreak = false;
		this.myTransform = base.transform;
		iTween.Init(base.gameObject);
		// Cached so RemoveFun, Fight and the death path all toggle the same set of components.
		this.scriptT = base.GetComponentsInChildren<BossTrigger>();
		this.scriptS = base.GetComponentsInChildren<BossSkillManager>();
		this.scriptM = base.GetComponent<BossMove>();
		this.scriptCollider = base.GetComponentsInChildren<BoxCollider>();
		this.RemoveFun();
	}
	
	/// <summary>
	/// Forces every renderer and listed material to a mid-grey tint and records it as the colour to
	/// restore after flashes.
	/// </summary>
	private void Start()
	{
		this.strMatColorName = "_TintColor";
		int count = this.render.Length;
		this.originalRenderColor = new Color[count];
		for (int i = 0; i < count; i++)
		{
			this.originalRenderColor[i] = new Color(0.5f, 0.5f, 0.5f, 1f);
			this.render[i].material.SetColor(this.strMatColorName, this.originalRenderColor[i]);
		}
		count = this.mat.Length;
		this.originalMatColor = new Color[count];
		for (int j = 0; j < count; j++)
		{
			this.originalMatColor[j] = new Color(0.5f, 0.5f, 0.5f, 1f);
			this.mat[j].SetColor(this.strMatColorName, this.originalMatColor[j]);
		}
		this.specialEffect.TriggerPassive(null, TriggerEnum.DefendBreak, this);
		this.isDead = false;
		// Bosses without look-at points get three entries that all point at their own transform,
		// so indexes 0 to 2 still resolve.
		if (this.lookAtPos.Length == 0)
		{
			this.lookAtPos = new Transform[3];
			this.lookAtPos[0] = this.myTransform;
			this.lookAtPos[1] = this.myTransform;
			this.lookAtPos[2] = this.myTransform;
		}
		this.oldColor = new Color(0.5f, 0.5f, 0.5f);
		this.dbReducePS = this.maxDB / this.timeDB;
	}
	
	/// <summary>
	/// Binds the shared boss UI, colours the name by group and chooses the entrance path; called
	/// once after Awake.
	/// </summary>
	public void init(BattleEventType type, BossShowType pshowType)
	{
		this.BossUI = GameObject.Find("BossUI");
		// The podi child is the break indicator, hidden until the gauge fills.
		this.goPoDi = this.BossUI.transform.FindChild("podi").gameObject;
		this.bossImg = GameObject.FindWithTag("BossNameUI").GetComponent<GUIText>();
		this.goPoDi.SetActive(false);
		this.bossType = type;
		this.showType = pshowType;
		this.textureHP = GameObject.Find("bossHP").GetComponent<GUITexture>();
		this.maxLenHP = this.textureHP.GetComponent<GUIAttribute>().width;
		// The HP rect starts at full width; ShowUI later shrinks it from the left.
		this.rectHP = new Rect(this.textureHP.pixelInset.x, this.textureHP.pixelInset.y, this.maxLenHP, this.textureHP.pixelInset.height);
		this.textureDB = GameObject.Find("bossDB").GetComponent<GUITexture>();
		this.maxLenDB = this.textureDB.GetComponent<GUIAttribute>().width;
		this.rectDB = new Rect(this.textureDB.pixelInset.x, this.textureDB.pixelInset.y, this.maxLenDB, this.textureDB.pixelInset.height);
		// Groups 0 to 3 each get a fixed name colour; any other group keeps whatever colour the
		// text already had.
		switch (this.group)
		{
		case 0:
			this.bossImg.color = new Color(0.058f, 0.341f, 0.765f);
			break;
		case 1:
			this.bossImg.color = new Color(0f, 1f, 0.494f);
			break;
		case 2:
			this.bossImg.color = new Color(0.922f, 0.11f, 0f);
			break;
		case 3:
			this.bossImg.color = new Color(1f, 0.835f, 0f);
			break;
		}
		this.bossImg.text = this.strName;
		// A no-warning boss starts moving at once; any other type plays the warning first, and
		// AfterWarning starts the slide one second later.
		if (type == BattleEventType.NoWarningBoss)
		{
			this.needWarning = false;
			if (this.showType == BossShowType.RightToLeft)
			{
				this.moveType = 0;
				if (this.destPos == 0f)
				{
					this.destPos = 6f;
				}
				// The speed is chosen so the slide takes 4 seconds; from x 14 to destPos 6 it is 2
				// units per second. WaitForFight waits 4.5 seconds, so the boss has arrived before
				// it can fight.
				this.moveSpeed = (this.myTransform.position.x - this.destPos) / 4f;
			}
			else if (this.showType == BossShowType.BottomToTop)
			{
				this.moveType = 1;
				if (this.destPos == 0f)
				{
					this.destPos = 0f;
				}
				// Rises to destPos over 4 seconds; destPos stays 0 when unset.
				this.moveSpeed = (this.destPos - this.myTransform.position.y) / 4f;
			}
			else if (this.showType == BossShowType.NoMove)
			{
				// NoMove bosses skip the wait: the UI slides in, ready is set and Fight runs at
				// once, and the return also skips ShowUI.
				this.moveType = -1;
				this.initMove = true;
				iTween.MoveTo(this.BossUI, iTween.Hash("x", 0.06f, "time", 0.5f, "easeType", iTween.EaseType.linear));
				this.ready = true;
				this.Fight();
				return;
			}
			this.initMove = true;
			base.StartCoroutine(this.WaitForFight());
		}
		else
		{
			this.needWarning = true;
			WarningControl warning = GameObject.FindWithTag("Warning").GetComponent<WarningControl>();
			warning.reset(type, this.group, this.warningID);
		}
		this.ShowUI();
		if (this.needWarning)
		{
			base.StartCoroutine(this.AfterWarning());
		}
	}
	
	/// <summary>
	/// Waits, plays an optional story dialogue in Chapter mode and starts music and the boss UI
	/// slide, then after one more second marks the boss ready and calls Fight.
	/// </summary>
	private IEnumerator WaitForFight()
	{
		yield return new WaitForSeconds(4.5f);
		if (Globe.gamemode == GameModeEnum.Chapter)
		{
			// Both UI roots stay hidden while the coroutine polls once a second until StoryControl
			// clears dialoguing.
			if (this.dialogue && GameController.state != GameState.Teaching)
			{
				this.control.ui.SetActive(false);
				this.control.uiNGUI.SetActive(false);
				StoryControl.dialoguing = true;
				StoryControl.bossID = this.ID;
				while (StoryControl.dialoguing)
				{
					yield return new WaitForSeconds(1f);
				}
				this.control.ui.SetActive(true);
				this.control.uiNGUI.SetActive(true);
			}
		}
		// Music changes for Boss events in any mode, and for other event types only in Defend
		// mode.
		if (this.bossType != BattleEventType.Boss)
		{
			if (Globe.gamemode == GameModeEnum.Defend)
			{
				GameController.GetMusic().PlayRandomMusic2();
			}
		}
		else
		{
			GameController.GetMusic().PlayRandomMusic2();
		}
		iTween.MoveTo(this.BossUI, iTween.Hash("x", 0.06f, "time", 0.5f, "easeType", iTween.EaseType.linear));
		// For the chapter's final boss, one achievement notice is added for each achievement
		// returned.
		if (Globe.curFinalBossID != -1 && Globe.curFinalBossID == this.ID)
		{
			List<AchievementModel> list = AchievementManager.CheckAchivement(AchievementTypeEnum.DefeatBossIf, Globe.curFinalBossID);
			if (list != null)
			{
				int count = list.Count;
				for (int i = 0; i < count; i++)
				{
					InformationManager.AddAchivementInfoByBossID(this.ID);
				}
			}
		}
		if (Globe.gamemode != GameModeEnum.Defend)
		{
			GameController.GetMusic().PlayBossAudio(this.warningID, 0);
		}
		yield return new WaitForSeconds(1f);
		// Only from here do hits count, since AddjustHP checks ready.
		this.ready = true;
		if (this.ID == Globe.curFinalBossID)
		{
			GameController.finalBoss = true;
		}
		this.Fight();
	}
	
	/// <summary>
	/// Waits one second after the warning starts, then sets up the same slide as init but over five
	/// seconds.
	/// </summary>
	private IEnumerator AfterWarning()
	{
		yield return new WaitForSeconds(1f);
		if (this.showType == BossShowType.RightToLeft)
		{
			this.moveType = 0;
			if (this.destPos == 0f)
			{
				this.destPos = 6f;
			}
			// After a warning the slide takes 5 seconds instead of 4, and WaitForFight adds
			// another 5.5 seconds before the fight starts.
			this.moveSpeed = (this.myTransform.position.x - this.destPos) / 5f;
		}
		else if (this.showType == BossShowType.BottomToTop)
		{
			this.moveType = 1;
			if (this.destPos == 0f)
			{
				this.destPos = 0f;
			}
			this.moveSpeed = (this.destPos - this.myTransform.position.y) / 5f;
		}
		else if (this.showType == BossShowType.NoMove)
		{
			// Unlike the no-warning path, NoMove here still goes through WaitForFight before
			// Fight.
			this.moveType = -1;
		}
		this.initMove = true;
		base.StartCoroutine(this.WaitForFight());
	}
	
	/// <summary>
	/// Disables every cached trigger, skill manager, mover and box collider, skipping entries
	/// already destroyed; a repeat call changes nothing further.
	/// </summary>
	public void RemoveFun()
	{
		if (this.scriptT != null)
		{
			foreach (BossTrigger bossTrigger in this.scriptT)
			{
				if (bossTrigger != null)
				{
					bossTrigger.enabled = false;
				}
			}
		}
		if (this.scriptS != null)
		{
			foreach (BossSkillManager bossSkillManager in this.scriptS)
			{
				if (bossSkillManager != null)
				{
					bossSkillManager.enabled = false;
				}
			}
		}
		if (this.scriptM != null)
		{
			this.scriptM.enabled = false;
		}
		if (this.scriptCollider != null)
		{
			foreach (BoxCollider boxCollider in this.scriptCollider)
			{
				if (boxCollider != null)
				{
					boxCollider.enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Reverses RemoveFun, resets the HP trigger, starts the final-boss timer and adds the boss to
	/// the controller's enemy list.
	/// </summary>
	public void Fight()
	{
		if (this.scriptT != null)
		{
			foreach (BossTrigger bossTrigger in this.scriptT)
			{
				if (bossTrigger != null)
				{
					bossTrigger.enabled = true;
				}
			}
		}
		if (this.scriptS != null)
		{
			foreach (BossSkillManager bossSkillManager in this.scriptS)
			{
				if (bossSkillManager != null)
				{
					bossSkillManager.enabled = true;
				}
			}
		}
		if (this.scriptM != null)
		{
			this.scriptM.enabled = true;
		}
		if (this.scriptCollider != null)
		{
			foreach (BoxCollider boxCollider in this.scriptCollider)
			{
				if (boxCollider != null)
				{
					boxCollider.enabled = true;
				}
			}
		}
		if (this.hpTrigger != null)
		{
			this.hpTrigger.reset();
		}
		if (GameController.finalBoss)
		{
			// Stores the start time; ToDie replaces it with the elapsed time.
			GameController.finalBossTime = Time.realtimeSinceStartup;
		}
		this.control.listEnemy.Add(this);
	}
	
	/// <summary>
	/// The HP bar shrinks from the left: with maxLenHP 200 at half HP, width is 100 and x is 100.
	/// The gauge width is stored negated, from 0 down to -maxLenDB as curDB rises to maxDB.
	/// </summary>
	private void ShowUI()
	{
		this.curLenHP = this.hp / this.maxHP * this.maxLenHP;
		this.rectHP.width = this.curLenHP;
		this.rectHP.x = this.maxLenHP - this.curLenHP;
		this.textureHP.pixelInset = this.rectHP;
		this.curLenDB = this.curDB / this.maxDB * this.maxLenDB;
		this.rectDB.width = -this.curLenDB;
		this.textureDB.pixelInset = this.rectDB;
	}
	
	/// <summary>
	/// Each frame this handles a Defend boss reaching the edge, drains the gauge, re-enables
	/// recovery and advances the entrance slide.
	/// </summary>
	private void Update()
	{
		// In Defend mode a boss that reaches local x -5 costs both players half their maximum HP
		// and is removed without counting as a kill.
		if (Globe.gamemode == GameModeEnum.Defend && this.myTransform.localPosition.x <= -5f)
		{
			this.control.playerAttr.AddjustHP(-this.control.playerAttr.maxHP * 0.5f);
			this.control.viceplayerAttr.AddjustHP(-this.control.viceplayerAttr.maxHP * 0.5f);
			this.goPoDi.SetActive(false);
			this.BossUI.transform.localPosition = new Vector3(1.06f, 0.9f, 0f);
			this.control.defendControl.bossing = false;
			this.control.listEnemy.Remove(this);
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if (!this.defendBreak)
		{
			// Outside a break the gauge drains at recoverDB per second once recovery is allowed,
			// clamped at 0.
			if (this.curDB > 0f && this.canRecoverDB)
			{
				this.curDB -= Time.deltaTime * this.recoverDB;
				if (this.curDB < 0f)
				{
					this.curDB = 0f;
				}
			}
		}
		else
		{
			// During a break it drains at dbReducePS and the bar alternates white each frame;
			// reaching 0 ends the break and hides the indicator.
			this.curDB -= Time.deltaTime * this.dbReducePS;
			if (this.textureDB.color == this.oldColor)
			{
				this.textureDB.color = Color.white;
			}
			else
			{
				this.textureDB.color = this.oldColor;
			}
			if (this.curDB < 0f)
			{
				this.curDB = 0f;
				this.defendBreak = false;
				this.textureDB.color = this.oldColor;
				this.goPoDi.SetActive(false);
			}
			this.ShowUI();
		}
		// Recovery switches back on once Time.time reaches stopRecoverDBTime.
		if (!this.canRecoverDB && Time.time - this.stopRecoverDBTime >= 0f)
		{
			this.canRecoverDB = true;
		}
		if (this.initMove)
		{
			if (this.moveType == 0)
			{
				float step = this.moveSpeed * Time.deltaTime;
				// If this frame's step would reach or pass destPos, the boss snaps exactly onto it
				// and the slide ends, so it never overshoots.
				if (-step + this.myTransform.position.x <= this.destPos)
				{
					this.initVec = this.myTransform.position;
					this.initVec.x = this.destPos;
					this.myTransform.position = this.initVec;
					this.initMove = false;
				}
				else
				{
					this.myTransform.Translate(new Vector3(-step, 0f, 0f));
				}
			}
			else if (this.moveType == 1)
			{
				float step = this.moveSpeed * Time.deltaTime;
				// Same snap rule for the upward slide.
				if (step + this.myTransform.position.y >= this.destPos)
				{
					this.initVec = this.myTransform.position;
					this.initVec.y = this.destPos;
					this.myTransform.position = this.initVec;
					this.initMove = false;
				}
				else
				{
					this.myTransform.Translate(new Vector3(0f, step, 0f));
				}
			}
		}
	}
	
	/// <summary>
	/// Alternates the tint between red and the stored colours every 0.1 seconds for as long as
	/// defendBreak holds.
	/// </summary>
	private IEnumerator DBLight()
	{
        bool bLight = false;
		while (this.defendBreak)
		{
			if (!bLight)
			{
				foreach (Renderer renderer in this.render)
				{
					renderer.material.SetColor(this.strMatColorName, Color.red);
				}
				foreach (Material material in this.mat)
				{
					material.SetColor(this.strMatColorName, Color.red);
				}
				bLight = true;
			}
			else
			{
				int count = this.render.Length;
				for (int k = 0; k < count; k++)
				{
					this.render[k].material.SetColor(this.strMatColorName, this.originalRenderColor[k]);
				}
				count = this.mat.Length;
				for (int l = 0; l < count; l++)
				{
					this.mat[l].SetColor(this.strMatColorName, this.originalMatColor[l]);
				}
				bLight = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Restores the stored tints 0.1 seconds after ChangeColor and allows the next hit flash.
	/// </summary>
	private IEnumerator RecoverColor()
	{
		yield return new WaitForSeconds(0.1f);
		int count = this.render.Length;
		for (int i = 0; i < count; i++)
		{
			this.render[i].material.SetColor(this.strMatColorName, this.originalRenderColor[i]);
		}
		count = this.mat.Length;
		for (int j = 0; j < count; j++)
		{
			this.mat[j].SetColor(this.strMatColorName, this.originalMatColor[j]);
		}
		this.colorChange = false;
	}
	
	/// <summary>
	/// Applies a brief tint to every renderer and material and schedules RecoverColor to undo it.
	/// </summary>
	private void ChangeColor(Color c)
	{
		this.colorChange = true;
		foreach (Renderer renderer in this.render)
		{
			renderer.material.SetColor(this.strMatColorName, c);
		}
		foreach (Material material in this.mat)
		{
			material.SetColor(this.strMatColorName, c);
		}
		base.StartCoroutine(this.RecoverColor());
	}
	
	/// <summary>
	/// Index 0 never plays anything; caocao plays only for index 2 and sunquan for 1 and 2, while
	/// the other listed names play one sound for any non-zero index. Unlisted names stay silent.
	/// </summary>
	public void PlayBossSound(int index)
	{
		if (index == 0)
		{
			return;
		}
		string image = this.bossImage;
		if (image != null)
		{
			if (image == "qianjiang")
			{
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.LightingBallShield, 2);
				return;
			}
			if (image == "zhangjiaoda")
			{
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BossZhangjiaoLaser, 2);
				return;
			}
			if (image == "lvbu")
			{
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BossLvbuLongWeapon, 2);
				return;
			}
			if (image == "dongzhuo")
			{
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BossDongzhuoLaser, 2);
				return;
			}
			if (image == "yuanshao")
			{
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BossYuanshaoCircle, 2);
				return;
			}
			if (image == "caocao")
			{
				if (index == 2)
				{
					GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BossYuanshaoCircle, 2);
					return;
				}
			}
			else if (image == "sunquan")
			{
				if (index == 1)
				{
					GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BossSunquanLaser, 2);
					return;
				}
				if (index == 2)
				{
					GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BossSunquanSkill, 2);
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Applies one hit's signed HP change and gauge increase. Returns true only when the change
	/// gets past every block and the boss survives it; returns false when not ready, dead,
	/// invincible or killed by this hit.
	/// </summary>
	public bool AddjustHP(float hpadd, float dbadd, PlayerAttribute attr, bool showHurtEffect = false)
	{
		if (!this.ready)
		{
			return false;
		}
		if (this.isDead)
		{
			return false;
		}
		// Full invincibility stops damage before the gauge, though the HP trigger still receives
		// the attempted amount.
		if (this.Invincible && hpadd < 0f)
		{
			this.ShowUI();
			if (this.hpTrigger != null)
			{
				this.hpTrigger.Trigger(hpadd);
			}
			return false;
		}
		// The gauge fills only while not already broken; reaching maxDB clamps it, starts the
		// break, shows the indicator and counts the break globally and for the final boss.
		if (!this.defendBreak && !this.noDefendbreak)
		{
			this.curDB += dbadd;
			if (this.curDB >= this.maxDB)
			{
				this.curDB = this.maxDB;
				this.defendBreak = true;
				this.blackScreen.ShowDefendbreak();
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Defendbreak, 1);
				if (this.bigBoss)
				{
					GameController.GetMusic().PlayBossDefendBreak();
				}
				this.goPoDi.SetActive(true);
				if (GameController.finalBoss)
				{
					GameController.defendbreakTimes++;
				}
				UserData.DefendBreakCount++;
			}
		}
		// Checked after the gauge step, so hits still break defence without costing HP.
		if (this.InvincibleHP && hpadd < 0f)
		{
			this.ShowUI();
			if (this.hpTrigger != null)
			{
				this.hpTrigger.Trigger(hpadd);
			}
			return false;
		}
		this.hp += hpadd;
		// Damage flashes red only during a break, and healing is capped at maxHP only outside one.
		if (this.defendBreak)
		{
			if (!this.colorChange)
			{
				this.ChangeColor(Color.red);
			}
		}
		else if (hpadd >= 0f && this.hp >= this.maxHP)
		{
			this.hp = this.maxHP;
		}
		if (hpadd < 0f)
		{
			GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Hurt, 1);
			// The attacker heals a share of the damage: hpadd -100 with magic value 0.01 gives 1
			// HP, plus 0.15 when the temporary bonus is on. attr is used only here, so it must be
			// set for any damaging call.
			float magicValue = UserData.GetMagicValue(MagicTypeEnum.HpRecoverByHurt);
			attr.AddjustHP(-magicValue * hpadd);
			if (this.control.temporaryHpRecoverByHurt)
			{
				attr.AddjustHP(-0.0015f * hpadd);
			}
			if (this.hpTrigger != null)
			{
				this.hpTrigger.Trigger(hpadd);
			}
		}
		if (this.hp < 0f)
		{
			this.hp = 0f;
		}
		this.ShowUI();
		// Resets the gauge and tints, fires the DestroyOne passive, stops skill coroutines,
		// disables combat and leaves the enemy list before ToDie starts.
		if (this.hp <= 0f)
		{
			this.curDB = 0f;
			this.ShowUI();
			int count = this.render.Length;
			for (int i = 0; i < count; i++)
			{
				this.render[i].material.SetColor(this.strMatColorName, this.originalRenderColor[i]);
			}
			count = this.mat.Length;
			for (int j = 0; j < count; j++)
			{
				this.mat[j].SetColor(this.strMatColorName, this.originalMatColor[j]);
			}
			this.specialEffect.TriggerPassive(null, TriggerEnum.DestroyOne);
			foreach (BossSkill bossSkill in base.GetComponentsInChildren<BossSkill>())
			{
				bossSkill.StopAllCoroutines();
			}
			this.RemoveFun();
			if (this.scriptS != null)
			{
				foreach (BossSkillManager bossSkillManager in this.scriptS)
				{
					if (bossSkillManager != null)
					{
						bossSkillManager.StopAllCoroutines();
					}
				}
			}
			// isDead is set before ToDie starts, so overlapping hits return at once.
			this.isDead = true;
			this.control.listEnemy.Remove(this);
			Resources.UnloadUnusedAssets();
			GC.Collect();
			base.StartCoroutine(this.ToDie());
			return false;
		}
		// The hurt effect spawns one unit right of the boss, on the prefab's own z.
		if (showHurtEffect)
		{
			Vector3 position = this.myTransform.position;
			position.x += 1f;
			position.z = this.enemyHurt.transform.position.z;
			PoolManager.Pools["Container"].Spawn(this.enemyHurt.transform, position, this.enemyHurt.transform.rotation);
		}
		return true;
	}
	
	/// <summary>
	/// Reports the kill unless this is a part boss, then plays five staggered explosions with
	/// camera shake, drops loot at the last one and destroys the boss.
	/// </summary>
	private IEnumerator ToDie()
	{
		if (!this.PartBoss)
		{
			if (GameController.finalBoss)
			{
				// finalBossTime changes from the start stamp set in Fight into elapsed seconds.
				GameController.finalBossTime = Time.realtimeSinceStartup - GameController.finalBossTime;
			}
			string generalName = this.control.curPlayerAttr.strName;
			// The defeat message keeps the name only for big bosses in Boss mode and drops it in
			// Defend mode.
			if (Globe.gamemode == GameModeEnum.Boss)
			{
				if (!this.bigBoss)
				{
					this.strName = string.Empty;
				}
			}
			else if (Globe.gamemode == GameModeEnum.Defend)
			{
				this.strName = string.Empty;
			}
			InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 1);
			if (this.bossType == BattleEventType.Boss)
			{
				InformationManager.Add(InformationEnum.DefeatBoss, new string[]
				{
					generalName,
					this.strName
				});
			}
			else
			{
				InformationManager.Add(InformationEnum.DefeatMiddleBoss, new string[]
				{
					generalName,
					this.strName
				});
				if (Globe.curFinalBossID != -1)
				{
					InformationManager.AddComment(InformationEnum.DefeatMiddleBoss, Globe.curFinalBossID);
				}
			}
			// viceID is whichever of the two players is not the current one.
			int viceID = (this.control.curPlayerAttr.id != this.control.viceplayerAttr.id) ? this.control.viceplayerAttr.id : this.control.playerAttr.id;
			if (Globe.gamemode == GameModeEnum.Chapter)
			{
				UserData.KillOne(this.control.curPlayerAttr.strName, viceID, true);
				this.control.UpdateKillShow();
			}
			if (Globe.gamemode == GameModeEnum.Defend)
			{
				// The boss's screen position is converted into the UI camera's world space to
				// place the 100-point score.
				Vector3 pos = Camera.main.WorldToScreenPoint(this.myTransform.position);
				Vector3 pos2 = UICamera.currentCamera.ScreenToWorldPoint(pos);
				pos2.z = 0f;
				this.control.defendControl.AddScore(100, generalName, viceID, pos2);
			}
		}
		else
		{
			// Part bosses skip the kill report and only play boss audio index 1.
			GameController.GetMusic().PlayBossAudio(this.warningID, 1);
		}
		if (Globe.gamemode == GameModeEnum.Defend)
		{
			GameController.GetMusic().PlayRandomMusic();
		}
		GameController.finalBoss = false;
		yield return new WaitForSeconds(0.2f);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BomeMiddle, 2);
		Vector3 hurtPos;
		if (this.bomePosition == null)
		{
			hurtPos = this.myTransform.position;
		}
		else
		{
			hurtPos = this.bomePosition.position;
		}
		hurtPos.z = this.bome.transform.position.z;
		PoolManager.Pools["Container"].Spawn(this.bome.transform, hurtPos, this.myTransform.rotation);
		CameraShake cs = GameObject.FindWithTag("Shake").GetComponent<CameraShake>();
		cs.Shake(0.8f, 0.5f, 50f, 5, true);
		yield return new WaitForSeconds(0.3f);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BomeMiddle, 2);
		cs.Shake(0.8f, 0.5f, 50f, 5, true);
		// Each later spawn is scattered up to 3 units from the centre and shifted 0.01 further in
		// negative z than the one before.
		hurtPos += UnityEngine.Random.insideUnitSphere * 3f;
		hurtPos.z = this.bome.transform.position.z - 0.01f;
		PoolManager.Pools["Container"].Spawn(this.bome.transform, hurtPos, this.myTransform.rotation);
		yield return new WaitForSeconds(0.3f);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BomeMiddle, 2);
		cs.Shake(0.8f, 0.5f, 50f, 5, true);
		if (this.bomePosition == null)
		{
			hurtPos = this.myTransform.position;
		}
		else
		{
			hurtPos = this.bomePosition.position;
		}
		hurtPos -= UnityEngine.Random.insideUnitSphere * 3f;
		hurtPos.z = this.bome.transform.position.z - 0.02f;
		PoolManager.Pools["Container"].Spawn(this.bome.transform, hurtPos, this.myTransform.rotation);
		yield return new WaitForSeconds(0.3f);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BomeMiddle, 2);
		cs.Shake(0.8f, 0.5f, 50f, 5, true);
		if (this.bomePosition == null)
		{
			hurtPos = this.myTransform.position;
		}
		else
		{
			hurtPos = this.bomePosition.position;
		}
		hurtPos -= UnityEngine.Random.insideUnitSphere * 3f;
		hurtPos.z = this.bome.transform.position.z - 0.03f;
		PoolManager.Pools["Container"].Spawn(this.bome.transform, hurtPos, this.myTransform.rotation);
		// The last blast is scaled 5 for big bosses and 3 otherwise; hurtPos stays on the centre,
		// so the drop lands there.
		if (this.bigBoss)
		{
			yield return new WaitForSeconds(0.3f);
			GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BomeBig, 2);
			cs.Shake(0.8f, 0.5f, 50f, 5, true);
			if (this.bomePosition == null)
			{
				hurtPos = this.myTransform.position;
			}
			else
			{
				hurtPos = this.bomePosition.position;
			}
			hurtPos.z = this.bome.transform.position.z - 0.1f;
			Transform t = PoolManager.Pools["Container"].Spawn(this.bome.transform, hurtPos, this.myTransform.rotation);
			t.localScale = new Vector3(5f, 5f, 1f);
		}
		else
		{
			yield return new WaitForSeconds(0.3f);
			GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BomeBig, 2);
			cs.Shake(0.8f, 0.5f, 50f, 5, true);
			if (this.bomePosition == null)
			{
				hurtPos = this.myTransform.position;
			}
			else
			{
				hurtPos = this.bomePosition.position;
			}
			hurtPos.z = this.bome.transform.position.z - 0.1f;
			Transform t = PoolManager.Pools["Container"].Spawn(this.bome.transform, hurtPos, this.myTransform.rotation);
			t.localScale = new Vector3(3f, 3f, 1f);
		}
		if (Globe.gamemode != GameModeEnum.Defend)
		{
			// Other modes drop by ID plus "_1", so ID 12 gives "12_1"; Defend mode creates a fixed
			// item instead.
			this.dropControl.GetItem(this.ID + "_1", hurtPos, this.bossType);
		}
		else
		{
			this.dropControl.CreateItem(3, 1, hurtPos);
		}
		this.goPoDi.SetActive(false);
		// Parks the shared boss UI at the same off-screen spot Update uses.
		this.BossUI.transform.localPosition = new Vector3(1.06f, 0.9f, 0f);
		if (Globe.gamemode == GameModeEnum.Defend)
		{
			this.control.defendControl.bossing = false;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
