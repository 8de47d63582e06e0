/*
 * Beam used by both player and enemy shooters. Attach sets the origin, OnTriggerStay picks a
 * target, and Update draws a LineRenderer from origin to target with head, tail and hit-effect
 * pieces while draining the target's HP by frame time. With isPlayer set, it locks onto the first
 * Enemy or Boss it touches and damages that monster or boss. Otherwise it follows the last player
 * collider touched and damages the controller's current player. OnDisable clears the target so
 * each activation starts fresh.
 */
using UnityEngine;

public class LaserLineRender : Bullet 
{
	public Transform enemyHurt;
	
	public Transform head;
	public Transform tail;
	
	public bool isPlayer;
	
	private LineRenderer line;
	private Vector3 hurtPosition;
	private Vector3 shootVec;
	private float angle;
	private Vector3 euler;
	
	private Transform shootPosition;
	private Transform target;
	
	private MonsterAttr monsterAttr;
	private BossAttribute bossAttr;
	
	private GameController control;
	
	private Transform myTransform;
	
	void Start()
	{
		line = GetComponent<LineRenderer>();
		line.enabled = false;
		enemyHurt.gameObject.SetActive(false);
		if(head!=null) head.gameObject.SetActive(false);
		if(tail!=null) tail.gameObject.SetActive(false);
		// The controller is looked up only when show is false; the enemy damage path reads it.
		if(!show)
		{
			control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		}
		
		myTransform = transform;
	}
	
	public override void init(float pAtkValue,float pCoefficient3,float pAtkMin,float pspeed,float patk,float pDB, Vector3 pDir)
	{
		base.init (pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB, pDir);
	}
	
	/// <summary>
	/// Update reads shootPosition as soon as a target is set, so the origin must be attached first.
	/// </summary>
	public void Attach(Transform pShoot)
	{
		shootPosition = pShoot;
	}
	
	void Update()
	{
		if(target != null)
		{
			if(!line.enabled)
			{
				line.enabled = true;
			}
			if(isPlayer && !enemyHurt.gameObject.activeSelf)
			{
				enemyHurt.gameObject.SetActive(true);
			}
			if(head != null && !head.gameObject.activeSelf)
			{
				head.gameObject.SetActive(true);
			}
			if(tail != null && !tail.gameObject.activeSelf)
			{
				tail.gameObject.SetActive(true);
			}
			
			//位置计算
			hurtPosition = shootPosition.position;
			hurtPosition.x -= 1.5f;
			hurtPosition.y -= 1.5f;
			line.SetPosition(0, shootPosition.position);
			
			hurtPosition = target.position;
			// The line end is placed at the target, and the hit effect 3 units to its right at the
			// effect's own depth.
			hurtPosition.z = -1;
			
			line.SetPosition(1, hurtPosition);
			
			hurtPosition = target.position;
			hurtPosition.x += 3.0f;
			hurtPosition.z = enemyHurt.position.z;
			enemyHurt.position = hurtPosition;
			
			shootVec = shootPosition.position;
			angle = Mathf.Atan2(target.position.y - shootVec.y, target.position.x - shootVec.x);
			angle *= Mathf.Rad2Deg;
			if(tail != null)
			{
				euler = tail.eulerAngles;
				euler.z = angle;
				tail.eulerAngles = euler;
				hurtPosition = target.position;
				hurtPosition.z = tail.position.z;
				tail.position = hurtPosition;
			}
			if(head != null)
			{
				euler = head.eulerAngles;
				euler.z = angle;
				head.eulerAngles = euler;
				shootVec.z = head.position.z;
				head.position = shootVec;
			}
			
			if(isPlayer)
			{
				// If the target carries neither attribute component, the beam is drawn but deals
				// no damage.
				if(monsterAttr!=null)
				{
					//击打效果
					float hurto=Mathf.Max(atkValue * monsterAttr.atkReduceByDef + coefficient3 ,atkMin);
					
					// The last argument is passed as false on this path; the beam drains HP
					// continuously by the frame time each frame.
					monsterAttr.AddjustHP (-hurto*Time.deltaTime,playerAttr,false);
				}
				else if(bossAttr!=null)
				{
					//击打效果
					float hurt;
					if(bossAttr.defendBreak)
					{
						// While the boss's defense is broken, atkReduceByDef is skipped and
						// effectDB raises the damage: atkValue 100, effectDB 0.5 and coefficient3
						// 10 give 160 per second.
						hurt=Mathf.Max((1+bossAttr.effectDB)*atkValue + coefficient3, atkMin);
					}
					else
					{
						hurt=Mathf.Max(atkValue * bossAttr.atkReduceByDef + coefficient3, atkMin);
					}
					
					bossAttr.AddjustHP (-hurt*Time.deltaTime,defendbreak,playerAttr,false);
				}
			}
			else
			{
				//击打效果
				float hurt=Mathf.Max(atkValue * control.curPlayerAttr.atkReduceByDef + coefficient3, atkMin);
				// Enemy beams hurt the controller's current player, not a component on the touched
				// collider.
				control.curPlayerAttr.AddjustHP (-hurt*Time.deltaTime);
			}
		}
		else
		{
			if(line.enabled)
			{
				line.enabled = false;
			}
			if(isPlayer && enemyHurt.gameObject.activeSelf)
			{
				enemyHurt.gameObject.SetActive(false);
			}
			if(head != null && head.gameObject.activeSelf)
			{
				head.gameObject.SetActive(false);
			}
			if(tail != null && tail.gameObject.activeSelf)
			{
				tail.gameObject.SetActive(false);
			}
		}
		
		// Enemy beams keep their own object at (0, 0, -1) every frame; only the line endpoints and
		// end pieces follow shooter and target.
		if(!isPlayer)
		{
			myTransform.position = new Vector3(0,0,-1);
		}
	}
	
	void OnDisable()
	{
		target = null;
		monsterAttr = null;
		bossAttr = null;
		
		if(line != null)
		{
			line.enabled = false;
		}
		enemyHurt.gameObject.SetActive(false);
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
			// Reactivated beams start at the origin; myTransform is null until Start has run.
			myTransform.position = Vector3.zero;
		}
	}
	
	void OnTriggerStay(Collider other) 
	{
		if(isPlayer)
		{
			if(other.tag == "Enemy")
			{
				// Lock-on keeps the first enemy or boss touched; others are ignored until the
				// target is cleared.
				if(target==null)
				{
					target = other.transform;
					monsterAttr = target.GetComponent<MonsterAttr>();
					bossAttr = null;
				}
			}
			else if(other.tag == "Boss")
			{
				if( target == null )
				{
					target = other.transform;
					bossAttr = target.GetComponent<BossAttribute>();
					monsterAttr = null;
				}
			}
		}
		else
		{
			if(other.tag == "Player" || other.tag == "PlayerMesh")
			{
				// Enemy beams retarget to whichever player collider they touched last, so they can
				// switch between Player and PlayerMesh.
				if( target != other.transform )
				{
					target = other.transform;
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other) 
	{
		if(isPlayer)
		{
			// Leaving any Enemy or Boss collider clears the target, even one that was not being
			// hit; the next OnTriggerStay picks a new target.
			if(other.tag == "Enemy" || other.tag == "Boss")
			{
				target = null;
				monsterAttr = null;
				bossAttr = null;
			}
		}
	}
}
