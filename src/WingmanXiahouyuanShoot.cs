/*
 * Wingman shooter that fires homing CurveFollowBullets that start out diagonally, up and right for
 * index 0 and down and right for index 1. init takes the rate, speed and level from config entry 4
 * in show mode, or from the player's attributes otherwise. It then sets 1–4 bullets from the
 * level, along with their staggered spawn offsets, a 45° starting velocity and the sprite
 * rotation. During play, each volley first calls FindDest to pick a target from
 * GameController.listEnemy, then hands that target to every bullet through setParas.
 */
using UnityEngine;
using PathologicalGames;

public class WingmanXiahouyuanShoot : PlayerShoot 
{
	private GameObject bullet1;			//两个精灵物体
	private float lastTime;					//用来判断在发射下一个物体必须间隔的时间
	private Vector3[] offsetVec;			//偏移量
	private Vector3[] offsetSpeed;		//速度偏移量
	private float rad;						//发射角度范围
	private float zPos;							//z坐标
	private Vector3 angle;				//子弹旋转

	private float bulletrate2;
	private float bulletspeed2;
	private Transform obj;
	private CurveFollowBullet bTmp;
	public Transform destTransform;
	private GameController control;
	private float deg;

	public override void init()
	{
		if (ready)
			return;
		base.init ();
		int level;
		if (show)
		{
			GeneralsModel Ge = GameConfig.dicGeneralsConf[4];
			bulletrate2 = Ge.bulletrate2;
			bulletspeed2 = Ge.bulletspeed2;
			level = 10;
		}
		else
		{
			int skillID = int.Parse(attr.skillID2);
			level = skillID % 100;
			// control is looked up only outside show mode; its only reader is FindDest, which only
			// the play branch calls.
			control = GameObject.FindWithTag ("GameController").GetComponent<GameController>();
			bulletrate2 = attr.bulletrate2;
			bulletspeed2 = attr.bulletspeed2;
		}

		if (criticalMaxLevel)
		{
			level= 10;
			bulletrate2 *= criticalRate;
			bulletspeed2 *= criticalSpeed;
		}
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/xiahouyuan/xiahouyuanvice"); //加载预制资源
		zPos = bullet1.transform.position.z;
		// The starting velocity (cos 45°, sin 45°) is about (0.707, 0.707).
		deg = 45f;
		rad = deg * 0.017453292f;
		float realx = Mathf.Cos(rad);
		float realy = Mathf.Sin(rad);
		switch (level)
		{
		case 1: case 2: case 3:offsetVec = new Vector3[1];break;
		case 4: case 5: case 6:offsetVec = new Vector3[2];break;
		case 7: case 8: case 9:offsetVec = new Vector3[3];break;
		case 10:offsetVec = new Vector3[4];break;		
		}

		// Levels outside 1–10 allocate no array, and init returns before building the rest.
		if (offsetVec == null)
			return;
		offsetSpeed = new Vector3[offsetVec.Length];
		float xx = 0.5f;
		float yy = 0.1f;
		if (wingmanIndex == 0)
		{
			// For index 0 the offsets run (0,0), (0.5,−0.1), (1,−0.2), (1.5,−0.3), and every
			// bullet starts along (0.707, 0.707).
			offsetVec[0].x = 0;offsetVec[0].y = 0;
			offsetSpeed[0].x = realx; offsetSpeed[0].y = realy;
			if (offsetVec.Length > 1)
			{
				offsetVec[1].x = xx;offsetVec[1].y = -yy;
				offsetSpeed[1].x = realx; offsetSpeed[1].y = realy;
				if (offsetVec.Length > 2)
				{
					offsetVec[2].x = xx*2;offsetVec[2].y = -yy*2;
					offsetSpeed[2].x = realx; offsetSpeed[2].y = realy;				
					if (offsetVec.Length > 3)
					{
						offsetVec[3].x = xx*3;offsetVec[3].y = -yy*3;
						offsetSpeed[3].x = realx; offsetSpeed[3].y = realy;						
					}
				}
			}
			// The sprite is rotated +45° to match the upward diagonal.
			angle = new Vector3(0f, 0f, deg);
		}
		else if (wingmanIndex == 1)
		{
			offsetVec[0].x = 0;offsetVec[0].y = 0;
			// Index 1 mirrors index 0: offsets step upward in y and the starting velocity points
			// down.
			offsetSpeed[0].x = realx; offsetSpeed[0].y = -realy;
			if (offsetVec.Length > 1)
			{
				offsetVec[1].x = xx;offsetVec[1].y = yy;
				offsetSpeed[1].x = realx; offsetSpeed[1].y = -realy;	
				if (offsetVec.Length > 2)
				{
					offsetVec[2].x = xx*2;offsetVec[2].y = yy*2;	
					offsetSpeed[2].x = realx; offsetSpeed[2].y = -realy;
					if (offsetVec.Length > 3)
					{
						offsetVec[3].x = xx*3;offsetVec[3].y = yy*3;
						offsetSpeed[3].x = realx; offsetSpeed[3].y = -realy;
					}
				}
			}
			angle = new Vector3(0f, 0f, -deg);
		}
		lastTime = Time.time; //重置时间
	}

	void FindDest()
	{
		// A target is kept while it is non-null; a destroyed Unity object compares equal to null,
		// so a new target is picked after it dies.
		if (destTransform != null)
			return;
		int enemyCount = control.listEnemy.Count;
		if (enemyCount == 0)
			return;

		if (wingmanIndex == 0)
		{
			// Wingman 0 aims at the first enemy; a null entry is removed, and this volley goes
			// without a target while the next volley tries again.
			destTransform = control.listEnemy[0] == null ? null : control.listEnemy[0].transform;
			if (destTransform == null)
				control.listEnemy.RemoveAt (0);
		}
		else if (wingmanIndex == 1)
		{
			int tmpIndex;
			// Wingman 1 takes the second enemy when there is one, so the two wingmen spread across
			// targets; with one enemy, both aim at it.
			if (enemyCount > 1)
				tmpIndex = 1;
			else
				tmpIndex = 0;
			destTransform = control.listEnemy[tmpIndex] == null ? null : control.listEnemy[tmpIndex].transform;
			if (destTransform == null)
				control.listEnemy.RemoveAt (tmpIndex);
		}
	}
	
	void Update () 
	{
		if (!ready && !show)
			return;
		if (!show)
		{
			if (GameController.state == 0)
				return;
			if (StoryControl.dialoguing)
				return;
			if (Time.time - lastTime >= bulletrate2)
			{
				FindDest();
				int newNum = offsetVec.Length;
				for (int i = 0; i < newNum; i++)
				{
					position = myTransform.position + offsetVec[i];
					position.z = zPos;
					obj = PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
					obj.eulerAngles = angle;
					//..CriticalEnhance
					if (criticalMaxLevel)
					{
						criticalVec3Scale = bullet1.transform.localScale;
						criticalVec3Scale.x *= criticalScale;
						criticalVec3Scale.y *= criticalScale;
						obj.localScale = criticalVec3Scale;
					}
					bTmp = obj.GetComponent<CurveFollowBullet>();
					bTmp.init( attr.atkValue2, attr.coefficient3_2, attr.atkMin2, bulletspeed2, attr.attack, attr.defendbreak2, offsetSpeed[i]);
					// destTransform can still be null here when the list was empty.
					bTmp.setParas( destTransform);
					bTmp.playerAttr = attr;
				}
				lastTime = Time.time; //重置时间
			}
		}
		else
		{
			if (Time.time - lastTime >= bulletrate2)
			{
				int newNum = offsetVec.Length;
				for (int i = 0; i < newNum; i++)
				{
					position = myTransform.position + offsetVec[i];
					position.z = zPos;
					obj = (Transform)GameObject.Instantiate (bullet1.transform, position, bullet1.transform.rotation);
					obj.transform.eulerAngles = angle;
					bTmp = obj.GetComponent<CurveFollowBullet>();
					bTmp.init( 0, 0, 0, bulletspeed2, 0, 0, offsetSpeed[i]);
					// Show mode never calls FindDest, so the target is whatever destTransform
					// already holds.
					bTmp.setParas( destTransform);
				}
				lastTime = Time.time; //重置时间
			}
		}
	}
}
