/*
 * Runs a damage zone for two seconds once cast. While casting, OnTriggerStay collects touched
 * enemies and a boss and destroys enemy bullets, and Update damages everything collected each
 * frame. Cast also buffs each active hero by an amount based on the skill level. When lastTime has
 * passed, the zone calls Finish on the skill control and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhaoyunSkill:PlayerSkill{
	List<GameObject> monsterList = null ;
	List<MonsterAttr> attrList=null ;
	BossAttribute bossAttr=null ;
	GameController gc=null;
	// Use this for initialization
	void Start(){
		gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr=gc.curPlayerAttr;
		lastTime=2;
		monsterList=new List<GameObject>();
		attrList=new List<MonsterAttr>();
	}
	
	public override void Cast(SkillControl con)
	{
		base.Cast(con);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhaoyunSkill,0);
		if(gc==null){
			gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		}
		attr=gc.curPlayerAttr;
		// The level is the ID modulo 100: ID 1207 gives level 7 and a buff value of 0.35.
		int tempID=int.Parse(attr.skillID3);
		int level=tempID%100;
		if(gc.playerAttr.gameObject.activeSelf){
			gc.playerAttr.GetBuff(10,level*0.05f,1);
		}
		if(gc.viceplayerAttr.gameObject.activeSelf){
			gc.viceplayerAttr.GetBuff(10,level*0.05f,1);
		}
	}
	float time=0;
	// Update is called once per frame
	void Update () {
		//基础能力,每帧扣除
		if(casting){
			rigidbody.WakeUp();
			time+=Time.deltaTime;
			// Iterates backward so RemoveAt does not skip an entry; monsters whose AddjustHP
			// returns false or whose component is gone are dropped from both lists, which stay
			// aligned by index.
			for(int i=attrList.Count-1;i>=0;i--){
				MonsterAttr ma=attrList[i];
				if(ma!=null){
					// One full hit is spread over lastTime, so each frame deals dps times that
					// frame's elapsed time: a hit of 400 over 2 s deals 4 in a 0.02 s frame.
					float dps=Mathf.Max(attr.atkValue3*ma.atkReduceByDef+attr.coefficient3_3 , attr.atkMin3);
					dps/=lastTime;
					bool state=ma.AddjustHP(-dps*time,attr,true);
					if(!state){
						monsterList.RemoveAt(i);
						attrList.RemoveAt(i);
					}
				}
				else{
					monsterList.RemoveAt(i);
					attrList.RemoveAt(i);
				}
			}
			if(bossAttr!=null){
				float dps;
				if(bossAttr.defendBreak){
					dps=Mathf.Max(attr.atkValue3*(1+bossAttr.effectDB)+attr.coefficient3_3 , attr.atkMin3);
					dps/=lastTime;
				}
				else{
					dps=Mathf.Max(attr.atkValue3*bossAttr.atkReduceByDef+attr.coefficient3_3 , attr.atkMin3);
					dps/=lastTime;
				}
				bossAttr.AddjustHP(-dps*time,attr.defendbreak3*time,attr,true);
			}

			if(Time.time-oldTime>=lastTime){
				control.Finish();
				GameObject.Destroy(gameObject);
			}
			time=0;
		}
	}

	//把怪物信息加入数组记录
	void AddDataToList(Collider other){
		// IndexOf keeps a monster from being added twice, since OnTriggerStay fires on every
		// physics step.
		if(monsterList.IndexOf(other.gameObject)==-1){
			monsterList.Add(other.gameObject);
			attrList.Add(other.GetComponent<MonsterAttr>());
		}
	}

	//伤害逻辑
	void OnTriggerStay(Collider other){
		if(casting){
			if(other.tag=="Enemy"){
				AddDataToList(other);
			}
			else if(other.tag=="EnemyBullet"){
				GameObject.Destroy(other.gameObject);
			}
			else if(other.tag=="Boss"){
				bossAttr=other.GetComponent<BossAttribute>();
			}
			else if(other.tag=="NoDestroy"){
				// A NoDestroy collider counts as the boss if any ancestor is tagged Boss.
				Transform parent=other.transform.parent;
				while(parent!=null){
					if(parent.tag=="Boss"){
						bossAttr=parent.GetComponent<BossAttribute>();
						break;
					}
					parent=parent.parent;
				}
			}
		}
	}
}
