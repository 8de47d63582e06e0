/*
 * Moves along pDir for moveTime seconds, stops for waitTime seconds, then turns toward the current
 * player and flies on at the same speed. If no player is found, it destroys itself. The
 * WaitToLookAt coroutine started in init runs these phases in order.
 */
using UnityEngine;
using System.Collections;
public class MoveThenLookAtBullet : Bullet
{
	public float moveTime;
	public float waitTime;
	
	protected GameObject player = null;
				
	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{
		pDir.z = 0;
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
		//子弹飞行行为
		rigidbody.velocity = pDir * speed;
		Vector3 angle = new Vector3();
		angle.z = Mathf.Atan2(rigidbody.velocity.y,rigidbody.velocity.x)*Mathf.Rad2Deg;
		transform.eulerAngles = angle;
		StartCoroutine(WaitToLookAt());
	}
	
	IEnumerator WaitToLookAt()
	{
		yield return new WaitForSeconds(moveTime);
		rigidbody.velocity = Vector3.zero;
		yield return new WaitForSeconds(waitTime);
		PlayerAttribute attr = GameObject.FindWithTag("GameController").GetComponent<GameController>().curPlayerAttr;
		if(attr != null)
		{
			player = attr.gameObject;
		}
		if(player != null)
		{
			transform.LookAt(player.transform.position);
			Vector3 tmp = transform.forward;
			tmp.z = 0;
			rigidbody.velocity = tmp * speed;
			Vector3 angle = transform.eulerAngles;
			angle.x = 0;
			angle.y = 0;
			float atan2 = Mathf.Atan2(rigidbody.velocity.y,rigidbody.velocity.x);
			// Unlike the launch rotation set in init, the retargeted sprite angle adds 180 degrees
			// to the heading.
			angle.z = atan2*Mathf.Rad2Deg+180.0f;
			transform.eulerAngles = angle;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
