/*
 * Casts a two-second area that damages enemies and a boss inside it each frame and destroys enemy
 * bullets. It also keeps the boss's defence-break recovery paused. Start turns the skill level
 * into stopDBTime. Every frame the boss is damaged, Update moves its recovery stop time forward,
 * so recovery waits stopDBTime seconds past the latest frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SunshangxiangSkill : PlayerSkill{
	private List<GameObject> monsterList;
	private List<MonsterAttr> attrList;
	private BossAttribute bossAttr;
	private float time;
	private float stopDBTime;
	
	void Start(){
		GameController gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr=gc.curPlayerAttr;
		lastTime = 2f;
		monsterList = new List<GameObject>();
		attrList = new List<MonsterAttr>();
		// The level is skillID3 modulo 100: an ID ending in 05 gives level 5 and a stopDBTime of 5
		// s. A level outside 1 to 10 leaves stopDBTime at 0, and a non-numeric ID makes int.Parse
		// throw.
		int skillID = int.Parse(attr.skillID3);
		int skillLevel = skillID%100;
		switch(skillLevel){
			case 1:case 2:stopDBTime = 3;break;
			case 3:case 4:stopDBTime = 4;break;
			case 5:case 6:stopDBTime = 5;break;
			case 7:case 8:stopDBTime = 6;break;
			case 9:stopDBTime = 7;break;
			case 10:stopDBTime = 8;break;
		}
	}
	
	public override void Cast(SkillControl con){
		base.Cast(con);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.SunshangxiangSkill,1);
	}
	
	void Update(){
		if(casting){
			rigidbody.WakeUp();
			time += Time.deltaTime;
			//计算攻击目标的剩余HP，若将要死亡，将其从列表中移除
			float damage;
			// Walks backward so RemoveAt is safe; dead or null targets leave both lists together.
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
			//修改Boss防御，伤害并更改计数器
			if(bossAttr!=null){
				if(bossAttr.defendBreak){
					damage = Mathf.Max(attr.atkValue3*(1+bossAttr.effectDB)+attr.coefficient3_3,attr.atkMin3)/lastTime;
				}else{
					damage = Mathf.Max(attr.atkValue3*bossAttr.atkReduceByDef+attr.coefficient3_3,attr.atkMin3)/lastTime;
				}
				bossAttr.AddjustHP(-damage*time,attr.defendbreak3*time,attr,true);
				// bossAttr is never cleared here, so once a boss has been touched the pause is
				// renewed every frame until the skill object is destroyed.
				bossAttr.canRecoverDB = false;
				bossAttr.stopRecoverDBTime = Time.time+stopDBTime;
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
