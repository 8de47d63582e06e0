/*
 * Runs a damage zone whose length depends on the skill level. Enemies and a boss touched during
 * casting are collected and damaged every frame, and enemy bullets are destroyed. A FadeOut starts
 * so that it finishes as the zone ends. After lastTime the zone calls Finish and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhouyuSkill:PlayerSkill{
	List<GameObject> monsterList = null ;
	List<MonsterAttr> attrList=null ;
	BossAttribute bossAttr=null ;
	FadeInOut fadeInOut;
	float fadeTime=0;
	bool fading=false;
	// Use this for initialization
	void Start(){
		GameController gc=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr=gc.curPlayerAttr;
		monsterList=new List<GameObject>();
		attrList=new List<MonsterAttr>();
		fadeInOut=GetComponent<FadeInOut>();
		// Length by level: 1-3 last 2 s, 4-6 last 3 s, 7-9 last 4 s and 10 lasts 5 s; any other
		// level leaves lastTime as it was. ID 1005 gives level 5 and 3 s.
		int tempID=int.Parse(attr.skillID3);
		int level=tempID%100;
		switch(level){
		case 1:
		case 2:
		case 3:
			lastTime=2;
			break;
		case 4:
		case 5:
		case 6:
			lastTime=3;
			break;
		case 7:
		case 8:
		case 9:
			lastTime=4;
			break;
		case 10:
			lastTime=5;
			break;
		}
		fadeTime=Time.time;
		fading=false;
	}
	
	
	public override void Cast(SkillControl con)
	{
		base.Cast(con);
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhouyuSkill,1);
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
					// During defend break, the boss's effectDB raises the damage in place of its
					// defence reduction: atkValue3 200 with effectDB 0.5 gives 300 before it is
					// divided by lastTime.
					dps=Mathf.Max(attr.atkValue3*(1+bossAttr.effectDB)+attr.coefficient3_3 , attr.atkMin3);
					dps/=lastTime;
				}
				else{
					dps=Mathf.Max(attr.atkValue3*bossAttr.atkReduceByDef+attr.coefficient3_3 , attr.atkMin3);
					dps/=lastTime;
				}
				bossAttr.AddjustHP(-dps*time,attr.defendbreak3*time,attr,true);
			}
			
			// With lastTime 4 and deltaAlpha 1, the fade starts 3 s after Start.
			if(!fading&&Time.time-fadeTime>=lastTime-1/fadeInOut.deltaAlpha){
				fadeInOut.FadeOut();
				fading=true;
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
	
	/// <summary>
	/// Finish is also reported here whenever the object is destroyed, so after the timed end it is
	/// reached both in Update and here.
	/// </summary>
	void OnDestroy(){
		control.Finish();
	}
}
