/*
 * Casts a two-second area that travels right at 5 units per second and destroys enemy bullets. It
 * damages each enemy it has swept over and any boss it touched. Enemies stay in the list after
 * leaving the area, so they keep losing HP until they die or the skill ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhangfeiSkill : PlayerSkill{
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
		rigidbody.velocity = new Vector3(5, 0, 0);//速度区分不同距离
	}
	
	public override void Cast(SkillControl con){
		base.Cast(con);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhangfeiSkill,1);
	}
	
	void Update(){
		if(casting){
			// Woken every frame because a moving trigger must keep reporting OnTriggerStay.
			rigidbody.WakeUp();
			time += Time.deltaTime;
			//计算攻击目标的剩余HP，若将要死亡，将其从列表中移除
			float damage;
			for(int i=attrList.Count-1;i>=0;i--){
				MonsterAttr ma=attrList[i];
				if(ma!=null){
					// With a hit of 100 and lastTime 2 this is 50 HP per second, so a 0.016 s
					// frame removes 0.8 HP.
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
			time=0;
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
				// Climbs from a NoDestroy part to the nearest Boss-tagged ancestor. If it reaches
				// the root without finding one, bossAttr is left unchanged.
				Transform parent=other.transform.parent;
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
	/// Update already calls Finish before Destroy, so on the normal end Finish is reached twice;
	/// any other destruction still reports it.
	/// </summary>
	void OnDestroy(){
		control.Finish();
	}
}
