/*
 * Runs a four-second skill whose hurt box is live only from 0.8 s to 2.8 s after casting starts.
 * Update moves state from 0 to 1 to 2 and toggles bCollider along the way. During that window
 * OnTriggerStay collects enemies and the boss, and Update damages them each frame. Enemy bullets
 * touching the box are destroyed, and the object is destroyed once lastTime has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SunceSkill : PlayerSkill{
	public BoxCollider bCollider;
	
	private List<GameObject> monsterList;
	private List<MonsterAttr> attrList;
	private BossAttribute bossAttr;//攻击Boss
	private float time;
	private float attacklastTime;//攻击持续时间
	
	private int state;//0范围不伤害  1带攻击范围内伤害  2返回
	
	void Start(){
		GameController gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr=gc.curPlayerAttr;
		lastTime = 4;
		// Matches the 2 s damage window, so the per-frame damage spread over it adds up to about
		// one full hit per target.
		attacklastTime = 2;
		bCollider.enabled = false;
		monsterList = new List<GameObject>();
		attrList = new List<MonsterAttr>();
		state = 0;
	}
	
	public override void Cast(SkillControl con){
		base.Cast(con);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.SunceSkill,0);
	}
	
	void Update(){
		if(casting){
			// Woken every frame, since a sleeping rigidbody stops sending OnTriggerStay.
			rigidbody.WakeUp();
			time += Time.deltaTime;
			//判断攻击起止时间，动态调整碰撞体状态
			if(Time.time-oldTime >= 0.8f && state==0){//0.8s~2.8s处于攻击状态
				bCollider.enabled = true;
				state = 1;
			}else if(Time.time - oldTime >= 2.8f && state==1){
				bCollider.enabled = false;
				// Clearing the boss and the listed enemies ends the damage with the window.
				bossAttr = null;
				monsterList.Clear();
				attrList.Clear();
				state = 2;
			}
			//计算攻击目标的剩余HP，若将要死亡，将其从列表中移除
			float damage;
			for(int i=attrList.Count-1;i>=0;i--){
				MonsterAttr ma=attrList[i];
				if(ma!=null){
					// Spread over attacklastTime rather than lastTime, so a hit of 100 becomes 50
					// HP per second during the 2 s window.
					damage = Mathf.Max(attr.atkValue3*ma.atkReduceByDef+attr.coefficient3_3,attr.atkMin3)/attacklastTime;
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
					damage = Mathf.Max(attr.atkValue3*(1+bossAttr.effectDB)+attr.coefficient3_3,attr.atkMin3)/attacklastTime;
				}else{
					damage = Mathf.Max(attr.atkValue3*bossAttr.atkReduceByDef+attr.coefficient3_3,attr.atkMin3)/attacklastTime;
				}
				bossAttr.AddjustHP(-damage*time,attr.defendbreak3*time,attr,true);
			}
			if(Time.time-oldTime>=lastTime){
				control.Finish();
				Destroy(gameObject);
			}
			time = 0;
		}
	}
	//向列表添加元素
	private void AddDataToList(Collider other){
		// Deduplicates by GameObject, so an enemy that stays in the box over many frames is listed
		// once.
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
			}else if(other.tag=="Boss"){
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
	
	/// <summary>
	/// Also runs on the normal end, after Update has already called Finish, so Finish is reached
	/// whenever this object is destroyed.
	/// </summary>
	void OnDestroy(){
		control.Finish();
	}
}
