/*
 * Fires the bullet straight along pDir, flattened to the xy plane, and turns it so its z angle
 * matches the heading.
 */
using UnityEngine;

public class MoveBullet : Bullet
{
	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{
		pDir.z=0f;
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
		//子弹飞行行为
		rigidbody.velocity = pDir * speed;
		Vector3 angle = new Vector3();
		angle.z = Mathf.Atan2(rigidbody.velocity.y,rigidbody.velocity.x)*Mathf.Rad2Deg;
		transform.eulerAngles = angle;
	}
}
