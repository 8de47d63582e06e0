/*
 * Fires the Zhouyu wingman's forward shell, which is set up to split into smaller bullets, with
 * the split count set by skill 2's level. init loads both the shell and the split prefab, maps the
 * level to breakNum and staggers each wingman's first shot; reset repeats that stagger. Update
 * spawns one RotateBreakBullet per interval and, after its init, hands it the split prefab, the
 * count and a timing value through SetParas. Play mode uses the pool and attr's damage; show mode
 * instantiates copies with zero damage.
 */
using UnityEngine;

/// <summary>
/// 周瑜僚机射击.
/// </summary>
public class WingmanZhouyuShoot : PlayerShoot
{
	private GameObject bullet1;
	private GameObject bulletBreak;

	//最后一次射击时间
	private float lastTime;

	//方向向量
	private Vector3 vec;
	
	//缩放
	private float scale;

	//分裂子弹数目
	private int breakNum;
	
	//自动射击间隔
	private float bulletrate2;
	
	//子弹速度
	private float bulletspeed2;
	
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
			GeneralsModel data = GameConfig.dicGeneralsConf[7];
			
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
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhouyu/zhouyuvice");
		//分裂的小炮弹
		bulletBreak = (GameObject)Resources.Load("Bullet/Prefab/zhouyu/zhouyu");
		
		// Split count is 5 at levels 1–2 and rises by one per pair of levels to 8 at 7–8, then 9
		// at level 9 and 10 at level 10.
		switch (level)
		{
		case 1:
		case 2:
			breakNum = 5;
			break;
		case 3:
		case 4:
			breakNum = 6;
			break;
		case 5:
		case 6:
			breakNum = 7;
			break;
		case 7:
		case 8:
			breakNum = 8;
			break;
		case 9:
			breakNum = 9;
			break;
		case 10:
			breakNum = 10;
			break;
		}
		
		//飞行方向
		vec = new Vector3(1f,0f,0f);

		//计算开始射击时间
		lastTime = Time.time + bulletrate2 * 0.1f * wingmanIndex;
	}

	/// <summary>
	/// Wingman n's first shot comes n tenths of an interval later, e.g. rate 1 and index 2 fire
	/// first 1.2 s after reset.
	/// </summary>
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
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhouyuWingmanBullet, 1);
				
				position = myTransform.position;
				//这是为了在编辑器中设置层次，里面的层次设置无效
				position.z = bullet1.transform.position.z;
				
				Transform obj = PathologicalGames.PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);

				//设置缩放
				if (this.criticalMaxLevel)
				{
					this.criticalVec3Scale = bullet1.transform.localScale;
					this.criticalVec3Scale.x *= this.criticalScale;
					this.criticalVec3Scale.y *= this.criticalScale;
					obj.localScale = this.criticalVec3Scale;
				}
				
				RotateBreakBullet bTmp = obj.GetComponent<RotateBreakBullet>();
				bTmp.init(
					attr.atkValue2, attr.coefficient3_2, attr.atkMin2, bulletspeed2, attr.attack, attr.defendbreak2, vec);
				bTmp.playerAttr = attr;
				// The last argument shrinks as speed and split count grow, e.g. speed 2 with 5
				// splits gives 8 / 10 = 0.8.
				bTmp.SetParas(bulletBreak, 4, breakNum, 8/(bulletspeed2 * breakNum));

				//更新最后射击时间
				lastTime = Time.time;
			}
		}
		else if ((Time.time - lastTime) >= bulletrate2 * 1.5f)
		{
			// After a gap of 1.5 intervals or more in show mode, lastTime is set half an interval
			// back, so the next shot waits half an interval instead of firing at once; e.g. rate 1
			// and a 3 s gap give a shot 0.5 s later.
			lastTime = Time.time - bulletrate2 * 0.5f;
		}
		else if ((Time.time - lastTime) >= bulletrate2)
		{
			position = myTransform.position;
			//这是为了在编辑器中设置层次，里面的层次设置无效
			position.z = bullet1.transform.position.z;
			
			GameObject obj = (GameObject)Instantiate(bullet1, position, bullet1.transform.rotation);
			
			RotateBreakBullet bTmp = obj.GetComponent<RotateBreakBullet>();
			
			bTmp.init(
				0, 0, 0, bulletspeed2, 0, 0, vec);
			bTmp.playerAttr = attr;
			bTmp.SetParas(bulletBreak, 4, breakNum, 8/(bulletspeed2 * breakNum));
			
			//更新最后射击时间
			lastTime = Time.time;
		}
	}
}
