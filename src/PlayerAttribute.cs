/*
 * Holds one hero's combat stats, HP bar and switch between active and wingman state. Init sets the
 * primary and temporary-bonus flags, runs GetAttr to build stats from the general's config,
 * equipment and magic values, then binds this hero's HP bar textures; Start only fills bar
 * geometry Init left unset and so needs Init first. AddjustHP is the single path for damage and
 * healing: it clamps HP, fires hurt effects and passives, handles death, the half-HP reduction and
 * bar colours, and resizes the green bar while Update drains the red trailing bar. Hide and Show
 * swap the shooting, movement and collision components, and GetBuff runs timed coroutines that
 * scale attack or defence and undo the change on expiry.
 */
using UnityEngine;
using System.Collections;
using GameEnum;

public class PlayerAttribute : Attribute {
	/// <summary>
	/// Defend break of skill 1, computed in GetAttr.
	/// </summary>
	public float					defendbreak;
	public float					bulletspeed;	//子弹速度
	public float					bulletspeed2;
	public float					bulletrate;		//射速
	public float					bulletrate2;
	public float					maxHP;
	public string					skillID1;
	public string					skillID2;
	public string					skillID3;
	public string					skillID4;
	
	private GameObject				hurtEffect;
	public GameObject				hurtAnimation;
	private GUITexture				textureHP;
	private GUITexture				textureRedHP;
	private ColorToWhite			glow;
	private float					hpLengh;		//角色HP的长度
	private float					maxLenght;		//最大长度
	private float					maxHeight;		//最大高度
	private Rect					rectHP;
	private Rect					rectRedHP;
	/// <summary>
	/// While true, Update holds the red bar still; AddjustHP sets it and WaitRedHPToReduce clears
	/// it one second later, or Show clears it at once.
	/// </summary>
	private bool					waitRedToReduce;
	/// <summary>
	/// Pixels per second the red bar shrinks, 10% of full length, so a full red bar drains in ten
	/// seconds.
	/// </summary>
	private float					redhpReducePS;
	private GameObject 				PlayerUI;
	
	[System.NonSerialized]
	public int						group;			//角色属性
	[System.NonSerialized]
	public int						gender;			//角色性别
	[System.NonSerialized]
	public bool						isPrimary;		//主角
	[System.NonSerialized]
	public float					oldAtkValue2;	//基础角色攻击力
	[System.NonSerialized]
	public float					oldAtkMin2;		//基础角色攻击力
	public float					atkValue2;
	public float					atkMin2;
	public float					coefficient3_2;
	public float					defendbreak2;
	
	[System.NonSerialized]
	public float					oldAtkValue3;	//基础角色攻击力
	[System.NonSerialized]
	public float					oldAtkMin3;
	public float					atkValue3;
	public float					atkMin3;
	public float					coefficient3_3;
	public float					defendbreak3;
	
	[System.NonSerialized]
	public bool						isCastingSkill;	//正在释放技能
	[System.NonSerialized]
	public bool						canMove;		//可以移动
	[System.NonSerialized]
	public bool						canChange;		//可以切换
	[System.NonSerialized]
	public bool						canShoot;		//可以攻击
	[System.NonSerialized]
	public bool						canCastAnother;	//可以主副释
	[System.NonSerialized]
	public bool						canFollow;		//跟随
	[System.NonSerialized]
	public int						needWakanCount;	//施展技能所需要的灵力点数
	
	//为了控制是否为半生时候做伤害减免效果
	public float 					HalfHpReduceDam;
	
	private SpecialAttrEffectControl specialEffect;
	private WakanControl			wakanControl;
	/// <summary>
	/// Fraction of maxHP healed every two seconds by HpRecover.
	/// </summary>
	private float					mValueHpUpPS;
	/// <summary>
	/// Loops index wingmans and wingmansCritical with one counter, so both arrays need the same
	/// length.
	/// </summary>
	public PlayerShoot[]			wingmans;
	public PlayerShoot[]			wingmansCritical;
	/// <summary>
	/// localScale used while hidden (wingmanSize) and shown (originalSize).
	/// </summary>
	private float					wingmanSize;
	private float					originalSize;
	private MovePlayer				moveScript;
	private PlayerShoot				shootScript;
	private PlayerShoot				shootScriptCritical;
	[System.NonSerialized]
	public TriggerPlayer			triggerScript;
	[System.NonSerialized]
	public TriggerPlayerItem		triggerItemScript;
	private Collider				colliderCom;
	private Transform				myTransform;
	public bool						isDead;
	public SpriteRenderer			sprite;
	private Color					colorTmp;
	/// <summary>
	/// Time of the last wakan gain from taking damage; keeps gains at least three seconds apart.
	/// </summary>
	private float					addCriticalValueTime;
	/// <summary>
	/// Emergency heals left, each giving 20% of maxHP when HP falls to 25% or less.
	/// </summary>
	private float 					recoverHPTimes;
	//临时获取的天功加成
	private bool					temporaryMagicSkill;
	private bool					temporaryMagicAttr;
	private float					buffTimeRecoverHP;
	private GameController			control;
	[System.NonSerialized]
	public string					strName;
	[System.NonSerialized]
	public int						id;
	private bool					hpWarningInformation;

	private Color					originalColor;
	private string					strMatColorName;
	
	/// <summary>
	/// 1 while shown, 0.6 while hidden; scales the HP bars and HpRecover heals only at 1.
	/// </summary>
	private float					scale = 1f;
	
	/// <summary>
	/// -1 means no buff running; otherwise seconds left, counted down by the buff coroutine.
	/// </summary>
	private float 					buffTimeAtkUp = -1;
	private float 					buffTimeDefUp = -1;
	
	[System.NonSerialized]
	public float 					InvincibleRandom = -1;
	
	/// <summary>
	/// While true, negative AddjustHP calls are ignored; Update clears it invincibleHoldTime
	/// seconds after the first frame it sees it set.
	/// </summary>
	public bool 					invincible;
	public float 					invincibleHoldTime;
	private float					invincibleTime;
	
	public PlayerAttribute() {
		
	}
	
	/// <summary>
	/// Reads isPrimary and the temporary flags, so Init must set them before calling this.
	/// </summary>
	private void GetAttr() {
		isDead = false;
		myTransform = transform;
		wingmanSize = 1f;
		originalSize = 1.8f;
		//角色基础属性
		
		GeneralsModel generals;
		float atk = 0, def = 0, spd = 0, hp = 0, brk = 0;
		//得到装备更改的主副将数据
		
		UserEquipModel equipData;
		// Primary hero uses the current general and equipment slot 0; vice hero uses the vice
		// general and slot 1.
		if (isPrimary) {
			generals = GameConfig.dicGeneralsConf[UserData.curGeneralsID];
			equipData = UserData.userEquips[0];
		} else {
			generals = GameConfig.dicGeneralsConf[UserData.CurViceGeneralID];
			equipData = UserData.userEquips[1];
		}
		// With no equipment the bonuses stay zero.
		if (equipData != null) {
			atk = equipData.atk + equipData.model.atk;
			def = equipData.def;
			spd = equipData.spd;
			hp = equipData.hp;
			brk = equipData.brk;
		}
		
		id = generals.ID;
		group = generals.group;
		gender = generals.gender;
		strName = generals.name;
		
		// When this returns true the hero gets three emergency heals.
		if (UserData.UseTemporaryMagicValue(MagicTypeEnum.RecoverHp)) {
			recoverHPTimes = 3f;
		}
		
		//玩家各种属性影响
		float HPMagicValue = UserData.GetMagicValue(MagicTypeEnum.HpUp);
		float atkMagicValue = UserData.GetMagicValue(MagicTypeEnum.AtkUP);
		float defMagicValue = UserData.GetMagicValue(MagicTypeEnum.DefUp);
		float spdMagicValue = UserData.GetMagicValue(MagicTypeEnum.SpeedUp);
		float brkMagicValue = UserData.GetMagicValue(MagicTypeEnum.DefendBreakUp);
		mValueHpUpPS = UserData.GetMagicValue(MagicTypeEnum.HpUpPS);
		
		//组攻击加成
		float groupMagicValue = 0;
		// Groups 0 to 3 pick a group attack bonus; any other group keeps zero.
		if (group == 0) {
			groupMagicValue = UserData.GetMagicValue(MagicTypeEnum.AttUpIfWei);
		} else if (group == 1) {
			groupMagicValue = UserData.GetMagicValue(MagicTypeEnum.AttUpIfShu);
		} else if (group == 2) {
			groupMagicValue = UserData.GetMagicValue(MagicTypeEnum.AttUpIfWu);
		} else if (group == 3) {
			groupMagicValue = UserData.GetMagicValue(MagicTypeEnum.AttUpIfOther);
		}	
		// Turns the bonus into a multiplier, used on every stat below: 0.1 becomes 1.1, and with
		// temporaryMagicAttr 1.1 × 1.2 = 1.32.
		groupMagicValue++;
		//临时技能加成
		if (temporaryMagicAttr) {
			groupMagicValue *= 1.2f;
		}
		// Example: base HP 1000, HP magic 0.1, equipment 50, multiplier 1.1 gives (1100 + 50) ×
		// 1.1 = 1265 passed to CalculateHP.
		this.hp = Formula.CalculateHP((generals.hp * (1 + HPMagicValue) + hp) * groupMagicValue, generals.hpImprove);
		maxHP = this.hp;
		// The same speed sum feeds move speed and both bullet rates.
		movespeed = Formula.CalMoveSpeed(UserData.curPlayerMoveSpeed, (generals.speed + spdMagicValue + spd) * groupMagicValue);
		bulletrate = Formula.CalBulletRate(generals.bulletrate, (generals.speed + spdMagicValue + spd) * groupMagicValue);
		bulletrate2 = Formula.CalBulletRate(generals.bulletrate2, (generals.speed + spdMagicValue + spd) * groupMagicValue);
		bulletspeed = generals.bulletspeed;
		bulletspeed2 = generals.bulletspeed2;
		// attack takes the group multiplier but no attack magic, while the atkValue and atkMin
		// values below take attack magic but no group multiplier.
		attack = (generals.attack + atk) * groupMagicValue;
		defend = Formula.CalDefend((generals.defend * (1 + defMagicValue) + def) * groupMagicValue);
		
		//临时提升技能等级
		skillID1 = generals.skillid1;
		skillID2 = generals.skillid2;
		skillID3 = generals.skillid3;
		skillID4 = generals.skillid4;
		// The last two digits of each skill id count as its level, raised by 2 and capped at "10":
		// "…03" becomes "…05", "…09" becomes "…10". int.Parse needs an all-digit id.
		if (temporaryMagicSkill) {
			int tmpLv = int.Parse(skillID1) % 100 + 2;
			string strTmp = tmpLv >= 10 ? "10" : "0" + tmpLv;
			skillID1 = skillID1.Substring(0, skillID1.Length - 2) + strTmp;
			
			tmpLv = int.Parse(skillID2) % 100 + 2;
			strTmp = tmpLv >= 10 ? "10" : "0" + tmpLv;
			skillID2 = skillID2.Substring(0, skillID2.Length - 2) + strTmp;
			
			tmpLv = int.Parse(skillID3) % 100 + 2;
			strTmp = tmpLv >= 10 ? "10" : "0" + tmpLv;
			skillID3 = skillID3.Substring(0, skillID3.Length - 2) + strTmp;
			
			tmpLv = int.Parse(skillID4) % 100 + 2;
			strTmp = tmpLv >= 10 ? "10" : "0" + tmpLv;
			skillID4 = skillID4.Substring(0, skillID4.Length - 2) + strTmp;
		}
		// The old* copies keep the unbuffed values alongside the live ones that buffs scale.
		SkillModel skill = GameConfig.dicSkill[skillID1];
		defendbreak = Formula.CalDefendBreak(generals.defendbreakBasic, (generals.defendbreak * (1 + brkMagicValue) + brk) * groupMagicValue, (generals.speed + spdMagicValue + spd) * groupMagicValue, skill.BulletNum, bulletrate);
		atkValue = Formula.CalAtkValue(generals.attack * (1 + atkMagicValue) + atk, skill.Coefficient1, skill.Coefficient2);
		atkMin = Formula.CalAtkMin(generals.attack * (1 + atkMagicValue) + atk, skill.Coefficient1, skill.Coefficient2, skill.Coefficient3);
		coefficient3 = skill.Coefficient3;
		oldAtkValue = atkValue;
		oldAtkMin = atkMin;
		
		skill = GameConfig.dicSkill[skillID2];
		// Skill 2 gets no defend break.
		defendbreak2 = 0;
		atkValue2 = Formula.CalAtkValue(generals.attack * (1 + atkMagicValue) + atk, skill.Coefficient1, skill.Coefficient2);
		atkMin2 = Formula.CalAtkMin(generals.attack * (1 + atkMagicValue) + atk, skill.Coefficient1, skill.Coefficient2, skill.Coefficient3);
		coefficient3_2 = skill.Coefficient3;
		oldAtkValue2 = atkValue2;
		oldAtkMin2 = atkMin2;
		
		skill = GameConfig.dicSkill[skillID3];
		// Skill 3 defend break is scaled by its Times; skill 3 also supplies the control flags and
		// wakan cost below, with canFollow copying canMove.
		defendbreak3 = Formula.CalDefendBreak(generals.defendbreakBasic, 
											(generals.defendbreak * (1 + brkMagicValue) + brk) * groupMagicValue, 
											(generals.speed + spdMagicValue + spd) * groupMagicValue, 
											skill.BulletNum, bulletrate) * skill.Times;
		atkValue3 = Formula.CalAtkValue(generals.attack * (1 + atkMagicValue) + atk, skill.Coefficient1, skill.Coefficient2);
		atkMin3 = Formula.CalAtkMin(generals.attack * (1 + atkMagicValue) + atk, skill.Coefficient1, skill.Coefficient2, skill.Coefficient3);
		coefficient3_3 = skill.Coefficient3;
		oldAtkValue3 = atkValue3;
		oldAtkMin3 = atkMin3;
		canMove = skill.canMove;
		canChange = skill.canChange;
		canShoot = skill.canAttack;
		canCastAnother = skill.canCastContinue;
		canFollow = skill.canMove;
		needWakanCount = skill.castCost;
		
		// Defence-based reduction starts with no passive bonus; the half-HP logic in AddjustHP
		// adds to passiveReduce later.
		passiveReduce = 0;
		atkReduceByDef = Formula.CalAtkReduceByDefend(defend, passiveReduce);
		oldAtkReduceByDef = atkReduceByDef;
		oldMovespeed = movespeed;
		//获取特效
		hurtEffect = (GameObject)Instantiate(Resources.Load("Effect/HurtEffect"));
		hurtEffect.SetActive(false);
		// An object tagged GameController is required; WakanUI is optional, and without it the
		// wakan features in AddjustHP are skipped.
		GameObject controlObj = GameObject.FindWithTag("GameController");
		control = controlObj.GetComponent<GameController>();
		specialEffect = controlObj.GetComponent<SpecialAttrEffectControl>();
		GameObject ball = GameObject.FindWithTag("WakanUI");
		if (ball == null) {
			wakanControl = null;
		} else {
			wakanControl = GameObject.FindWithTag("WakanUI").GetComponent<WakanControl>();
		}
		// OnEnable also starts this coroutine each time the object is re-enabled.
		if (mValueHpUpPS > 0) {
			StartCoroutine(HpRecover());
		}
		//获取脚本组件
		moveScript = GetComponent<MovePlayer>();
		// Expects at least two PlayerShoot components; the one flagged criticalMaxLevel becomes
		// the critical shooter.
		PlayerShoot[] scripts = GetComponents<PlayerShoot>();
		if (scripts[0].criticalMaxLevel == true) {
			shootScriptCritical = scripts[0];
			shootScript = scripts[1];
		} else {
			shootScriptCritical = scripts[1];
			shootScript = scripts[0];
		}
		triggerScript = GetComponentInChildren<TriggerPlayer>();
		triggerItemScript = GetComponentInChildren<TriggerPlayerItem>();
		colliderCom = GetComponentInChildren<Collider>();
		// In Boss mode keeps the largest (HP + attack) / 2 over all heroes, e.g. 1000 HP and 200
		// attack give 600, stored only if above the current value.
		if (Globe.gamemode == GameModeEnum.Boss) {
			float attrAverage = (generals.hp * (1 + HPMagicValue) + hp + generals.attack * (1 + atkMagicValue) + atk) * 0.5f;
			control.playerAttrAvr = attrAverage > control.playerAttrAvr ? attrAverage : control.playerAttrAvr;
		}
	}
	
	private void Start() {
		// Skips the geometry when Init already measured it; since it reads textureHP, Init must
		// have run first.
		if (maxLenght == 0) {
			maxLenght = textureHP.GetComponent<GUIAttribute>().width;
			maxHeight = textureHP.GetComponent<GUIAttribute>().height;
			rectHP = new Rect(textureHP.pixelInset.x, 
				textureHP.pixelInset.y, 
				maxLenght, 
				maxHeight);
			rectRedHP = new Rect(textureRedHP.pixelInset.x, 
				textureRedHP.pixelInset.y, 
				maxLenght, 
				maxHeight);
		}
		redhpReducePS = maxLenght * 0.1f;
		strMatColorName = "_TintColor";
		originalColor = new Color(0.5f, 0.5f, 0.5f);
	}
	
	/// <summary>
	/// Order matters: flags first, then GetAttr, then HP bar binding, which AddjustHP(0) then uses.
	/// </summary>
	public void Init(bool pisPrimary, bool pTemporaryMagicSkill, bool pTemporaryMagicAttr) {
		temporaryMagicSkill = pTemporaryMagicSkill;
		temporaryMagicAttr = pTemporaryMagicAttr;
		isPrimary = pisPrimary;
		//获取hp控件，赋初始值
		GetAttr();
		// Each hero binds its own bar textures and UI panel by fixed object name.
		if (isPrimary) {
			textureHP = GameObject.Find("characterHp").GetComponent<GUITexture>();
			textureRedHP = GameObject.Find("characterRedHp").GetComponent<GUITexture>();
			PlayerUI = GameObject.Find("PlayerUI");
		} else {
			textureHP = GameObject.Find("characterHpVice").GetComponent<GUITexture>();
			textureRedHP = GameObject.Find("characterRedHpVice").GetComponent<GUITexture>();
			PlayerUI = GameObject.Find("PlayerViceUI");
		}
		glow = textureHP.GetComponent<ColorToWhite>();
		glow.enabled = false;
		if (maxLenght == 0) {
			maxLenght = textureHP.GetComponent<GUIAttribute>().width;
			maxHeight = textureHP.GetComponent<GUIAttribute>().height;
			rectHP = new Rect(textureHP.pixelInset.x, 
				textureHP.pixelInset.y, 
				maxLenght, 
				maxHeight);
			rectRedHP = new Rect(textureRedHP.pixelInset.x, 
				textureRedHP.pixelInset.y, 
				maxLenght, 
				maxHeight);
		}
		iTween.Init(PlayerUI);
		
		// Adds no HP but runs the colour and width logic to draw the starting bar.
		AddjustHP(0);
		glow.setColor(Color.green);
		textureHP.color = Color.green;
		// Cached so Hide and Show change only the sprite's alpha.
		colorTmp = sprite.color;
	}

	private void OnEnable() {
		if (mValueHpUpPS > 0) {
			StartCoroutine(HpRecover());
		}
	}
	
	/// <summary>
	/// Heals every two seconds while shown; e.g. 0.01 × 1265 maxHP is 12.65 HP per tick. The state
	/// check runs after each tick, so the loop ends only once GameController.state is 0.
	/// </summary>
	private IEnumerator HpRecover() {

		while (true) {
			yield return new WaitForSeconds(2);
			if (scale == 1f) {
				AddjustHP(mValueHpUpPS * maxHP);
			}
			if (GameController.state == 0) {
				break;
			}
		}
	}
	
	/// <summary>
	/// Type 0 heals over time, type 1 raises attack, type 2 scales atkReduceByDef. A new coroutine
	/// starts only when the timer is at its idle value; calling again while running just resets the
	/// time, so bonuses never stack.
	/// </summary>
	public void GetBuff(float time, float value, int type) {
		switch(type) {
			case 0:
				if (buffTimeRecoverHP == 0f) {
					StopCoroutine("HpRecoverBuffPerSen");
					// Spreads value over time seconds: value 100, time 5 gives 20 HP per second.
					StartCoroutine(HpRecoverBuffPerSen(value/time));
				}
				buffTimeRecoverHP = time;
				break;
			case 1:
				if (buffTimeAtkUp == -1f) {
					StopCoroutine("AtkUpBuffPerSen");
					// value 0.3 turns atkValue 100 into 130; AtkUpBuffPerSen divides it back to
					// 100 on expiry.
					atkValue = atkValue*(1 + value);
					atkMin = atkMin*(1 + value);
					
					atkValue2 = atkValue2*(1 + value);
					atkMin2 = atkMin2*(1 + value);
					
					atkValue3 = atkValue3*(1 + value);
					atkMin3 = atkMin3*(1 + value);
					
					StartCoroutine(AtkUpBuffPerSen(value));
				}
				buffTimeAtkUp = time;
				break;
			case 2:
				if (buffTimeDefUp == -1f) {
					StopCoroutine("DefUpBuffPerSen");
					// value 0.2 turns 0.8 into 0.64; DefUpBuffPerSen divides by 0.8 on expiry. A
					// value of 1 would make that division by zero.
					atkReduceByDef = atkReduceByDef*(1 - value);
					StartCoroutine(DefUpBuffPerSen(value));
				}
				buffTimeDefUp = time;
				break;
		}
	}
	
	private IEnumerator DefUpBuffPerSen(float value) {
		while(true) {
			yield return new WaitForSeconds(1);
			// Counts whole seconds; expiry undoes the scaling and restores the -1 idle value.
			buffTimeDefUp --;
			if (buffTimeDefUp <= 0) {
				atkReduceByDef = atkReduceByDef/(1 - value);
				buffTimeDefUp = -1f;
				break;
			}
		}
	}
	
	private IEnumerator AtkUpBuffPerSen(float value) {
		while(true) {
			yield return new WaitForSeconds(1);
			buffTimeAtkUp --;
			if (buffTimeAtkUp <= 0) {
				atkValue = atkValue/(1 + value);
				atkMin = atkMin/(1 + value);

				atkValue2 = atkValue2/(1 + value);
				atkMin2 = atkMin2/(1 + value);

				atkValue3 = atkValue3/(1 + value);
				atkMin3 = atkMin3/(1 + value);
				
				buffTimeAtkUp = -1f;
				break;
			}
		}
	}
	
	private IEnumerator HpRecoverBuffPerSen(float hp) {
		while (true) {
			yield return new WaitForSeconds(1);
			// The timer drops before the heal, so time 5 gives five heals.
			buffTimeRecoverHP --;
			AddjustHP(hp);
			
			if (buffTimeRecoverHP <= 0) {
				break;
			}
		}
	}

	
	//隐藏角色
	public void Hide() {
		// Turns the hero into a wingman: small, 30% alpha, UI panel slid aside, own movement,
		// shooting, triggers and collider off.
		myTransform.localScale = new Vector3(wingmanSize, wingmanSize, 1);
		scale = 0.6f;
		iTween.MoveTo(PlayerUI, iTween.Hash(
		                                    "x", 0.083f, 
		                                    "y", 0.005f,
		                                    "time", 1));

		colorTmp.a = 0.3f;
		sprite.color = colorTmp;
		moveScript.Init();
		moveScript.enabled = false;
		shootScript.init();
		shootScript.enabled = false;
		shootScriptCritical.init();
		shootScriptCritical.enabled = false;
		triggerScript.init();
		triggerScript.enabled = false;
		triggerScript.gameObject.SetActive(false);
		triggerItemScript.init();
		triggerItemScript.RecoverBuffColor();
		triggerItemScript.enabled = false;
		colliderCom.enabled = false;
		// Turns on the wingman shooter set matching the current critical buff and turns the other
		// set off.
		if (control.criticalBuff) {
			for (int i = wingmansCritical.Length - 1; i >= 0; i --) {
				if (wingmansCritical[i] != null) {
					wingmansCritical[i].init();
					wingmansCritical[i].enabled = true;
					wingmansCritical[i].reset();
				}
				if (wingmans[i] != null) {
					wingmans[i].init();
					wingmans[i].enabled = false;
				}
			} 
		} else {
			for (int i = wingmans.Length - 1; i >= 0; i --) {
				if (wingmans[i] != null) {
					wingmans[i].init();
					wingmans[i].enabled = true;
					wingmans[i].reset();
				}
				if (wingmansCritical[i] != null) {
					wingmansCritical[i].init();
					wingmansCritical[i].enabled = false;
				}
			}
		}
		// Redraws both bars at once at the 0.6 scale, with no trailing animation.
		AdjustRedHp();
	}
	
	public void Show() {
		// Cancels any red-bar hold so the trailing bar can drain again.
		waitRedToReduce = false;
		myTransform.localScale = new Vector3(originalSize, originalSize, 1);
		scale = 1;
		iTween.MoveTo(PlayerUI, iTween.Hash(
		                                    "x", 0f, 
		                                    "y", 0.004f,
		                                    "time", 1));
		moveScript.Init();
		moveScript.enabled = true;
		// The main shooter chosen matches the critical buff; all wingman shooters are turned off
		// below.
		if (control.criticalBuff) {
			shootScript.init();
			shootScript.enabled = false;
			shootScriptCritical.init();
			shootScriptCritical.enabled = true;
		} else {
			shootScript.init();
			shootScript.enabled = true;
			shootScriptCritical.init();
			shootScriptCritical.enabled = false;
		}
		triggerScript.init();
		triggerScript.enabled = true;
		triggerScript.gameObject.SetActive(true);
		triggerItemScript.init();
		triggerItemScript.enabled = true;
		colliderCom.enabled = true;
		for(int i = wingmans.Length - 1; i >= 0; i --) {
			if (wingmans[i] != null) {
				wingmans[i].init();
				wingmans[i].enabled = false;
			}
			if (wingmansCritical[i] != null) {
				wingmansCritical[i].init();
				wingmansCritical[i].enabled = false;
			}
		}
		colorTmp.a = 1;
		sprite.color = colorTmp;
		
		AdjustRedHp();
	}

	public void EnableCritical() {
		// Shown heroes swap the main shooter; hidden heroes swap the wingman shooter set.
		if (scale == 1) {
			shootScript.enabled = false;
			shootScriptCritical.enabled = true;
		} else {
			for(int i = wingmansCritical.Length - 1; i >= 0; i --) {
				if (wingmansCritical[i] != null) {
					wingmansCritical[i].enabled = true;
					wingmansCritical[i].reset();
				}
				if (wingmans[i] != null) {
					wingmans[i].enabled = false;
				}
			}
		}
	}
	
	public void DisableCritical() {
		if (scale == 1) {
			shootScript.enabled = true;
			shootScriptCritical.enabled = false;
		} else {
			for(int i = wingmans.Length - 1; i >= 0; i --) {
				if (wingmans[i] != null) {
					wingmans[i].enabled = true;
					wingmans[i].reset();
				}
				if (wingmansCritical[i] != null) {
					wingmansCritical[i].enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// AddjustHP checks hurtEffect.activeSelf, so no new flash starts while one is still showing.
	/// </summary>
	private IEnumerator ShowHurtEffect() {
		hurtEffect.SetActive(true);
		hurtAnimation.SetActive(true);
		yield return new WaitForSeconds(0.15f);
		hurtEffect.SetActive(false);
	}
	
	private void Update() {
		if (invincible) {
			// Zero means the timer has not started, so the hold time counts from the first frame
			// invincible is seen.
			if (invincibleTime == 0f) {
				invincibleTime = Time.time;
			} else if (Time.time - invincibleTime >= invincibleHoldTime) {
				invincible = false;
				invincibleTime = 0f;
			}
		}
		// The red bar drains toward the green width and clamps to it; with maxLenght 200 that is
		// 20 pixels per second.
		if (rectRedHP.width > rectHP.width && !waitRedToReduce) {
			rectRedHP.width -= redhpReducePS * Time.deltaTime;
			if (rectRedHP.width < rectHP.width) {
				rectRedHP.width = rectHP.width;
			}
			rectRedHP.height = maxHeight*scale;
			textureRedHP.pixelInset = rectRedHP;
		}
	}
	
	private IEnumerator RecoverColor() {
		yield return new WaitForSeconds(0.2f);
		triggerScript.renderer.material.SetColor(strMatColorName, originalColor);
	}

	
	/// <summary>
	/// Tints the trigger's renderer red; RecoverColor sets it back to originalColor after 0.2
	/// seconds.
	/// </summary>
	private void ChangeColor() {
		triggerScript.renderer.material.SetColor(strMatColorName, Color.red);
		StartCoroutine(RecoverColor());
	}
	
	//添加HP
	public void AddjustHP(float add) {
		if (isDead) {
			return;
		}
		if (isCastingSkill || invincible) {
			if (add < 0) {
				return;
			}
		}
		this.hp += add;
		if (add < 0) {
			if (gameObject.activeSelf && !hurtEffect.activeSelf) {
				StartCoroutine(ShowHurtEffect());
				ChangeColor();
			}
			specialEffect.TriggerPassive(null, TriggerEnum.BeHurt);
			if (wakanControl != null) {
				float percentage = UserData.GetMagicValue(MagicTypeEnum.AddWakanByHurt);
				//加灵
				if (percentage > 0 && (Time.time - addCriticalValueTime) >= 3f) {
					wakanControl.wakan += wakanControl.maxWakan * percentage;
					addCriticalValueTime = Time.time;
				}
			}
		} else {
			if (this.hp > maxHP) {
				this.hp = maxHP;
			}
		}
		if (this.hp <= 0) {
			// With a death-dodge chance, fatal damage is undone by spending one wakan point. It
			// only rolls while more than 1 point remains. If it does not save the hero, the death
			// handling below runs.
			if (InvincibleRandom > 0) { // 无敌
				if (wakanControl != null && wakanControl.curWakanCount > 1) {
					float r = Random.Range(0f, 1f);
					if (r < InvincibleRandom){
						// Undoes this call's change: 30 HP hit by −50 drops to −20, and adding 50
						// back gives 30.
						this.hp += -add;
						wakanControl.AddjustWakanCount(-1);
					}
				}
			}
			if (this.hp <= 0) {
				// StopAllCoroutines also ends running buff timers and HP regeneration. The hero is
				// hidden only when another hero is left.
				this.hp = 0;
				GameController.GetMusic().PlayGeneralAudio(id, 3);
				triggerScript.renderer.material.SetColor(strMatColorName, originalColor);
				triggerItemScript.RecoverBuffColor();
				StopAllCoroutines();
				hurtEffect.SetActive(false);
				
				if (control.playerAmount - 1 > 0) {
					Hide();
				}
				GameController.state = 5;
				isDead = true;
				GameController.curPosition = myTransform.position;
				AdjustRedHp();
				textureHP.color = Color.green;
				if (glow.enabled) {
					glow.setColor(Color.green);
					glow.enabled = false;
				}
				gameObject.SetActive(false);
				return;
            }
		}
		float percent = this.hp/maxHP;
		// Below half HP the first time, fires the HealthPoint passive and stores how much
		// passiveReduce grew, e.g. 0 to 0.2 stores 0.2, or -1 if nothing changed. Back at or above
		// half, that amount is removed.
		if (HalfHpReduceDam != -1f) {
			if (percent < 0.5f) {
				if (HalfHpReduceDam == 0f) {
					float tmpPassive = passiveReduce;
					specialEffect.TriggerPassive(null, TriggerEnum.HealthPoint);
					HalfHpReduceDam = passiveReduce - tmpPassive;
					if (HalfHpReduceDam == 0f) {
						HalfHpReduceDam = -1f;
					}
				}
			} else {
				if (HalfHpReduceDam != 0f) {
					passiveReduce -= HalfHpReduceDam;
					// Scaled by the change, so a defence buff running now keeps its share.
					atkReduceByDef *= Formula.CalAtkReduceByDefend(defend, passiveReduce) / Formula.CalAtkReduceByDefend(defend, passiveReduce + HalfHpReduceDam);
					HalfHpReduceDam = 0;
				}
			}
		}
		// Above 50% green, above 25% yellow, otherwise red with glow. The low-HP warning fires
		// once at 20% or less and rearms only above 25%.
		if (percent > 0.5f) {
			textureHP.color = Color.green;
			if (glow.enabled) {
				glow.enabled = false;
			}
			hpWarningInformation = false;
		} else if (percent > 0.25f) {
			textureHP.color = Color.yellow;
			if (glow.enabled) {
				glow.enabled = false;
			}
			hpWarningInformation = false;
		} else {
			if (recoverHPTimes > 0f) {
				// The nested call applies the heal and redraws the bar, so this call returns
				// early: maxHP 1000 at 200 HP goes to 400, which is yellow.
				AddjustHP(maxHP*0.2f);
				recoverHPTimes --;
				return;
			}
			if (!hpWarningInformation && percent <= 0.2f) {
				InformationManager.SetSoundType(GameSound.ResourceHPTooLow, 1);
				InformationManager.Add(InformationEnum.HpWarning, new string[]{strName});
				hpWarningInformation = true;
			}
			textureHP.color = Color.red;
			if (!glow.enabled) {
				glow.enabled = true;
			}
		}

		// Bars are sized only once their full length is known.
		if (maxLenght > 0) {
			// After a change with the bars level, the red bar holds for one second before
			// draining.
			if (gameObject.activeSelf && !waitRedToReduce && rectRedHP.width == rectHP.width) {
				waitRedToReduce = true;
				StartCoroutine(WaitRedHPToReduce());
			}
			
			// Example: 50% HP, length 200, scale 0.6 gives 60 pixels. While hidden the red bar
			// snaps to the same width.
			hpLengh = percent*maxLenght*scale;
			rectHP.width = hpLengh;
			rectHP.height = maxHeight*scale;
			textureHP.pixelInset = rectHP;
			if (scale != 1) {
				rectRedHP.width = hpLengh;
				rectRedHP.height = maxHeight*scale;
				textureRedHP.pixelInset = rectRedHP;
			}
		}
	}
	
	/// <summary>
	/// Sets both bars to the current HP with no trailing gap, used when the scale changes or the
	/// hero dies.
	/// </summary>
	private void AdjustRedHp() {
		float percent = this.hp/maxHP;
		hpLengh = percent*maxLenght*scale;
		rectHP.width = hpLengh;
		rectHP.height = maxHeight*scale;
		textureHP.pixelInset = rectHP;
		rectRedHP.width = percent*maxLenght*scale;
		rectRedHP.height = maxHeight*scale;
		textureRedHP.pixelInset = rectRedHP;
	}
	
	private IEnumerator WaitRedHPToReduce() {
		yield return new WaitForSeconds(1);
		waitRedToReduce = false;
	}

}
