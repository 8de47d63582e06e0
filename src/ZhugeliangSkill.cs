/*
 * Runs a two-second damage zone. OnTriggerStay collects touched enemies and a boss and destroys
 * enemy bullets, and Update damages them every frame. The boss also loses defend-break points
 * equal to a level-based share of its maxDB, on top of the hero's own defendbreak3. When lastTime
 * has passed, the zone calls Finish and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;
public class ZhugeliangSkill:PlayerSkill{
	List<GameObject> monsterList = null ;
	List<MonsterAttr> attrList=null ;
	BossAttribute bossAttr=null ;
	float defendbreakPercent=0;
	// Use this for initialization
	void Start(){
		GameController gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr=gc.curPlayerAttr;
		lastTime=2;
		int tempID=int.Parse(attr.skillID3);
		int level=tempID%100;
		// Level 1 gives 0.15 and each further level adds 0.05, so level 5 gives 0.35. The division
		// below needs lastTime already set to 2 and turns this into 0.175 per second.
		defendbreakPercent=0.15f+(level-1)*0.05f;
		defendbreakPercent/=lastTime;
		monsterList=new List<GameObject>();
		attrList=new List<MonsterAttr>();
	}
	
	
	public override void Cast(SkillControl con)
	{
		base.Cast(con);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhugeliangSkill,1);
	}
	float time=0;
	// Update is called once per frame
	void Update () {
		//基础能力,每帧扣除
		if(casting){
			rigidbody.WakeUp();
			time+=Time.deltaTime;
			// The list is walked backward so that removing dead or missing monsters keeps the
			// indexes of the entries still to be visited.
			for(int i=attrList.Count-1;i>=0;i--){
				MonsterAttr ma=attrList[i];
				if(ma!=null){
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
				// At level 5 the extra defend-break amount is 0.175 of maxDB per second, so 35% of
				// maxDB over the full two seconds.
				bossAttr.AddjustHP(-dps*time,attr.defendbreak3*time+bossAttr.maxDB*defendbreakPercent*time,attr,true);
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
