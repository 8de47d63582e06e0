/*
 * Casts a two-second damage area and, on cast, grants a buff scaled by skill level to each active
 * player object. Cast plays the sound, reads skillID3 and calls GetBuff. Update then damages the
 * enemies and boss gathered by OnTriggerStay, spreading one full hit over lastTime, and ends the
 * skill once lastTime has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class XiahouyuanSkill : PlayerSkill{
	private List<GameObject> monsterList;
	private List<MonsterAttr> attrList;
	private BossAttribute bossAttr;
	private float time;
	private GameController gc;
	
	void Start(){
		gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr=gc.curPlayerAttr;
		lastTime = 2f;
		monsterList = new List<GameObject>();
		attrList = new List<MonsterAttr>();
	}
	
	public override void Cast(SkillControl con){
		base.Cast(con);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.XiahouyuanSkill,1);
		// Looks the controller up here when Start has not stored it yet, so Cast does not depend
		// on Start having run.
		if(gc==null){
			gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		}
		attr = gc.curPlayerAttr;
		//夏侯渊暴击提升效果，按技能等级提升
		int skillID = int.Parse(attr.skillID3);
		int skillLevel = skillID%100;//1~10
		if(gc.playerAttr.gameObject.activeSelf){
			// With skillID3 ending in 04 the level is 4, so the second argument is 4*0.05 = 0.2.
			// Player objects that are inactive get no buff.
			gc.playerAttr.GetBuff(10f,skillLevel*0.05f,2);
		}
		if(gc.viceplayerAttr.gameObject.activeSelf){
			gc.viceplayerAttr.GetBuff(10f,skillLevel*0.05f,2);
		}
	}
	
	void Update(){
		if(casting){
			// Kept awake every frame, since a sleeping rigidbody stops sending OnTriggerStay.
			rigidbody.WakeUp();
			time += Time.deltaTime;
			//计算攻击目标的剩余HP，若将要死亡，将其从列表中移除
			float damage;
			// The backward walk lets RemoveAt run safely; killed or null targets leave both lists
			// together.
			for(int i=attrList.Count-1;i>=0;i--){
				MonsterAttr ma=attrList[i];
				if(ma!=null){
					damage = Mathf.Max(attr.atkValue3*ma.atkReduceByDef+attr.coefficient3_3,attr.atkMin3)/lastTime;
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
			if(Time.time-oldTime>=lastTime){
				control.Finish();
				Destroy(gameObject);
			}
			time = 0;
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
