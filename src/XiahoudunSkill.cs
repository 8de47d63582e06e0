/*
 * Launches a projectile that moves along x at speed and strikes whatever enters its trigger, with
 * no casting check. OnTriggerEnter queues enemies and the boss. The next Update deals each queued
 * target one full, undivided hit and then forgets it, so a target is hit again only by entering
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class XiahoudunSkill : PlayerSkill{
	public float speed;
	private List<GameObject> monsterList;
	private List<MonsterAttr> attrList;
	private BossAttribute bossAttr;
	private float time;
	void Start(){
		GameController gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr=gc.curPlayerAttr;
		monsterList = new List<GameObject>();
		attrList = new List<MonsterAttr>();
		// Set once in Start, so changing speed after Start has no effect on the motion.
		rigidbody.velocity = new Vector3(speed, 0, 0);
	}
	
	void Update(){
		//计算攻击目标的剩余HP，若将要死亡，将其从列表中移除
		float damage;
		for(int i=attrList.Count-1;i>=0;i--){
			MonsterAttr ma=attrList[i];
			if(ma!=null){
				// No division by lastTime: the whole hit lands at once, for example
				// max(100*0.8+20, 50) = 100 HP.
				damage = Mathf.Max(attr.atkValue3*ma.atkReduceByDef+attr.coefficient3_3,attr.atkMin3);
				ma.AddjustHP(-damage,attr,true);
				// One hit per entry, so the target leaves the list whether it survives or not.
				monsterList.RemoveAt(i);
				attrList.RemoveAt(i);
			}else{
				monsterList.RemoveAt(i);
				attrList.RemoveAt(i);
			}
		}
		//计算Boss伤血
		if(bossAttr!=null){
			if(bossAttr.defendBreak){
				damage = Mathf.Max(attr.atkValue3*(1+bossAttr.effectDB)+attr.coefficient3_3,attr.atkMin3);
			}else{
				damage = Mathf.Max(attr.atkValue3*bossAttr.atkReduceByDef+attr.coefficient3_3,attr.atkMin3);
			}
			bossAttr.AddjustHP(-damage,attr.defendbreak3,attr,true);
			// Cleared after one hit, so a boss is struck once per entry into its collider or a
			// NoDestroy child.
			bossAttr = null;
		}
	}
	//向列表添加元素
	private void AddDataToList(Collider other){
		if(monsterList.IndexOf(other.gameObject)==-1){
			monsterList.Add(other.gameObject);
			attrList.Add(other.GetComponent<MonsterAttr>());
		}
	}
	//判断进入技能的目标
	void OnTriggerEnter(Collider other){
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
