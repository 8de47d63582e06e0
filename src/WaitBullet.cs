/*
 * Turns to face its initial direction and stays still for waitTime seconds before launching; Shoot
 * cancels the wait and launches at once.
 */
using UnityEngine;
using System.Collections;

public class WaitBullet : Bullet {
	public float waitTime;

	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir){
		pDir.z = 0;
		base.init(pAtkValue, pCoefficient3, pAtkMin, pspeed, patk, pDB, pDir);
		Vector3 euler;
		euler = new Vector3();
		// Atan2 gives the z rotation in degrees that points along initDir.
		euler.z = Mathf.Atan2(initDir.y, initDir.x) * Mathf.Rad2Deg;
		transform.eulerAngles = euler;
		StartCoroutine (WaitToShoot ());
	}

	IEnumerator WaitToShoot(){
		yield return new WaitForSeconds (waitTime);
		rigidbody.velocity = initDir * speed;
	}
	
	public void Shoot(){
		StopAllCoroutines ();
		rigidbody.velocity = initDir * speed;
	}
}
