/*
 * Homing bullet that aims at the controller's current player trigger transform on spawn and
 * re-aims every checkTime seconds, moving at speed in the XY plane. It is destroyed when no player
 * transform is found, when GameController.state is 0, or after destroyTime seconds.
 */
using UnityEngine;

public class FollowBullet : Bullet {
	
	public float destroyTime = 10f;
	
	protected Transform player;
	private Transform myTransform;
	private Vector3 tmp;
	private Quaternion tmpR;
	private float lastTime;
	private float checkTime;
	private float curTime;
	
	private GameController control;
	
	public override void init (float pAtkValue,float pCoefficient3,float pAtkMin,float pspeed,float patk,float pDB, Vector3 pDir)
	{
		base.init (pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
		
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		player = control.curPlayerTriggerTransform;
		myTransform = transform;
		lastTime = Time.time;
		checkTime = 0.5f;
		
		curTime = Time.time;
		// A zero destroyTime falls back to the ten-second lifetime.
		if(destroyTime == 0)destroyTime = 10f;

		if(player!=null)
		{
			myTransform.LookAt(player.position);
			tmp=myTransform.forward;
			tmp.z=0;
			rigidbody.velocity=tmp*speed;
			tmpR = myTransform.rotation;
			// Zeroing the quaternion's x and y leaves only the z and w parts, which describe a
			// turn about z, so the bullet faces the player within the screen plane.
			tmpR.x = 0;
			tmpR.y = 0;
			myTransform.rotation = tmpR;
		}
		else
		{
			//若不存在Player直接删除，不发子弹
			Destroy(gameObject);
		}
	}
	
	void Update ()
	{
		if(GameController.state == 0)
		{
			Destroy(gameObject);
			return;
		}

		// Re-aiming is throttled to once per checkTime (0.5 s); between checks the bullet keeps
		// its last velocity.
		if(Time.time-lastTime >= checkTime)
		{
			player = control.curPlayerTriggerTransform;
			if(player != null)
			{
				myTransform.LookAt(player.position);
				tmp=myTransform.forward;
				tmp.z=0;
				rigidbody.velocity=tmp*speed;
				
				tmpR = myTransform.rotation;
				tmpR.x = 0;
				tmpR.y = 0;
				myTransform.rotation = tmpR;
			}
			else
			{
				Destroy(gameObject);
			}
			lastTime = Time.time;
		}
		
		if(Time.time-curTime >= destroyTime)
		{
			Destroy(gameObject);
			curTime = Time.time;
		}
	}
}
