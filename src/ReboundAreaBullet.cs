/*
 * Grows an area over animTime, and once grown it lasts disposeTime. Each "Bullet"-tagged object
 * that enters is despawned to the Container pool and replaced by a WaitBullet at the same spot.
 * WaitBullets created in the last two seconds are listed and fired together at expiry. The area
 * then shrinks to nothing over animTime and destroys itself. A player mesh inside takes damage on
 * every physics step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class ReboundAreaBullet : Bullet
{
	public GameObject bullet;
	//区域生存时间
	public float disposeTime;
	//动作执行到消失的间隔
	public float animTime;
	
	private Vector3 vecPos;
	
	private GameObject obj;
	private GameController control;
	private bool isDead;
	private List<WaitBullet> waitBulletList;
	private WaitBullet tmpWaitBullet;
	
	private bool needToRecord;
	
	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
		isDead = false;
		needToRecord = false;
		waitBulletList = new List<WaitBullet>();
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		// iTween calls Dispose by name when the growth ends, and Dispose starts both timers.
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(0.2f,0.7f,1f),"time", animTime,"easeType", iTween.EaseType.linear,"oncomplete","Dispose"));
	}
	
	void Dispose()
	{
		StartCoroutine(ToRecord());
		StartCoroutine(DisposeWait());
	}
	
	IEnumerator ToRecord()
	{
		// Recording starts 2 seconds before expiry, so with disposeTime 5 only bullets caught from
		// second 3 onward are fired at the end.
		yield return new WaitForSeconds(disposeTime - 2f);
		needToRecord = true;
	}
	
	IEnumerator DisposeWait()
	{
		yield return new WaitForSeconds(disposeTime);
		isDead = true;
		// The list is walked backward, and entries destroyed in the meantime are skipped.
		for(int i = waitBulletList.Count-1;i>=0;i--)
		{
			
			if(waitBulletList[i]!= null)
			{
				waitBulletList[i].Shoot();
			}
		}
		
		waitBulletList.Clear();
		waitBulletList = null;
		
		// isDead is already set, so OnTriggerEnter can no longer reach the nulled list.
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(0f,0f,1f),"time", animTime,"easeType", iTween.EaseType.linear,"oncomplete","DestroyObj"));
	}
	
	void DestroyObj()
	{
		Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Bullet" && !isDead)
		{
			vecPos = other.transform.position;
			vecPos.z = bullet.transform.position.z;
			PoolManager.Pools["Container"].Despawn(other.transform);
			obj = (GameObject)Instantiate(bullet,vecPos,bullet.transform.rotation);
			tmpWaitBullet = obj.GetComponent<WaitBullet>();
			// The replacement carries this area's stats, initDir, and a defend break of 0.
			tmpWaitBullet.init(atkValue,coefficient3,atkMin,speed,atk,0,initDir);
			if(needToRecord)
			{
				waitBulletList.Add(tmpWaitBullet);
			}
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.tag == "PlayerMesh")	
		{
			// Damage per second is atkValue × atkReduceByDef + coefficient3, but at least atkMin,
			// applied once per fixed step.
			float hurtPoint = Mathf.Max(atkValue*control.curPlayerAttr.atkReduceByDef+coefficient3,atkMin);
			control.curPlayerAttr.AddjustHP(-hurtPoint*Time.fixedDeltaTime);
		}
	}
}
