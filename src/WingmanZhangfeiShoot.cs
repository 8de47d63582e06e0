/*
 * Fires the Zhangfei wingman's single forward bullet on a timer, with bullet size and how many
 * wingmen stay alive set by the level of skill 2. init reads rate and speed from attr, or from
 * config entry 1 in show mode. It then loads the prefab and works out the scale, the y offset and
 * a staggered start delay for each wingman; reset and Update reuse that delay. In play, Update
 * spawns pooled bullets carrying attr's attack values; in show mode it instantiates plain copies
 * with zero damage.
 */
using UnityEngine;

/// <summary>
/// 张飞僚机射击.
/// </summary>
public class WingmanZhangfeiShoot : PlayerShoot
{
	private GameObject bullet1;

	//最后一次射击时间
	private float lastTime;

	//方向向量
	private Vector3 vec;
	
	private float scale;
	
	//自动射击间隔
	private float bulletrate2;
	
	//子弹速度
	private float bulletspeed2;
	
	//位置Y的偏移
	private float yOffset;
	
	//缩放向量
	private Vector3 tmpScale;
	
	//极限缩放向量
	private Vector3 maxScale;
	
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
			GeneralsModel data = GameConfig.dicGeneralsConf[1];
			
			bulletrate2 = data.bulletrate2;
			bulletspeed2 = data.bulletspeed2;
			level = 10;
		}
		else
		{
			//获得技能2的等级
			int id = int.Parse(attr.skillID2);
			// The level is the last two digits of skillID2, e.g. "1207" gives 7.
			level = id % 100;

			bulletrate2 = attr.bulletrate2;
			bulletspeed2 = attr.bulletspeed2;
		}

		//如果在极限状态中
		if (this.criticalMaxLevel)
		{
			// The critical state forces level 10 and scales interval and speed, e.g. a rate of 0.6
			// with criticalRate 0.5 fires every 0.3 s.
			level = 10;

			bulletrate2 *= this.criticalRate;
			bulletspeed2 *= this.criticalSpeed;
		}
		
		
		const float SCALE0 = 0.3f;
		const float SCALE1 = 0.5f;
		const float SCALE2 = 0.7f;
		
		yOffset = 0;
		
		//加载预制对象
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhangfei/zhangfeivice");
		
		switch (level)
		{
		// Levels 1 to 9 differ only in scale; in each of them wingmen 2 and 3 destroy themselves,
		// and init returns before timing and scales are set.
		case 1:
		case 2:
		case 3:
			scale = SCALE0;
			
			if (wingmanIndex == 2 || wingmanIndex == 3)	//最后两个僚机，生命-1
			{
				Destroy(gameObject);
				return;
			}
			
			break;
		case 4:
		case 5:
		case 6:
			scale = SCALE1;
			
			if (wingmanIndex == 2 || wingmanIndex == 3)	//最后两个僚机，生命-1
			{
				Destroy(gameObject);
				return;
			}
			
			break;
		case 7:
		case 8:
		case 9:
			scale = SCALE2;
			
			if (wingmanIndex == 2 || wingmanIndex == 3)	//最后两个僚机，生命-1
			{
				Destroy(gameObject);
				return;
			}
			
			break;
		case 10:
			// At level 10 all four wingmen stay and spread vertically: index 0 shifts its bullets
			// up 1 and index 3 shifts them down 1.
			scale = SCALE2;
			
			//偏移
			if (wingmanIndex == 0)
			{
				yOffset = 1;
			}
			else if (wingmanIndex == 1)
			{
				yOffset = 0;
			}
			else if (wingmanIndex == 2)
			{
				yOffset = 0;
			}
			else if (wingmanIndex == 3)
			{
				yOffset = -1;
			}
			
			break;
		}
		
		//飞行方向
		vec = new Vector3(1f,0f,0f);
		
		// Each wingman's first shot is delayed by a tenth of the interval per index, e.g. rate 0.5
		// and index 3 fire first 0.65 s after init, index 0 after 0.5 s.
		lastTime = Time.time + bulletrate2 * 0.1f * wingmanIndex;
		
		//子弹的缩放
		tmpScale = bullet1.transform.localScale;
		// tmpScale multiplies x and y by the level scale, while maxScale uses criticalScale
		// instead; z keeps the prefab's value in both.
		maxScale = tmpScale;
		tmpScale.x *= scale;
		tmpScale.y *= scale;
		maxScale.x *= this.criticalScale;
		maxScale.y *= this.criticalScale;
	}
	
	public override void reset()
	{
		lastTime = Time.time + bulletrate2 * 0.1f * wingmanIndex;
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
				// While the game has not started or a dialogue runs, the staggered delay keeps
				// being pushed forward, so shooting resumes a full staggered interval later.
				lastTime = Time.time + bulletrate2 * 0.1f * wingmanIndex;
				
				return;
			}
			
			//如果剧情对话中
			if (StoryControl.dialoguing)
			{
				lastTime = Time.time + bulletrate2 * 0.1f * wingmanIndex;
				
				return;
			}
			
			//如果到了射击时间
			if ((Time.time - lastTime) >= bulletrate2)
			{
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhangfeiWingmanBullet, 2);
				
				position = myTransform.position;
				
				position.y += yOffset;
				//这是为了在编辑器中设置层次，里面的层次设置无效
				position.z = bullet1.transform.position.z;
				
				// The scale is set on every spawn, to either the critical size or the level size.
				Transform obj = PathologicalGames.PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);

				//设置缩放
				if (this.criticalMaxLevel)
				{
					obj.localScale = maxScale;
				}
				else
				{
					obj.localScale = tmpScale;
				}
				
				Bullet bTmp = obj.GetComponent<Bullet>();
				bTmp.init(
					attr.atkValue2, attr.coefficient3_2, attr.atkMin2, bulletspeed2, 
					attr.attack, attr.defendbreak2, vec);
				bTmp.playerAttr = attr;

				//更新最后射击时间
				lastTime = Time.time;
			}
		}
		else if ((Time.time - lastTime) >= bulletrate2)
		{
			position = myTransform.position;
			
			position.y += yOffset;
			//这是为了在编辑器中设置层次，里面的层次设置无效
			position.z = bullet1.transform.position.z;
			
			// Show mode instantiates a fresh copy instead of using the pool, passes zero damage
			// values and always uses the level scale.
			GameObject obj = (GameObject)Instantiate(bullet1, position, bullet1.transform.rotation);
			
			obj.transform.localScale = tmpScale;
			
			Bullet bTmp = obj.GetComponent<Bullet>();
			
			bTmp.init(
				0, 0, 0, bulletspeed2, 0, 0, vec);
			
			//更新最后射击时间
			lastTime = Time.time;
		}
	}
}
