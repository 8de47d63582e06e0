/*
 * Boss laser that sweeps its local z rotation from startAngle to endAngle, optionally after a
 * readyTime delay, and drains player HP while touching the player mesh. Each sweep ends by
 * deactivating and calling reset, which restores the start angle for the next activation. The
 * laser also hides when GameController.state is 0 or the boss's defendBreak is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LaserBossRotation : Bullet {
	
	public float startAngle;
	public float endAngle;
	
	private float rotationSpeed; //speed是指角度/秒的速度
	
	private Vector3 hurtPos;
	private GameController control;
	private BossAttribute attr;
	
	private float deltaTime;
	private float lastTime;
	private float curAngle;
	
	private Transform myTransform;
	private Vector3 angles;
	
	public float readyTime;
	private bool rotating;
	
	void Start()
	{
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr = GameObject.FindWithTag("Boss").GetComponent<BossAttribute>();
	}

	public override void init (float pAtkValue,float pCoefficient3,float pAtkMin,float pspeed,float patk,float pDB, Vector3 pDir)
	{
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
		
		myTransform = transform;
		// pspeed acts as the sweep duration: sweeping from 0 to 90 with pspeed 3 turns 30 degrees
		// per second. A non-positive pspeed falls back to 20 degrees per second.
		if(pspeed > 0)rotationSpeed = Mathf.Abs(startAngle - endAngle)/pspeed;
		else rotationSpeed = 20;
	}
	
	IEnumerator readyTimeToStart()
	{
		yield return new WaitForSeconds(readyTime);
		rotating = true;
		lastTime = Time.time;
	}
	
	public override void reset ()
	{
		//角度还原
		curAngle = startAngle;
		myTransform.localEulerAngles = new Vector3(0,0,startAngle);
		
		lastTime = Time.time;
		// With no delay the sweep starts at once. Otherwise the delay coroutine is started only if
		// the object is active, and rotating stays false until it finishes.
		if(readyTime == 0)
		{
			rotating = true;
		}
		else
		{
			rotating = false;
			if(gameObject.activeSelf)
			{
				StartCoroutine(readyTimeToStart());
			}
		}
	}
	
	void Update()
	{
		if(GameController.state == 0)
		{
			gameObject.SetActive(false);
		}
		
		//有时出现旋转激光尚未结束又Reset了，导致直角问题，加入readyTime进行判断
		if(!rotating)
		{
			return;
		}
		
		// Elapsed time is measured since the previous frame, or since reset or the end of
		// readyTime, so time spent waiting is not swept.
		deltaTime = Time.time - lastTime;
		// A negative endAngle sweeps with decreasing z, otherwise with increasing z. curAngle is
		// kept separately because localEulerAngles reads back in 0–360, which would not compare
		// with a negative endAngle.
		if(endAngle<0)
		{
			angles = myTransform.localEulerAngles;
			angles.z -= rotationSpeed*deltaTime;
			curAngle -= rotationSpeed*deltaTime;
			myTransform.localEulerAngles = angles;
			
			if(curAngle <= endAngle)
			{
				gameObject.SetActive(false);
				reset();
			}
		}
		else
		{
			angles = myTransform.localEulerAngles;
			angles.z += rotationSpeed*deltaTime;
			curAngle += rotationSpeed*deltaTime;
			myTransform.localEulerAngles = angles;
			
			if(curAngle >= endAngle)
			{
				gameObject.SetActive(false);
				reset();
			}
		}
		
		//持续被破防则消失
		if(attr.defendBreak)
		{
			gameObject.SetActive(false);
			reset();
		}
		
		lastTime = Time.time;
	}
	
	void OnTriggerStay(Collider other) 
	{
		if(other.tag == "PlayerMesh" )
		{
			float hurt=Mathf.Max(atkValue * control.curPlayerAttr.atkReduceByDef  + coefficient3, atkMin);
			
			control.curPlayerAttr.AddjustHP(-hurt*Time.fixedDeltaTime);
		}
	}
}
