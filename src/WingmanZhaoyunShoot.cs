/*
 * Fires the Zhaoyun wingman's fan of angled bullets, one to four per volley depending on skill 2's
 * level. init loads the prefab, turns the inspector angles angleFist and angleSecond into unit
 * direction vectors, and lays out spawn offsets along x; wingman 1 mirrors wingman 0 below the x
 * axis. Update then spawns one bullet per offset each interval: even slots use the first angle and
 * odd slots the second. Play mode uses the pool and attr's damage; show mode instantiates copies
 * with zero damage.
 */
using PathologicalGames;
using UnityEngine;

/// <summary>
/// 赵云僚机射击.
/// </summary>
public class WingmanZhaoyunShoot : PlayerShoot
{
	private GameObject bullet1;

	//最后一次射击时间
	private float lastTime;

	//偏移坐标组
	private Vector3[] offsetVec;
	
	//速度组
	private Vector3[] offsetSpeed;

	//角度值
	public float angleFist;
	public float angleSecond;
	
	//弧度值
	private float rad;
	//z值
	private float zPos;
	//角度组
	private Vector3 angle;
	private Vector3 angle2;
	
	//自动射击间隔
	private float bulletrate2;
	
	//子弹速度
	private float bulletspeed2;
	
	//僚机临时变量
	private Transform obj;
	
	//僚机临时变量
	private Bullet bTmp;
	
	public override void init()
	{
		if (ready)
		{
			return;
		}
		
		base.init();
		
		int level;
		
		//示例数据
		if (show)
		{
			GeneralsModel data = GameConfig.dicGeneralsConf[0];
			
			bulletrate2 = data.bulletrate2;
			bulletspeed2 = data.bulletspeed2;
			level = 10;
		}
		else
		{
			//获得技能2的等级
			int id = int.Parse(attr.skillID2);
			level = id % 100;
			
			bulletrate2 = attr.bulletrate2;
			bulletspeed2 = attr.bulletspeed2;
		}
		
		//如果在极限状态中
		if (this.criticalMaxLevel)
		{
			level = 10;
			
			bulletrate2 *= this.criticalRate;
			bulletspeed2 *= this.criticalSpeed;
		}

		//加载预制对象
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhaoyun/zhaoyunvice");
		// The prefab's z is cached so that every bullet is placed at the prefab's depth.
		zPos = bullet1.transform.position.z;

		//计算弧度
		rad = angleFist * Mathf.Deg2Rad;
		// Each angle becomes a direction vector, e.g. angleFist 15 gives about (0.966, 0.259),
		// which is later passed as the bullet's direction.
		float rad0C = Mathf.Cos(rad);
		float rad0S = Mathf.Sin(rad);
		rad = angleSecond * Mathf.Deg2Rad;
		float rad1C = Mathf.Cos(rad);
		float rad1S = Mathf.Sin(rad);
		
		// Levels 1–3, 4–6, 7–9 and 10 fire 1, 2, 3 and 4 bullets per volley.
		switch (level)
		{
		case 1:
		case 2:
		case 3:
			offsetVec = new Vector3[1];
			break;
		case 4:
		case 5:
		case 6:
			offsetVec = new Vector3[2];
			break;
		case 7:
		case 8:
		case 9:
			offsetVec = new Vector3[3];
			break;
		case 10:
			offsetVec = new Vector3[4];
			break;
		}
		
		// Any level outside 1 to 10 leaves offsetVec null, and init stops here before lastTime is
		// set.
		if (offsetVec == null)
		{
			return;
		}

		//初始化变量
		offsetSpeed = new Vector3[offsetVec.Length];

		// Slots sit along x at 0, 1, 0.5 and 1.5 (dis 0.5 times 0, 2, 1 and 3). Slots 0 and 2 use
		// the first angle and slots 1 and 3 the second, matching the even/odd rotation choice in
		// Update.
		float dis = 0.5f;
		
		if (wingmanIndex == 0)
		{
			offsetVec[0].x = 0f;
			offsetVec[0].y = 0f;
			offsetSpeed[0].x = rad0C;
			offsetSpeed[0].y = rad0S;
			
			if (offsetVec.Length > 1)
			{
				offsetVec[1].x = dis * 2f;
				offsetVec[1].y = 0f;
				offsetSpeed[1].x = rad1C;
				offsetSpeed[1].y = rad1S;
				
				if (offsetVec.Length > 2)
				{
					offsetVec[2].x = dis;
					offsetVec[2].y = 0f;
					offsetSpeed[2].x = rad0C;
					offsetSpeed[2].y = rad0S;
					
					if (offsetVec.Length > 3)
					{
						offsetVec[3].x = dis * 3f;
						offsetVec[3].y = 0f;
						offsetSpeed[3].x = rad1C;
						offsetSpeed[3].y = rad1S;
					}
				}
			}

			angle = new Vector3(0, 0, angleFist);
			angle2 = new Vector3(0, 0, angleSecond);
		}
		else if (wingmanIndex == 1)
		{
			// Wingman 1 negates the y direction and the z rotation, mirroring wingman 0's fan
			// downward; any other index keeps zero offsets, directions and angles.
			offsetVec[0].x = 0f;
			offsetVec[0].y = 0f;
			offsetSpeed[0].x = rad0C;
			offsetSpeed[0].y = -rad0S;
			
			if (offsetVec.Length > 1)
			{
				offsetVec[1].x = dis * 2f;
				offsetVec[1].y = 0f;
				offsetSpeed[1].x = rad1C;
				offsetSpeed[1].y = -rad1S;
				
				if (offsetVec.Length > 2)
				{
					offsetVec[2].x = dis;
					offsetVec[2].y = 0f;
					offsetSpeed[2].x = rad0C;
					offsetSpeed[2].y = -rad0S;
					
					if (offsetVec.Length > 3)
					{
						offsetVec[3].x = dis * 3f;
						offsetVec[3].y = 0f;
						offsetSpeed[3].x = rad1C;
						offsetSpeed[3].y = -rad1S;
					}
				}
			}

			angle = new Vector3(0, 0, -angleFist);
			angle2 = new Vector3(0, 0, -angleSecond);
		}

		lastTime = Time.time;
	}

	private void Update()
	{
		if (!ready && !show)
		{
			return;
		}
		
		if (!show)
		{
			//如果没有开始游戏
			if (GameController.state == 0)
			{
				return;
			}
			
			//如果剧情对话中
			if (StoryControl.dialoguing)
			{
				return;
			}
			
			//如果到了射击时间
			if ((Time.time - lastTime) >= bulletrate2)
			{
				for (int i = 0, len = offsetVec.Length; i < len; i++)
				{
					position = myTransform.position + offsetVec[i];

					position.z = zPos;
					
					obj = PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
                    
					//设置角度
					if (i % 2 == 0)
					{
						obj.eulerAngles = angle;
					} 
					else
					{
						obj.eulerAngles = angle2;
					}

					//设置缩放
					if (this.criticalMaxLevel)
					{
						// The critical scale is rebuilt from the prefab's scale for every bullet
						// and changes only x and y; without it the spawned instance's scale is not
						// touched.
						this.criticalVec3Scale = bullet1.transform.localScale;
						this.criticalVec3Scale.x *= this.criticalScale;
						this.criticalVec3Scale.y *= this.criticalScale;
						obj.localScale = this.criticalVec3Scale;
					}
					
					bTmp = obj.GetComponent<Bullet>();
					bTmp.init(
						attr.atkValue2, attr.coefficient3_2, attr.atkMin2, bulletspeed2, 
						attr.attack, attr.defendbreak2, offsetSpeed[i]);
					bTmp.playerAttr = attr;
				}
				
				//更新最后射击时间
				lastTime = Time.time;
			}
		}
		else if ((Time.time - lastTime) >= bulletrate2)
		{
			for (int i = 0, len = offsetVec.Length; i < len; i++)
			{
				position = myTransform.position + offsetVec[i];
				
				position.z = zPos;
				
				// Show mode applies neither the critical scale nor attr's damage.
				obj = (Transform)Instantiate(bullet1.transform, position, bullet1.transform.rotation);

				if (i % 2 == 0)
				{
					obj.transform.eulerAngles = angle;
				}
				else
				{
					obj.transform.eulerAngles = angle2;
				}
				
				bTmp = obj.GetComponent<Bullet>();
				
				bTmp.init(
					0, 0, 0, bulletspeed2, 0, 0, offsetSpeed[i]);
			}
			
			//更新最后射击时间
			lastTime = Time.time;
		}
	}
}
