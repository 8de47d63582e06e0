/*
 * Player bullet that either flies straight or, when TweenScale is set, stays in place and grows
 * until its x scale reaches 6. It is then returned to the "Container" pool, or destroyed if that
 * pool is absent. While alive, its trigger removes enemy bullets up to destroyBulletNum.
 */
using UnityEngine;

public class DisposeBullet : Bullet {
	
	public int destroyBulletNum;
	public bool TweenScale;
	
	private Transform myTransform;
	private Vector3 tmpScale;
	private bool playing;

	public override void init(float pAtkValue,float pCoefficient3,float pAtkMin,float pspeed,float patk,float pDB, Vector3 pDir)
	{
		// Zeroing z before base.init keeps the velocity in the XY plane.
		pDir.z = 0f;
		base.init (pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB, pDir);
		
		if(!TweenScale)
		{
			rigidbody.velocity=pDir*speed;
			playing = false;
		}
		else
		{
			myTransform = transform;
			tmpScale = myTransform.localScale;
			playing = true;
		}
	}
	
	void Update()
	{
		if(playing && TweenScale)
		{
			// Scale grows by speed per second on x and y. From scale 1 at speed 2, x reaches 6
			// after 2.5 seconds.
			tmpScale.x += speed*Time.deltaTime;
			tmpScale.y += speed*Time.deltaTime;
			myTransform.localScale = tmpScale;
			if(myTransform.localScale.x >= 6f)
			{
				playing = false;
				if(PathologicalGames.PoolManager.Pools.ContainsKey("Container"))
				{
					PathologicalGames.PoolManager.Pools["Container"].Despawn(myTransform);
				}
				else
				{
					Destroy(gameObject);
				}
			}
		}
	}
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "EnemyBullet")
		{
			// Each removed enemy bullet uses up one charge. At zero charges, enemy bullets pass
			// through untouched.
			if(destroyBulletNum > 0)
			{
				Destroy(other.gameObject);
				destroyBulletNum--;
			}
		}
	}
}
