/*
 * Wingman shooter that fires a fan of bullets spread evenly on either side of the x axis. init
 * takes the rate, speed and level from config entry 3 in show mode, or from the player's
 * attributes otherwise. It then builds offsetVec, where each unit vector serves as both the spawn
 * offset and the bullet's direction, and angles, which holds the matching sprite rotations. Update
 * spawns one bullet per entry each interval, pooled and with damage during play, or instantiated
 * with zero damage in show mode.
 */
using UnityEngine;
using PathologicalGames;

public class WingmanXiahoudunShoot : PlayerShoot 
{
	private GameObject bullet1;			//两个精灵物体
	private float lastTime;					//用来判断在发射下一个物体必须间隔的时间
	private Vector3[] offsetVec;			//偏移量
	private Vector3[] offsetSpeed;		//速度偏移量
	private float rad;						//发射角度范围
	private float zPos;							//z坐标

	private float offsetRad;                 //最边缘子弹与相邻子弹的偏差弧度
	private Vector3[] angles;             	//子弹各自的角度

	private float angle;						//计算实际发射角度范围使用的临时变量
	private float bulletrate2;
	private float bulletspeed2;
	
	public override void init()
	{
		if (ready)
			return;
		base.init ();
		int level;
		if (show)
		{
			GeneralsModel Ge = GameConfig.dicGeneralsConf[3];
			bulletrate2 = Ge.bulletrate2;
			bulletspeed2 = Ge.bulletspeed2;
			level = 10;
		}
		else
		{
			int skillID = int.Parse(attr.skillID2);
			level = skillID % 100;
			bulletrate2 = attr.bulletrate2;
			bulletspeed2 = attr.bulletspeed2;
		}
		if (criticalMaxLevel)
		{
			level= 10;
			bulletrate2 *= criticalRate;
			bulletspeed2 *= criticalSpeed;
		}
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/xiahoudun/xiahoudunvice"); //加载预制资源
		zPos = bullet1.transform.position.z;
		// Level to fan: 1–3 gives 3 bullets over 10°, 4–6 gives 5 over 15°, 7–9 gives 7 over 20°,
		// 10 gives 9 over 25°.
		switch (level)
		{
		case 1:
		case 2:
		case 3:
			offsetVec = new Vector3[3];
			angle = 10f;
			break;
		case 4:
		case 5:
		case 6:
			offsetVec = new Vector3[5];
			angle = 15f;
			break;
		case 7:
		case 8:
		case 9:
			offsetVec = new Vector3[7];
			angle = 20f;
			break;
		case 10:
			offsetVec = new Vector3[9];
			angle = 25f;
			break;		
		}
		// Multiplying by π/180 converts degrees to radians.
		rad = 0.017453292f * angle;//发射角度范围
		// The step between neighbouring bullets; at level 10 it is 25/8 = 3.125°.
		float angleStep = angle/(offsetVec.Length - 1);//相邻子弹与0°间隔角度
		offsetRad = rad /(offsetVec.Length - 1);
		// Halving both values starts the loop at the top edge, and it walks down to the bottom
		// edge.
		angle *= 0.5f;
		rad *= 0.5f;
		int num = offsetVec.Length;
		angles = new Vector3[num];
		for (int i = 0; i < num; i++)
		{
			// For 3 bullets over 10°, the angles are +5°, 0° and −5°, giving offsets (cos 5°, sin
			// 5°), (1,0) and (cos 5°, −sin 5°), one unit from the wingman.
			offsetVec[i].x = Mathf.Cos(rad);
			offsetVec[i].y = Mathf.Sin(rad);
			rad -= offsetRad;
			angles[i] = new Vector3(0f, 0f, angle);
			angle -= angleStep;
		}
		lastTime = Time.time; //重置时间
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
				GameController.GetMusic().PlayLayerSound (SoundLayerIndexEnum.XiahoudunWingmanBullet, 2);
				int newNum = offsetVec.Length;
				for (int i = 0; i < newNum; i++)
				{
					position = myTransform.position + offsetVec[i];
					position.z = zPos;
					Transform tmpObject = PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
					// The sprite turns to the same angle as its flight direction.
					tmpObject.eulerAngles = angles[i];
					Bullet bTmp = tmpObject.GetComponent<Bullet>();
					// The same unit vector is passed as the bullet's direction.
					bTmp.init( attr.atkValue2, attr.coefficient3_2, attr.atkMin2, bulletspeed2, attr.attack, attr.defendbreak2, offsetVec[i]);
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
					GameObject goTmp = (GameObject)GameObject.Instantiate (bullet1, position, bullet1.transform.rotation);
					goTmp.transform.eulerAngles = angles[i];
					Bullet bTmp = goTmp.GetComponent<Bullet>();
					bTmp.init( 0, 0, 0, bulletspeed2, 0, 0, offsetVec[i]);
					bTmp.playerAttr = attr;
				}
				lastTime = Time.time; //重置时间
			}
		}
	}
}
