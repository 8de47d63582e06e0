/*
 * Runs a two-second damage area. While casting, OnTriggerStay records each enemy once and picks up
 * a boss, either directly or through a "NoDestroy" child, and it destroys enemy bullets. Update
 * turns those records into HP loss each frame and ends the skill after lastTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill1 : PlayerSkill{
	/// <summary>
	/// Kept in step with attrList, so index i in both refers to the same enemy. This list is used
	/// only to stop an enemy from being added twice.
	/// </summary>
	private List<GameObject> monsterList;
	private List<MonsterAttr> attrList;
	private BossAttribute bossAttr;
	private float time;
	
	void Start(){
		GameController gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr=gc.curPlayerAttr;
		lastTime = 2f;
		monsterList = new List<GameObject>();
		attrList = new List<MonsterAttr>();
	}
	
	void Update(){
		if(casting){
			rigidbody.WakeUp();
			time += Time.deltaTime;
			//计算攻击目标的剩余HP，若将要死亡，将其从列表中移除
			float damage;
			// Walks backward so that RemoveAt never shifts an entry that has not been visited yet.
			// A null MonsterAttr drops the entry without dealing damage.
			for(int i=attrList.Count-1;i>=0;i--){
				MonsterAttr ma=attrList[i];
				if(ma!=null){
					// With atkValue3 100, atkReduceByDef 0.8, coefficient3_3 20 and atkMin3 50,
					// the hit is max(100, 50) = 100. Dividing by lastTime 2 gives 50 HP per
					// second.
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
			// Reset after use, so time only ever carries the current frame's delta.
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
}
