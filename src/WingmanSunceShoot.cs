/*
 * Wingman shooter that fires a volley of identical straight bullets at a fixed interval. init runs
 * once, guarded by ready. It takes the fire rate, speed and level from general config entry 6 in
 * show mode, or from the player's attributes otherwise, then sets the volley size from
 * wingmanIndex. During play, Update spawns pooled bullets with the player's damage; in show mode
 * it instantiates copies that do no damage.
 */
using UnityEngine;
using PathologicalGames;

public class WingmanSunceShoot : PlayerShoot
{
	private GameObject bullet1;			//两个精灵物体
	private float lastTime;					//用来判断在发射下一个物体必须间隔的时间
	private float zPos;							//z坐标
	private int amount;							//子弹个数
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
			GeneralsModel Ge = GameConfig.dicGeneralsConf[6];
			bulletrate2 = Ge.bulletrate2;
			bulletspeed2 = Ge.bulletspeed2;
			level = 10;
		}
		else
		{
			// The level is the last two digits of the skill ID, so "1207" gives 7.
			int skillID = int.Parse(attr.skillID2);
			level = skillID % 100;
			bulletrate2 = attr.bulletrate2;
			bulletspeed2 = attr.bulletspeed2;
		}
		// At max critical level the level is forced to 10 and the rate and speed are scaled.
		if (criticalMaxLevel)
		{
			level= 10;
			bulletrate2 *= criticalRate;
			bulletspeed2 *= criticalSpeed;
		}
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/sunce/suncevice"); //加载预制资源
		zPos = bullet1.transform.position.z;
		position = myTransform.position;
		position.z = zPos;
		
		// Ceiling for index 0 and floor for index 1 mean the pair together fire level+2 bullets:
		// level 7 gives 4.5, split as 5 and 4.
		if (wingmanIndex == 0)
			amount = Mathf.CeilToInt((level + 2)*0.5f);
		else if (wingmanIndex == 1)
			amount = Mathf.FloorToInt((level + 2)*0.5f);
		lastTime = Time.time; //重置时间
	}
	void Update () 
	{
		if (!ready && !show)
			return;
		if (!show)
		{
			// Firing pauses here without moving lastTime, so the first volley after the pause can
			// fire at once.
			if (GameController.state == 0)
				return;
			if (StoryControl.dialoguing)
				return;
			if (Time.time - lastTime >= bulletrate2)
			{
				GameController.GetMusic().PlayLayerSound (SoundLayerIndexEnum.SunceWingmanBullet, 2);
				position = myTransform.position;
				position.z = zPos;
				for (int i = 0; i < amount; i++)
				{
					Transform tmpObject = PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
					//..CriticalEnhance

					if (criticalMaxLevel)
					{
						// The scale is taken from the prefab rather than from the spawned
						// instance, so repeated spawns never compound it.
						criticalVec3Scale = bullet1.transform.localScale;
						criticalVec3Scale.x *= criticalScale;
						criticalVec3Scale.y *= criticalScale;
						tmpObject.localScale = criticalVec3Scale;
					}
					Bullet bTmp = tmpObject.GetComponent<Bullet>();
					bTmp.init( attr.atkValue2, attr.coefficient3_2, attr.atkMin2, bulletspeed2, attr.attack, attr.defendbreak2, Vector3.zero);
					bTmp.playerAttr = attr;
				}
				lastTime = Time.time; //重置时间
			}
		}
		else
		{
			if (Time.time - lastTime >= bulletrate2)
			{
				GameController.GetMusic().PlayLayerSound (SoundLayerIndexEnum.SunceWingmanBullet, 2);
				position = myTransform.position;
				position.z = zPos;
				for (int i = 0; i < amount; i++)
				{
					// Show mode bypasses the pool and passes zero damage values.
					GameObject goTmp = (GameObject)GameObject.Instantiate (bullet1, position, bullet1.transform.rotation);
					Bullet bTmp = goTmp.GetComponent<Bullet>();
					bTmp.init( 0, 0, 0, bulletspeed2, 0, 0, Vector3.zero);
				}
				lastTime = Time.time; //重置时间
			}
		}
	}
}
