/*
 * Boss beam drawn with a LineRenderer from shootPosition to the current player each frame, with
 * optional head and tail pieces placed and rotated at the ends. It damages the player every frame
 * by frame time, not on contact. It hides once speed seconds have passed since init or reset, when
 * GameController.state is 0, or when the boss's defendBreak is set. With no player transform, the
 * line and end pieces are hidden but the object stays active.
 */
using UnityEngine;

public class LaserBossToTargetBullet : Bullet 
{
	public Transform enemyHurt;
	
	public Transform head;
	public Transform tail;
	
	private LineRenderer line;
	public Transform shootPosition;
	
	private Transform destTransform;
	
	private Vector3 tmpVecPosition;
	private Vector3 shootVec;
	private float angle;
	private Vector3 euler;
	
	private float hurtPoint;
	private GameController control;
	
	private BossAttribute attr;
	
	private float lastTime;
	
	void Start()
	{
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		attr = GameObject.FindWithTag("Boss").GetComponent<BossAttribute>();
		
		// The beam starts hidden until Update finds a player.
		line = GetComponent<LineRenderer>();
		line.enabled = false;
		if(head!=null) head.gameObject.SetActive(false);
		if(tail!=null) tail.gameObject.SetActive(false);
	}
	
	public override void init (float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{
		base.init (pAtkValue, pCoefficient3, pAtkMin, pspeed, patk, pDB, pDir);
		lastTime = Time.time;
	}
	
	public override void reset ()
	{
		lastTime = Time.time;
	}
	
	void Update()
	{
		if(GameController.state == 0)
		{
			gameObject.SetActive(false);
		}
		//持续被破防则消失
		if( attr.defendBreak )
		{
			gameObject.SetActive(false);
		}
		
		destTransform = control.curPlayerTransform;
		if(destTransform != null)
		{
			// speed serves as the beam's lifetime in seconds, counted from lastTime.
			if(Time.time - lastTime >= speed)
			{
				gameObject.SetActive(false);
			}
			if(!line.enabled)
			{
				line.enabled = true;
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
			tmpVecPosition = shootPosition.position;
			tmpVecPosition.x += 1.5f;
			tmpVecPosition.y += 1.5f;
			line.SetPosition(0, shootPosition.position);
			
			tmpVecPosition = destTransform.position;
			// The end point is flattened to z 0 so the line lies in the play plane.
			tmpVecPosition.z = 0;
			line.SetPosition(1, tmpVecPosition);
			
			shootVec = shootPosition.position;
			// Atan2 of the shooter-to-player vector gives the beam angle; a player straight above
			// the shooter gives 90 degrees, which both end pieces take as their z rotation.
			angle = Mathf.Atan2(destTransform.position.y - shootVec.y, destTransform.position.x - shootVec.x);
			angle *= Mathf.Rad2Deg;
			if(tail != null)
			{
				euler = tail.eulerAngles;
				euler.z = angle;
				tail.eulerAngles = euler;
				tmpVecPosition = destTransform.position;
				// The tail sits on the player but keeps its own depth.
				tmpVecPosition.z = tail.position.z;
				tail.position = tmpVecPosition;
			}
			if(head != null)
			{
				euler = head.eulerAngles;
				euler.z = angle;
				head.eulerAngles = euler;
				shootVec.z = head.position.z;
				head.position = shootVec;
			}
			
			//击打效果
			hurtPoint = Mathf.Max(atkValue * control.curPlayerAttr.atkReduceByDef + coefficient3, atkMin);
			
			// Damage is applied every Update, not on contact, scaled by the frame time.
			control.curPlayerAttr.AddjustHP (-hurtPoint*Time.deltaTime);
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
		}
	}
	/// <summary>
	/// Any deactivation hides the line and both end pieces so they do not linger.
	/// </summary>
	void OnDisable()
	{
		if(line != null)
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
}
