/*
 * Boss attack area that drains player HP while touching the player mesh. It hides itself once
 * holdOnTime seconds have passed since reset, when GameController.state is 0, or once the boss's
 * defendBreak is set.
 */
using UnityEngine;

public class HoldOnBossAnimBullet : Bullet {
	private Vector3 hurtPos;
	
	public float holdOnTime;
	
	private GameController control;
	private BossAttribute attr;
	
	private float lastTime;
	
	void Start()
	{
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr = GameObject.FindWithTag("Boss").GetComponent<BossAttribute>();
	}
	
	public override void init (float pAtkValue,float pCoefficient3,float pAtkMin,float pspeed,float patk,float pDB, Vector3 pDir)
	{
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
	}
	
	public override void reset ()
	{
		base.reset ();
		lastTime = Time.time;
	}
	
	void Update()
	{
		if(GameController.state == 0)
		{
			gameObject.SetActive(false);
		}
		
		if(Time.time-lastTime >= holdOnTime)
		{
			gameObject.SetActive(false);
		}
		
		if(attr.defendBreak)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnTriggerStay(Collider other) 
	{
		if(other.tag == "PlayerMesh" )
		{
			// Per-second damage is max(atkValue × atkReduceByDef + coefficient3, atkMin), scaled
			// by the physics step. For example, 100 × 0.5 + 10 = 60 against a minimum of 40 gives
			// 60 per second, or 1.2 per 0.02 s step.
			float hurt=Mathf.Max(atkValue * control.curPlayerAttr.atkReduceByDef  + coefficient3, atkMin);
			
			control.curPlayerAttr.AddjustHP(-hurt*Time.fixedDeltaTime);
		}
	}
}
