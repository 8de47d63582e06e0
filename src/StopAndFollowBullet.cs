/*
 * Moves in the plane toward a target set by setParas, steering at a speed that grows by 10 units
 * per second. Within 0.5 units it snaps onto the target and then keeps flying in a straight line,
 * still speeding up.
 */
using UnityEngine;

public class StopAndFollowBullet : Bullet {

	private float acceleration;
	private Transform destTransform;
	private Vector3 dis;
	private Transform myTransform;
	private float movement;

	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir){
		myTransform = transform;
		pDir.z = 0;
		base.init(pAtkValue, pCoefficient3, pAtkMin, pspeed, patk, pDB, pDir);
		acceleration = speed;
		rigidbody.velocity = pDir * acceleration;
	}

	public void setParas(Transform dest){
		destTransform = dest;
	}

	void Update () {
		if (destTransform != null) {
						dis = destTransform.position - myTransform.position;
						dis.z = 0;
						movement = dis.magnitude;
			if (movement < 0.5f) {
				dis = destTransform.position;
				// Keeps its own z, so only x and y snap to the target.
				dis.z = myTransform.position.z;
				rigidbody.position = dis;
				destTransform = null;
			} else {
				dis = dis.normalized;
				rigidbody.velocity = dis.normalized * acceleration;
			}
						acceleration += 10f * Time.deltaTime;
				} else {
			rigidbody.velocity = rigidbody.velocity.normalized * acceleration;
			acceleration += 10f * Time.deltaTime;
				}
	}
}
