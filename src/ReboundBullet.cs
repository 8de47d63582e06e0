/*
 * Moves in a straight line and bounces off the edges at y ±4.5, and also at x ±8 when horizontal
 * is set, for at most reboudTimes bounces. Each bounce flips initDir on that axis, mirrors the
 * overshoot back inside the edge, and mirrors the sprite's z angle.
 */
using UnityEngine;
//上下直接原弹
public class ReboundBullet : Bullet
{
	public bool horizontal;
	public int reboudTimes;
		
	private Transform myTransform;
	
	private int times;
	
	private Vector3 euler; 
	private Vector3 tmpVec; 
	
	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{
		pDir.z=0f;
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
		myTransform = transform;
		rigidbody.velocity = pDir * speed;
		
		euler = myTransform.eulerAngles;
		euler.z = Mathf.Atan2(rigidbody.velocity.y,rigidbody.velocity.x)*Mathf.Rad2Deg;
		myTransform.eulerAngles = euler;
		times = 0;
		if(reboudTimes == 0)
		{
			// A value of zero set in the inspector is treated as one bounce.
			reboudTimes = 1;
		}
	}
	
	void Update()
	{
		if(times<reboudTimes)
		{
			// The vertical edges are checked first; the horizontal edges are only tested in frames
			// without a vertical bounce.
			if(myTransform.position.y>4.5f||myTransform.position.y<-4.5f)
			{
				initDir.y = -initDir.y;
				rigidbody.velocity = initDir * speed;
				if(myTransform.position.y>4.5f)
				{
					tmpVec = myTransform.position;
					// The position is mirrored about y = 4.5, so a bullet at 4.7 moves to 4.3.
					tmpVec.y = 9-myTransform.position.y;
					myTransform.position = tmpVec;
				}
				else if(myTransform.position.y<-4.5f)
				{
					tmpVec = myTransform.position;
					tmpVec.y = -9-myTransform.position.y;
					myTransform.position = tmpVec;
				}
				euler = myTransform.eulerAngles;
				// Negating the angle reflects the heading across the x axis, so 30 degrees becomes
				// -30.
				euler.z = - euler.z;
				myTransform.eulerAngles = euler;
				times+=1;
			}
			else if(horizontal)
			{
				if((myTransform.position.x>8.0f)||(myTransform.position.x<-8.0f))
				{
					initDir.x = -initDir.x;
					rigidbody.velocity = initDir * speed;
					if(myTransform.position.x>8.0f)
					{
						tmpVec = myTransform.position;
						tmpVec.x = 16-myTransform.position.x;
						myTransform.position = tmpVec;
					}
					else if(myTransform.position.x<-8.0f)
					{
						tmpVec = myTransform.position;
						tmpVec.x = -16-myTransform.position.x;
						myTransform.position = tmpVec;
					}
					euler = myTransform.eulerAngles;
					// Taking 180 minus the angle reflects the heading across the y axis, so 30
					// degrees becomes 150.
					euler.z = 180-euler.z;
					myTransform.eulerAngles = euler;
					times+=1;
				}
			}
		}
	}
}
