/*
 * Launches along pDir, then brakes on each physics step with a force opposite initDir. Once its
 * speed no longer exceeds the floor, it sets the velocity to pDir × minSpeed and stops braking for
 * good.
 */
using UnityEngine;

public class SlowDownBullet : Bullet
{
	public float slowDownCoefficient;//减速系数比越大速度越小
	public float minSpeed;//保底速度
	
	private Vector3 tmpVec;
	
	private bool finished;
	
	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{
		pDir.z=0f;
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
		rigidbody.velocity = pDir * speed;
		// tmpVec is the final velocity, and its magnitude is the floor that the braking is
		// measured against.
		tmpVec = pDir*minSpeed;
		Vector3 angle = new Vector3();
		angle.z = Mathf.Atan2(rigidbody.velocity.y,rigidbody.velocity.x)*Mathf.Rad2Deg;
		transform.eulerAngles = angle;
		finished = false;
	}
	
	void FixedUpdate()
	{
		if(!finished)
		{
			// Slows while the speed stays above the floor, in any direction.
			if(rigidbody.velocity.sqrMagnitude > tmpVec.sqrMagnitude)
			{
				rigidbody.AddForce(-initDir*slowDownCoefficient);
			}
			else
			{
				rigidbody.velocity = tmpVec;
				finished = true;
			}
		}
	}
}
