/*
 * Draws a beam from a shooting point to a target and places the head and tail sprites at its two
 * ends. While show is false, it also drains the target's HP in proportion to frame time. Attach
 * binds a boss or monster together with the PlayerShoot that receives Callback. AttachShow binds
 * only a transform, for display. Update shows the pieces while destTransform is set and spawns an
 * enemyHurt effect about every 0.1 seconds. Once the target is cleared, it hides the pieces and
 * calls the shooter back.
 */
using UnityEngine;

public class LaserToTargetBullet : Bullet
{
	public Transform enemyHurt;
	public Transform head;
	public Transform tail;
	
	private LineRenderer line;
	
	private Transform shootPosition;
	//临时攻击目标对象Transform
	private Transform destTransform;//指向其中一个Target
	private Transform myTransform;
	private Vector3 tmpVecPosition;
	private Vector3 shootVec;
	
	private float angle;
	private Vector3 euler;
	
	/// <summary>
	/// attr is the target chosen in Attach, and bossAttr and monsterAttr are casts of it that are
	/// refreshed on each damage step.
	/// </summary>
	private Attribute attr;//抽象角色基类
	private BossAttribute bossAttr;//角色属性类
	private MonsterAttr monsterAttr;//角色属性类
	
	private float hurtPoint;
	private PlayerShoot shootScript;
	
	private float hurtCreateTime;
	// Use this for initialization
	void Start () 
	{
		line = GetComponent<LineRenderer>();
		line.enabled = false;
		if(head != null)
			head.gameObject.SetActive(false);
		if(tail != null)
			tail.gameObject.SetActive(false);
		myTransform = transform;
		// Starting the timer here makes the first hurt effect appear only after 0.1 seconds of
		// beam.
		hurtCreateTime = Time.time;
	}
	
	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
	}
	
	public void Attach(Transform pShoot, Attribute pAttribute, PlayerShoot pScript)
	{
		shootScript = pScript;
		if(pAttribute!=null)
		{
			shootPosition = pShoot;
			attr = pAttribute;
			if(attr is BossAttribute)
			{
				bossAttr = (BossAttribute)attr;
				// A boss is aimed at through its lookAtPos entry for the current phase. Phase
				// counts from 1, so phase 1 uses index 0.
				destTransform = bossAttr.lookAtPos[bossAttr.phase-1];
			}
			else if(attr is MonsterAttr)
			{
				destTransform = attr.transform;
			}
		}
		else
		{
			// A null attribute clears the target, so the next Update hides the beam and calls the
			// shooter back.
			attr = null;
			destTransform = null;
		}
	}
	
	public void AttachShow(Transform pShoot, Transform pTrans)
	{
		if(pTrans!=null)
		{
			shootPosition = pShoot;
			destTransform = pTrans;
		}
		else
		{
			// Only the target is cleared here; shootPosition keeps its earlier value.
			destTransform = null;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(destTransform!=null)
		{
			if(!line.enabled)
			{
				line.enabled = true;
			}
			if(head!=null&&head.gameObject.activeSelf==false)
			{
				head.gameObject.SetActive(true);
			}
			if(tail!=null&&tail.gameObject.activeSelf==false)
			{
				tail.gameObject.SetActive(true);
			}
			tmpVecPosition = shootPosition.position;
			tmpVecPosition.x -= 1.5f;
			tmpVecPosition.y -= 1.5f;
			line.SetPosition(0,shootPosition.position);
			tmpVecPosition = destTransform.position;
			// The end point is flattened to z 0, while the start point keeps the shooter's own z.
			tmpVecPosition.z = 0;
			line.SetPosition(1,tmpVecPosition);
			// This limits how often the effect spawns: at 60 frames a second it appears roughly
			// every sixth or seventh frame. Each copy sits 1.5 to the right of the target, at the
			// template's depth.
			if(Time.time - hurtCreateTime > 0.1f)
			{
				tmpVecPosition = destTransform.position;
				tmpVecPosition.x += 1.5f;
				tmpVecPosition.z = enemyHurt.position.z;	
				Instantiate(enemyHurt.gameObject, tmpVecPosition, enemyHurt.rotation);
				hurtCreateTime = Time.time;
			}
			
			if(!show)
			{
				// Outside show mode, the shooter is called back on every frame that the beam is on
				// a target.
				shootScript.Callback();
			}
			
			//锁定角色发射位置
			shootVec = shootPosition.position;
			
			// This is the shooter-to-target angle in degrees; a target straight above gives 90.
			// Head and tail are turned about z by this angle to follow the beam.
			angle = Mathf.Atan2( destTransform.position.y-shootVec.y,destTransform.position.x-shootVec.x);
			angle *= Mathf.Rad2Deg;
			
			if(tail!=null)
			{
				euler = tail.eulerAngles;
				euler.z = angle;
				tail.eulerAngles = euler;
				tmpVecPosition = destTransform.position;
				tmpVecPosition.z = tail.position.z;
				tail.position = tmpVecPosition;
			}
			
			if(head!=null)
			{
				euler = head.eulerAngles;
				euler.z = angle;
				head.eulerAngles = euler;
				shootVec.z = head.position.z;
				head.position = shootVec;
			}
			
			if(!show)
			{
				if(attr is BossAttribute)
				{
					bossAttr = (BossAttribute)attr;
					if(bossAttr.defendBreak)
					{
						// Under defend break, damage per second is atkValue × (1 + effectDB) +
						// coefficient3, but never below atkMin. For example, atkValue 100,
						// effectDB 0.5 and coefficient3 10 give 160. Otherwise atkReduceByDef
						// scales atkValue instead.
						hurtPoint = Mathf.Max(atkValue*(1+bossAttr.effectDB)+coefficient3,atkMin);
					}
					else
					{
						hurtPoint = Mathf.Max(atkValue*bossAttr.atkReduceByDef+coefficient3,atkMin);
					}
					// Damage is hurtPoint per second, scaled by the frame time.
					bossAttr.AddjustHP(-hurtPoint*Time.deltaTime,defendbreak,playerAttr,false);
				}
				else if(attr is MonsterAttr)
				{
					monsterAttr = (MonsterAttr)attr;
					hurtPoint = Mathf.Max(atkValue*monsterAttr.atkReduceByDef+coefficient3,atkMin);
					monsterAttr.AddjustHP(-hurtPoint*Time.deltaTime,playerAttr,false);
				}
			}
		}
		else
		{
			if(line.enabled)
			{
				line.enabled = false;
			}
			if(head != null && head.gameObject.activeSelf)
			{
				head.gameObject.SetActive(false);
			}
			if(tail != null && tail.gameObject.activeSelf)
			{
				tail.gameObject.SetActive(false);
			}
			// Also reaches the shooter when the target is lost; a show beam set up through
			// AttachShow has no shooter.
			if(shootScript != null) shootScript.Callback();
		}
	}
	
	void OnDisable()
	{
		if(line!=null)
		{
			line.enabled = false;
		}
		if(head != null)
		{
			head.gameObject.SetActive(false);
		}
		if(tail != null)
		{
			tail.gameObject.SetActive(false);
		}
	}
	
	void OnEnable()
	{
		if(myTransform!=null)
		{
			// myTransform is set in Start, so the first enable, which comes before Start, skips
			// this reset to the origin.
			myTransform.position = Vector3.zero;
		}
	}
}
