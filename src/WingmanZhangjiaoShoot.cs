/*
 * Fires the Zhangjiao wingman's stationary DisposeBullet on a timer, with the number of bullets it
 * can destroy set by skill 2's level. init reads rate and speed from attr, or from config entry 9
 * in show mode, and maps the level to destroyBulletNum. Update then spawns one bullet per interval
 * at the wingman's position with a zero direction. Play mode uses the pool and attr's attack
 * values; show mode instantiates copies with zero damage.
 */
using UnityEngine;

/// <summary>
/// 张角僚机射击.
/// </summary>
public class WingmanZhangjiaoShoot : PlayerShoot
{
	private GameObject bullet1;

	//最后一次射击时间
	private float lastTime;
	
	//自动射击间隔
	private float bulletrate2;
	
	//子弹速度
	private float bulletspeed2;

	//僚机临时变量
	private Transform obj;
	
	//僚机临时变量
	private DisposeBullet bTmp;
	
	//破坏子弹数目
	private int destroyBulletNum;
	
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
			GeneralsModel data = GameConfig.dicGeneralsConf[9];
			
			bulletrate2 = data.bulletrate2;
			bulletspeed2 = data.bulletspeed2;
			level = 10;
		}
		else 
		{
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
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhangjiao/zhangjiaovice");
		
		// Levels 1–3, 4–6, 7–9 and 10 give 5, 10, 15 and 20 destroyed bullets; any other level
		// leaves the count at its previous value, which is 0 on a new component.
		switch (level)
		{
		case 1:
		case 2:
		case 3:
			destroyBulletNum = 5;
			
			break;
		case 4:
		case 5:
		case 6:
			destroyBulletNum = 10;
			
			break;
		case 7:
		case 8:
		case 9:
			destroyBulletNum = 15;
			
			break;
		case 10:
			destroyBulletNum = 20;
			
			break;
		}
		
		lastTime = Time.time;
	}

	public override void reset()
	{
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
				// Pauses leave lastTime untouched, so if the interval has passed in the meantime,
				// the first frame after resuming fires at once.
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
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhangjiaoWingmanBullet, 1);
				
				position = myTransform.position;
				//这是为了在编辑器中设置层次，里面的层次设置无效
				position.z = bullet1.transform.position.z;
				
				obj = PathologicalGames.PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
				
				// The prefab's scale is copied onto each spawned bullet, and no critical scale is
				// applied in this class.
				obj.localScale = bullet1.transform.localScale;
				
				bTmp = obj.GetComponent<DisposeBullet>();
				bTmp.init(
					attr.atkValue2, attr.coefficient3_2, attr.atkMin2, bulletspeed2, 
					attr.attack, attr.defendbreak2, Vector3.zero);
				bTmp.playerAttr = attr;
				bTmp.destroyBulletNum = destroyBulletNum;
				
				//更新最后射击时间
				lastTime = Time.time;
			}
		}
		else if ((Time.time - lastTime) >= bulletrate2)
		{
			position = myTransform.position;
			//这是为了在编辑器中设置层次，里面的层次设置无效
			position.z = bullet1.transform.position.z;
			
			obj = (Transform)Instantiate(bullet1.transform, position, bullet1.transform.rotation);
			
			bTmp = obj.GetComponent<DisposeBullet>();
			
			bTmp.init(
				0, 0, 0, bulletspeed2, 0, 0, Vector3.zero);
			bTmp.playerAttr = attr;
			bTmp.destroyBulletNum = destroyBulletNum;
			
			//更新最后射击时间
			lastTime = Time.time;
		}
	}
}
