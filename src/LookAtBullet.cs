/*
 * Aims at the current player trigger transform once at init and flies straight at it in the xy
 * plane. If there is no such transform, the bullet destroys itself.
 */
using UnityEngine;

public class LookAtBullet : Bullet
{
	protected GameObject player = null;
				
	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{	
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);		
		//子弹飞行行为
		Transform tmp = GameObject.FindWithTag("GameController").GetComponent<GameController>().curPlayerTriggerTransform;
		if(tmp != null)
		{
			transform.LookAt(tmp.position);
			Vector3 tmpVec = transform.forward;
			tmpVec.z = 0;
			rigidbody.velocity = tmpVec * speed;
			Vector3 angle = transform.eulerAngles;
			angle.x = 0;
			angle.y = 0;
			float atan2 = Mathf.Atan2(rigidbody.velocity.y,rigidbody.velocity.x);
			// The sprite's z angle is the heading plus 180 degrees, so a bullet moving right faces
			// 180.
			angle.z = atan2*Mathf.Rad2Deg+180.0f;
			transform.eulerAngles = angle;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
