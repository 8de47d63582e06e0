/*
 * Runs a two-second damage zone. OnTriggerStay collects touched enemies and a boss and destroys
 * enemy bullets, and Update damages the collected targets every frame. Cast gives each active hero
 * a type-0 buff worth 5% of its maxHP per skill level. Near the end the zone starts its FadeOut so
 * the fade can finish; when lastTime has passed it calls Finish and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhenjiSkill:PlayerSkill{
	List<GameObject> monsterList = null ;
	List<MonsterAttr> attrList=null ;
	BossAttribute bossAttr=null ;
	GameController gc=null;
	FadeInOut fadeInOut;
	float fadeTime=0;
	bool fading=false;
	// Use this for initialization
	void Start(){
		if(gc==null){
			gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		}
		attr=gc.curPlayerAttr;
		lastTime=2f;
		fadeInOut=GetComponent<FadeInOut>();
		monsterList=new List<GameObject>();
		attrList=new List<MonsterAttr>();
		fadeTime=Time.time;
		fading=false;
	}
	
	public override void Cast(SkillControl con)
	{
		base.Cast(con);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhenjiSkill,1);
		if(gc==null){
			gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		}
		attr=gc.curPlayerAttr;
		int tempID=int.Parse(attr.skillID3);
		int level=tempID%100;
		if(gc.playerAttr.gameObject.activeSelf){
			// Level 4 with maxHP 2000 gives a buff value of 4 * 0.05 * 2000 = 400.
			gc.playerAttr.GetBuff(10,level*0.05f*gc.playerAttr.maxHP,0);
		}
		if(gc.viceplayerAttr.gameObject.activeSelf){
			gc.viceplayerAttr.GetBuff(10,level*0.05f*gc.viceplayerAttr.maxHP,0);
		}
	}
	float time=0;
	// Update is called once per frame
	void Update () {
		//基础能力,每帧扣除
		if(casting){
			rigidbody.WakeUp();
			time+=Time.deltaTime;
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
				bossAttr.AddjustHP(-dps*time,attr.defendbreak3*time,attr,true);
			}
			
			// The fade starts 1/deltaAlpha seconds before lastTime, timed from Start: with
			// deltaAlpha 2 and lastTime 2 it begins at 1.5 s. fading keeps it from being restarted
			// on later frames.
			if(!fading&&Time.time-fadeTime>=lastTime-1/fadeInOut.deltaAlpha){
				fadeInOut.FadeOut();
				fading=true;
			}
			if(Time.time-oldTime>=lastTime){
				control.Finish();
				GameObject.Destroy(gameObject);
			}
			// time is reset every frame, so it only ever holds the current frame's elapsed time.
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
				// bossAttr keeps the last boss touched and is not cleared when that boss leaves,
				// so it takes damage until the zone ends.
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
