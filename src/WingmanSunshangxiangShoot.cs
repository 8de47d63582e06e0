/*
 * Wingman shooter that fires one DisposeBullet per interval; its size and destroyBulletNum depend
 * on the level. init takes the rate, speed and level from config entry 8 in show mode, or from the
 * player's attributes otherwise. At levels 1–4 the second wingman removes itself. Firing times are
 * staggered by wingmanIndex: lastTime is pushed 10% of an interval later per index, and reset and
 * any pause in play apply the same offset again.
 */
using UnityEngine;
using PathologicalGames;

public class WingmanSunshangxiangShoot : PlayerShoot 
{
	private GameObject bullet1;			//两个精灵物体
	private float lastTime;					//用来判断在发射下一个物体必须间隔的时间
	private Vector3 vec;					//偏移量
	private float scale;					//大小
	private int destroyBulletNum;		//引爆子弹数量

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
			GeneralsModel Ge = GameConfig.dicGeneralsConf[8];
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
		float selfScale1 = 0.4f;
		float selfScale2 = 0.5f;
		float selfScale3 = 0.6f;
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/sunshangxiang/sunshangxiangvice"); //加载预制资源
		// Level to size and destroy count: 1–2 gives 0.4 and 1, 3–6 gives 0.4 and 2, 7–8 gives 0.5
		// and 3, 9 gives 0.6 and 4, 10 gives 0.6 and 5.
		switch (level)
		{
		case 1:
		case 2:
			if (wingmanIndex == 0)
			{
				scale = selfScale1; destroyBulletNum = 1;
			}
			else if (wingmanIndex == 1)
			{
				// At these levels only wingman 0 fires.
				Destroy(gameObject);
			}
			break;
		case 3:
		case 4:
			if (wingmanIndex == 0)
			{
				scale = selfScale1; destroyBulletNum = 2;
			}
			else if (wingmanIndex == 1)
			{
				Destroy(gameObject);
			}
			break;
		case 5:
		case 6:
			scale = selfScale1; destroyBulletNum = 2;
			break;
		case 7:
		case 8:
			scale = selfScale2; destroyBulletNum = 3;
			break;
		case 9:
			scale = selfScale3; destroyBulletNum = 4;
			break;
		case 10:
			scale = selfScale3; destroyBulletNum = 5;
			break;
		}
		// This direction is passed to every DisposeBullet's init.
		vec = new Vector3(1f, 0, 0);
		// With a rate of 1 s, index 1 gets lastTime = now+0.1 and first fires 1.1 s from now,
		// while index 0 fires after 1 s.
		lastTime = Time.time + bulletrate2 * 0.1f * wingmanIndex;		//重置时间
	}
	
	public override void reset ()
	{
		lastTime = Time.time + bulletrate2 * 0.1f * wingmanIndex;
	}
	
	void Update () 
	{
		if (!ready && !show)
			return;
		if (!show)
		{
			if (GameController.state == 0)
			{
				// lastTime keeps moving forward during the pause, so firing resumes a full,
				// staggered interval after the pause ends.
				lastTime = Time.time + bulletrate2 * 0.1f * wingmanIndex;
				return;
			}
			if (StoryControl.dialoguing)
			{
				lastTime = Time.time + bulletrate2 * 0.1f * wingmanIndex;
				return;
			}
			if (Time.time - lastTime >= bulletrate2)
			{
				GameController.GetMusic().PlayLayerSound (SoundLayerIndexEnum.SunshangxiangWingmanBullet, 2);
				position = myTransform.position;
				position.z = bullet1.transform.position.z;
				Transform tmpObject = PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
				DisposeBullet bTmp;
				// The prefab scale is multiplied by the level size, then by the critical factor
				// when it applies.
				Vector3 tmp = bullet1.transform.localScale;
				tmp.x *= scale;
				tmp.y *= scale;
				//..CriticalEnhance
				if (criticalMaxLevel)
				{
					tmp.x *= criticalScale;
					tmp.y *= criticalScale;
				}
				tmpObject.localScale = tmp;
				bTmp = tmpObject.GetComponent<DisposeBullet>();
				bTmp.init( attr.atkValue2, attr.coefficient3_2, attr.atkMin2, bulletspeed2, attr.attack, attr.defendbreak2, vec);
				bTmp.playerAttr = attr;
				bTmp.destroyBulletNum = destroyBulletNum;
				lastTime = Time.time; //重置时间
			}
		}
		else
		{
			// After a gap of more than 1.5 intervals, the next shot comes half an interval later
			// instead of at once: with a rate of 1 and a 2 s gap, lastTime = now-0.5, so it fires
			// 0.5 s later.
			if (Time.time - lastTime >= bulletrate2*1.5f)
			{
				lastTime = Time.time - bulletrate2*0.5f;
			}
			else if (Time.time - lastTime >= bulletrate2)
			{
				position = myTransform.position;
				position.z = bullet1.transform.position.z;
				GameObject goTmp = (GameObject)GameObject.Instantiate (bullet1, position, bullet1.transform.rotation);
				DisposeBullet bTmp;
				Vector3 tmp = goTmp.transform.localScale;
				tmp.x *= scale;
				tmp.y *= scale;
				goTmp.transform.localScale = tmp;
				bTmp = goTmp.GetComponent<DisposeBullet>();
				bTmp.init( 0, 0, 0, bulletspeed2, 0, 0, vec);
				bTmp.destroyBulletNum = destroyBulletNum;
				lastTime = Time.time; //重置时间
			}
		}
	}
}
