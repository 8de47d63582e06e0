/*
 * Bullet that moves along its start direction, waits readyTime, then repeatedly bursts into rings
 * of child bullets before destroying itself. The Break coroutine spawns amountOnce rings per burst
 * and breakTimes bursts in all. Each ring is spaced evenly around the bullet's current z rotation,
 * and the children get either this bullet's attack values or values derived from a follow-up
 * skill. While alive, the bullet drains the player's HP on trigger contact.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HoldOnBreakBullet : Bullet {

	public GameObject breakBullet;
	public int breakAmount;
	public int breakTimes;
	public float interval;//单词破裂次数的间隔
	public int amountOnce;//一次的数量
	public float amountInterval;//每次数量之间的间隔
	public float readyTime;//破裂前的摇晃时间
	
	private float angle;
	private Transform myTransform;
	public float afterbreakspeed;
	public string afterSkillid;
	
	private bool isDead;
	
	private GameController control;
	private float hurtPoint;
	
	void Start()
	{
		myTransform = transform;
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
	}
	
	public override void init (float pAtkValue,float pCoefficient3,float pAtkMin,float pspeed,float patk,float pDB, Vector3 pDir)
	{
		base.init (pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
		rigidbody.velocity=pDir*speed;
		// Angle between ring bullets, in radians; with breakAmount 8 it is 45 degrees.
		angle = 360f*Mathf.Deg2Rad/breakAmount;
		StartCoroutine(Break());
		
	}
	
	IEnumerator Break()
	{
		yield return new WaitForSeconds(readyTime);
		
		Vector3 dir = new Vector3();
		int times = 0;
		Vector3 eulerAngle = new Vector3();
		while(true)
		{
			// Each burst waits interval first, and every ring inside it is followed by
			// amountInterval.
			yield return new WaitForSeconds(interval);
			
			// eulerAngles.z is turned into radians, so the ring turns with the parent.
			float baseAngle = myTransform.eulerAngles.z * Mathf.Deg2Rad;
			float useAngle = baseAngle;
			for(int n = 0; n < amountOnce; n++)
			{
				for(int i = 0; i < breakAmount; i++)
				{	
					useAngle = baseAngle + i*angle;
					dir.x = Mathf.Cos(useAngle);
					dir.y = Mathf.Sin(useAngle);
					
					eulerAngle.z = useAngle*Mathf.Rad2Deg;
					GameObject go = Instantiate(breakBullet, myTransform.position, breakBullet.transform.rotation) as GameObject;
					go.transform.eulerAngles = eulerAngle;
					Bullet bTmp = go.GetComponent<Bullet>();
			
					// This assigns this bullet's own speed field, so this child and every later
					// child use afterbreakspeed.
					if(afterbreakspeed !=0){
					speed = afterbreakspeed;
					}



					// With a follow-up skill id, children get attack values derived from that
					// skill's coefficients and this bullet's atk; otherwise they inherit this
					// bullet's values.
					if(afterSkillid!= string.Empty)
					{
						SkillModel skill=GameConfig.dicSkill[afterSkillid];
						float atkValueBreak=Formula.CalAtkValue(atk,skill.Coefficient1,skill.Coefficient2);
						float atkMinBreak=Formula.CalAtkMin(atk,skill.Coefficient1,skill.Coefficient2,skill.Coefficient3);
						float coefficient3Break=skill.Coefficient3;
						bTmp.init (atkValueBreak,coefficient3Break,atkMinBreak,speed,atk,defendbreak,dir);
					}
					else
					{
						bTmp.init(atkValue,coefficient3,atkMin,speed,atk,defendbreak,dir);
					}
	
					// Children share this bullet's playerAttr.
					bTmp.playerAttr = playerAttr;
				}	
				
				yield return new WaitForSeconds(amountInterval);
			}
			
			times++;
			
			if(times >= breakTimes)
			{
				break;
			}
		}
		
		// isDead stops trigger damage for the rest of the frame before Destroy takes effect.
		isDead = true;
		Destroy(gameObject);
	}
	
	void OnTriggerStay(Collider other) 
	{
		if(isDead)
		{
			return;
		}
		if(other.tag == "Player" || other.tag == "PlayerMesh")
		{
			if(control!=null)
			{
				hurtPoint=Mathf.Max(atkValue * control.curPlayerAttr.atkReduceByDef + coefficient3,atkMin);
				control.curPlayerAttr.AddjustHP (-hurtPoint*Time.fixedDeltaTime);
			}
		}
	}
}
