/*
 * Bullet launched leftward at a random angle and pushed by a constant force that bends it back
 * toward horizontal flight. Once its vertical speed crosses zero, FixedUpdate removes the vertical
 * motion and the force's y part, so it continues level.
 */
using UnityEngine;

public class ForceToLineBullet : Bullet {

	private float angle;
	
	private Vector3 force;
	private float forceAngle;
	private int positive;
	//0负 1正 -1斜着
	
	public override void init(float pAtkValue,float pCoefficient3,float pAtkMin,float pspeed,float patk,float pDB, Vector3 pDir)
	{
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
		
		// With xDir -0.8, yDir 0.3 and speed 5, the start velocity is (-4, 1.5, 0) and the force
		// is (1.6, -0.3, 0) times 10, i.e. (16, -3, 0).
		float yDir = Random.Range(-0.5f,0.5f);
		float xDir = Random.Range(-1f, -0.5f);
		initDir = new Vector3(xDir,yDir,0f);
		rigidbody.velocity=initDir*speed;
		if(yDir > 0)
		{
			force = new Vector3(-xDir*2f,-yDir,0);
			positive = 1;
		}
		else if(yDir < 0)
		{
			force = new Vector3(-xDir*2f,-yDir,0);
			positive = 0;
		}
		else
		{
			force = new Vector3(-xDir*2f,0,0);
			positive = -1;
		}
		
		force *= speed*2f;
	}
	
	void FixedUpdate()
	{
		if(positive == 1)
		{
			// When the climb or drop has been cancelled, both the vertical speed and the force's y
			// part are zeroed so the bullet does not swing to the other side.
			if(rigidbody.velocity.y <= 0)
			{
				Vector3 tmp = rigidbody.velocity;
				tmp.y = 0;
				rigidbody.velocity = tmp;
				force.y = 0;
			}
		}
		else if(positive == 0)
		{
			if(rigidbody.velocity.y >= 0)
			{
				Vector3 tmp = rigidbody.velocity;
				tmp.y = 0;
				rigidbody.velocity = tmp;
				force.y = 0;
			}
		}
		
		rigidbody.AddForce(force);
	}
}
