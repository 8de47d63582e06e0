/*
 * Plays a summon skill. On cast both player objects become invincible for a level-based time. A
 * large figure then slides in, plays an attack, enables a damage area for lastTime and slides back
 * out before the skill ends. Update runs the phases through state 0, 4, 1 and 2, resetting oldTime
 * at each change so it measures the current phase. Only in state 1 are the collider, renderer and
 * sprite animation on, so only then does OnTriggerStay gather targets for Update to damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhangjiaoSkill : PlayerSkill{
	public Transform bigZhangjiao;
	public Animator anim;
	public float moveSpeed;
	
	private List<GameObject> monsterList;
	private List<MonsterAttr> attrList;
	private BossAttribute bossAttr;//受击者是Boss则不会为null，否则为null
	private BoxCollider myCollider;
	private SpriteRenderer myRenderer;
	private SpriteAnimation mySprite;
	
	private  int state;//0正在出现   4出现后的攻击动作   1在攻击范围内持续攻击   2正在退出
	private float time;//本次受击总时间
	
	private GameController gc;
	
	void Start(){
		if(gc==null){
			gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		}
		attr=gc.curPlayerAttr;
		lastTime = 2f;
		monsterList = new List<GameObject>();
		attrList = new List<MonsterAttr>();
		myCollider = GetComponent<BoxCollider>();
		myRenderer = GetComponent<SpriteRenderer>();
		mySprite = GetComponent<SpriteAnimation>();
		// All three stay off through the approach, so nothing is hit or shown before state 1.
		myCollider.enabled = false;
		myRenderer.enabled = false;
		mySprite.enabled = false;
	}
	
	public override void Cast(SkillControl con){
		base.Cast(con);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhangjiaoSkill,1);
		if(gc==null){
			gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		}
		attr = gc.curPlayerAttr;
		//为张角增加额外buff
		int skillID = int.Parse(attr.skillID3);
		int skillLevel = skillID%100;//1~10
		float bufftime;
		// Level 7 falls in the 6 to 8 group, giving 8 s of invincibility; any level outside 1 to
		// 10 gets 6 s.
		switch(skillLevel){
			case 1:case 2:bufftime = 6;break;
			case 3:case 4:case 5:bufftime = 7;break;
			case 6:case 7:case 8:bufftime = 8;break;
			case 9:bufftime = 9;break;
			case 10:bufftime = 10;break;
			default:bufftime = 6;break;
		}
		gc.playerAttr.invincible = true;
		gc.playerAttr.invincibleHoldTime = bufftime;
		gc.viceplayerAttr.invincible = true;
		gc.viceplayerAttr.invincibleHoldTime = bufftime;
		//初始化大张角位置
		bigZhangjiao.localPosition = new Vector3(-5.5f,-0.51f,5);
		//初始化技能状态
		state = 0;
	}
	
	void Update(){
		if(casting){
			rigidbody.WakeUp();
			if(state==0){
				bigZhangjiao.Translate(moveSpeed*Time.deltaTime,0,0);
				if(bigZhangjiao.localPosition.x>=-0.8f){
					state = 4;
					oldTime = Time.time;
					// attack2 is cleared on the very next frame in state 4, so it acts as a
					// one-frame pulse for the animator.
					anim.SetBool("attack2",true);
				}
			}else if(state==4){
				if(anim.GetBool("attack2")){
					anim.SetBool("attack2",false);
				}
				if(Time.time-oldTime>=1.2f){
					state = 1;
					oldTime = Time.time;
					myCollider.enabled = true;
					myRenderer.enabled = true;
					mySprite.enabled = true;
				}
			}else if(state==1){
				time+=Time.deltaTime;
				float damage;
				for(int i=attrList.Count-1;i>=0;i--){
					MonsterAttr ma=attrList[i];
					if(ma!=null){
						damage = Mathf.Max(attr.atkValue3*ma.atkReduceByDef+attr.coefficient3_3,attr.atkMin3)/lastTime;
						// time holds only this frame's delta, so each target loses about one full
						// hit over the 2 s window.
						bool isAlive = ma.AddjustHP(-damage*time,attr,true);
						if(!isAlive){
							monsterList.RemoveAt(i);
							attrList.RemoveAt(i);
						}
					}else{
						monsterList.RemoveAt(i);
						attrList.RemoveAt(i);
					}
				}
				//计算Boss伤血
				if(bossAttr!=null){
					if(bossAttr.defendBreak){
						damage = Mathf.Max(attr.atkValue3*(1+bossAttr.effectDB)+attr.coefficient3_3,attr.atkMin3)/lastTime;
					}else{
						damage = Mathf.Max(attr.atkValue3*bossAttr.atkReduceByDef+attr.coefficient3_3,attr.atkMin3)/lastTime;
					}
					bossAttr.AddjustHP(-damage*time,attr.defendbreak3*time,attr,true);
				}
				// Strictly greater, so the window lasts just over lastTime, measured from the
				// frame that state 1 began.
				if(Time.time-oldTime>lastTime){
					state = 2;
					myCollider.enabled = false;
					myRenderer.enabled = false;
					mySprite.enabled = false;
				}
				time=0;
			}else if(state==2){
				bigZhangjiao.Translate(-moveSpeed*Time.deltaTime,0,0);
				// -5.5 is the start x set in Cast, so the figure ends where it came from before
				// the skill finishes.
				if(bigZhangjiao.localPosition.x<=-5.5f){
					control.Finish();
					Destroy(gameObject);
				}
			}
		}
	}
	//向列表添加元素
	private void AddDataToList(Collider other){
		if(monsterList.IndexOf(other.gameObject)==-1){
			monsterList.Add(other.gameObject);
			attrList.Add(other.GetComponent<MonsterAttr>());
		}
	}
	
	void OnTriggerStay(Collider other){
		if(casting){
			if(other.tag=="Enemy"){
				AddDataToList(other);
			}else if(other.tag=="EnemyBullet"){
				Destroy(other.gameObject);
			}else if(other.tag=="Boss"){//原本碰撞外层，被包裹内层统称为Boss血条
				bossAttr = other.GetComponent<BossAttribute>();
			}else if(other.tag=="NoDestroy"){
				Transform parent = other.transform.parent;
				while(parent!=null){
					if(parent.tag=="Boss"){
						bossAttr = parent.GetComponent<BossAttribute>();
						break;
					}
					parent = parent.parent;
				}
			}
		}
	}
}
