/*
 * Fires the Zhenji wingman's ring of bullets outward in all directions, turning the ring 20
 * degrees after each volley. init sets the ring size from skill 2's level and calls RotateAngle,
 * which fills positions, directions and z rotations for the current turn count times. Update
 * spawns the whole ring each interval, advances times and recomputes the ring; reset returns the
 * ring to its starting angle. The loop counter, the angle and the trig values live in fields
 * shared by RotateAngle and Update.
 */
using UnityEngine;

/// <summary>
/// 甄姬僚机射击.
/// </summary>
public class WingmanZhenjiShoot : PlayerShoot
{
	private GameObject bullet1;
	
	//最后一次射击时间
	private float lastTime;
	
	//偏移坐标组
	private Vector3[] vecPos;
	
	//速度组
	private Vector3[] vecSpeed;
	
	//角度数组
	private float[] angleZ;

	//临时角度坐标
	private Vector3 tmpEulerAngles;
	
	//子弹缩放
	private float scale;
	
	//偏移的角度
	private float offsetAngle;
	
	//自动射击间隔
	private float bulletrate2;
	
	//子弹速度
	private float bulletspeed2;
	
	//僚机临时变量
	private Transform obj;
	
	//僚机临时变量
	private Bullet bTmp;
		
	//僚机临时变量
	private int len;
		
	//僚机临时变量
	private float angle;

	//三角函数临时变量
	private float cos;

	//三角函数临时变量
	private float sin;

	//弧度临时变量
	private float rad;

	//循环临时变量
	private int i;
	
	//射出的次数
	private int times;
	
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
			GeneralsModel data = GameConfig.dicGeneralsConf[5];
			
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
		
		//每次射击旋转的角度偏移
		offsetAngle = 20;
		
		//加载预制对象
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhenji/zhenjivice");
		
		// Levels 1–3, 4–6, 7–9 and 10 give rings of 4, 6, 8 and 12 bullets.
		switch (level)
		{
		case 1:
		case 2:
		case 3:
			vecPos = new Vector3[4];
			break;
		case 4:
		case 5:
		case 6:
			vecPos = new Vector3[6];
			break;
		case 7:
		case 8:
		case 9:
			vecPos = new Vector3[8];
			break;
		case 10:
			vecPos = new Vector3[12];
			break;
		}
		
		len = vecPos.Length;
		
		//初始化变量
		vecSpeed = new Vector3[len];
		angleZ = new float[len];
		// 360 / len is integer division; each ring size here divides 360 exactly, giving 90, 60,
		// 45 or 30 degrees between bullets.
		angle = 360 / len;
		times = 0;
		tmpEulerAngles = new Vector3();
		
		this.RotateAngle();
		
		lastTime = Time.time;
	}
	
	private void RotateAngle()
	{
		i = 0;
		
		//环绕360度
		while (i < len)
		{
			// Each bullet's angle is its ring slot plus 20 degrees per volley, e.g. 4 bullets with
			// times 1 give 20, 110, 200 and 290.
			angleZ[i] = angle * i + offsetAngle * times;
			
			rad = angleZ[i] * Mathf.Deg2Rad;
			cos = Mathf.Cos(rad);
			sin = Mathf.Sin(rad);
			
			// Bullets start 2 units out from the wingman and travel along the unit direction of
			// their angle.
			vecPos[i] = new Vector3(cos * 2, sin * 2, 0f);
			vecSpeed[i] = new Vector3(cos, sin, 0f);
			
			i++;
		}
	}
	
	public override void reset()
	{
		times = 0;
		this.RotateAngle();
		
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
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhenjiWingmanBullet, 2);
				
				//环绕360度
				i = 0;

				// RotateAngle also uses the field i, so it runs only after this loop has finished.
				while (i < len)
				{
					position = myTransform.position + vecPos[i];
					position.z = bullet1.transform.position.z;
					
					obj = PathologicalGames.PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
					
					// Each bullet is turned to face its travel angle.
					tmpEulerAngles.z = angleZ[i];
					obj.eulerAngles = tmpEulerAngles;

					//设置缩放
					if (this.criticalMaxLevel)
					{
						this.criticalVec3Scale = bullet1.transform.localScale;
						this.criticalVec3Scale.x *= this.criticalScale;
						this.criticalVec3Scale.y *= this.criticalScale;
						obj.localScale = this.criticalVec3Scale;
					}
					
					bTmp = obj.GetComponent<Bullet>();
					bTmp.init(
						attr.atkValue2, attr.coefficient3_2, attr.atkMin2, bulletspeed2, attr.attack, attr.defendbreak2, vecSpeed[i]);
					bTmp.playerAttr = attr;
					
					++i;
				}
				
				// The rotation cycles through times 0..17, which is 0° to 340° in 20° steps, then
				// restarts.
				++times;
				
				//超过18次下一轮
				if (times >= 18)
				{
					times = 0;
				}
				
				this.RotateAngle();

				//更新最后射击时间
				lastTime = Time.time;
			}
		}
		else if ((Time.time - lastTime) >= bulletrate2)
		{
			//环绕360度
			i = 0;
			
			while (i < len)
			{
				position = myTransform.position + vecPos[i];
				//这是为了在编辑器中设置层次，里面的层次设置无效
				position.z = bullet1.transform.position.z;
				
				obj = (Transform)Instantiate(bullet1.transform, position, bullet1.transform.rotation);
				tmpEulerAngles.z = angleZ[i];
				
				obj.transform.eulerAngles = tmpEulerAngles;
				
				bTmp = obj.GetComponent<Bullet>();
				
				bTmp.init(
					0, 0, 0, bulletspeed2, 0, 0, vecSpeed[i]);
				bTmp.playerAttr = attr;
				
				++i;
			}
			
			// In show mode times reaches 18 (360 degrees, the same as 0) before resetting, so the
			// starting orientation fires twice per cycle there.
			++times;
			
			//超过18次下一轮
			if (times > 18)
			{
				times = 0;
			}
			
			this.RotateAngle();
			
			//更新最后射击时间
			lastTime = Time.time;
		}
	}
}
