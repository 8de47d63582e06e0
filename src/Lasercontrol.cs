/*
 * Stretches a laser up to the nearest enemy or boss in its trigger and moves the tail, mask and
 * hurt transforms to the beam's end. It damages the locked target while contact lasts.
 * OnTriggerStay sets curColliderX just short of the target and resets spaceTime. Update moves the
 * pieces there and, after 0.1 seconds without contact, extends the end back to maxX. The object
 * destroys itself when the game state is 0.
 */
using UnityEngine;

public class Lasercontrol : Bullet {
	float curColliderX;
	float maxX;
	
	public float tailHurtOffset;
	float offset;
	
	Vector3 maskPosition;
	public float tailmaskOffset = 10.2f;
	
	public Transform tail;
	public Transform mask;
	public Transform hurt;
	Vector3 tmpPos;
	Vector3 hurtPosition;
	
	float spaceTime;
	Collider target;
	Vector3 hurtPos;
	
	// Use this for initialization
	void Start () {
		maskPosition = mask.position;
		tmpPos = Vector3.zero;
		maxX = 20f;
		curColliderX = 0f;
		spaceTime = 0f;
		offset = 1.5f;
	}

	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
	}

	void Update () {
		if(GameController.state == 0)
		{
			Destroy(gameObject);
		}
		spaceTime += Time.deltaTime;
		if(spaceTime>0.1f)
		{
			curColliderX = maxX;
		}
		tmpPos = tail.position;
		tmpPos.x = curColliderX;
		tail.position = tmpPos;
		
		hurtPos = tail.position;
		hurtPos.x += 1.5f;
		hurtPos.z -= 5;
		
		maskPosition = mask.position;
		maskPosition.x = tail.position.x+tailmaskOffset;
		mask.position = maskPosition;
		
		hurtPosition = hurt.position;
		hurtPosition.x = tail.position.x+tailHurtOffset;
		hurt.position = hurtPosition;
	}

	void OnTriggerStay(Collider other)
	{
		if(other.tag == "Enemy" || other.tag == "Boss")//遇到怪
		{
			// Contact with any enemy keeps the beam short for another 0.1 seconds.
			spaceTime = 0f;
			if(target == null)
			{
				curColliderX = other.transform.position.x-offset;
				target = other;
			}
			else if(target != other)
			{
				// A different collider that is closer on x takes over the lock. The beam stops
				// offset 1.5 short of it, so an enemy at x = 4 ends the beam at 2.5.
				if(other.transform.position.x<target.transform.position.x)
				{
					curColliderX = maxX;
					if(other.transform.position.x-offset<curColliderX)
					{
						curColliderX = other.transform.position.x-offset;
						target = other;
					}
				}
			}
			else
			{
				curColliderX = other.transform.position.x-offset;
			}
			
			// Only the locked target's own contact deals damage, once per contact step.
			if(target != other) return;
			// Monster damage scales by fixedDeltaTime, while boss damage and its defend-break
			// value scale by deltaTime.
			if(target.tag == "Enemy")//如果是普通怪
			{
				target.GetComponent<MonsterAttr>().AddjustHP(-atk*Time.fixedDeltaTime,playerAttr,false);
			}
			else if(target.tag == "Boss")//是boss
			{
				target.GetComponent<BossAttribute>().AddjustHP(-atk*Time.deltaTime,defendbreak*Time.deltaTime,playerAttr,false);
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Enemy" || other.tag == "Boss")
		{
			// When any enemy or boss leaves, the lock clears, whichever collider it was on.
			target = null;
		}
	}
	
}
