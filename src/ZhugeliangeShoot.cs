/*
 * Fires a centre bullet from muzzle 0 every bulletrate seconds. When the level allows two sizes,
 * it also fires a pair of smaller side bullets from muzzles 1 and 2, tilted by ±angle. init picks
 * rate, speed and level from config in show mode or from the player's attributes otherwise,
 * applies the critical boosts and builds the size table. Update spawns the volleys: live play
 * waits on game state, dialogue and skill casting and draws from the pool, while show mode plays a
 * sound and spawns copies that deal no damage.
 */
using UnityEngine;
using PathologicalGames;

public class ZhugeliangeShoot : PlayerShoot
{

	/// <summary>
	/// The tilt, in degrees, of the two side shots; it is used only from level 7.
	/// </summary>
	public float angle;
	public Transform[] shootPosition;

	GameObject bullet1;
	float rad;
	Vector2 offset;
	float lastTime;

	Vector3 offsetVec;
	Vector3 angleUp;
	Vector3 angleDown;

	float[] scale;

	float bulletrate;
	float bulletspeed;

	Transform obj;
	Bullet bTmp;
	Vector3 tmpScale;

	float posZ;

	public override void init()
	{
		if (ready)
		{
			return;
		}
		base.init();
		int level;
		if(show)
		{
			GeneralsModel tmpModel = GameConfig.dicGeneralsConf[2];
			bulletrate = tmpModel.bulletrate;
			bulletspeed = tmpModel.bulletspeed;
			level = 10;
		}
		else
		{
			// The level is skillID1 modulo 100, so 207 gives 7.
			int skillID = int.Parse(attr.skillID1);
			level = skillID % 100;
			bulletrate = attr.bulletrate;
			bulletspeed = attr.bulletspeed;
		}

		if(criticalMaxLevel)
		{
			level = 10;
			bulletrate *= criticalRate;
			bulletspeed *= criticalSpeed;
		}
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhugeliang/zhugeliang");
		posZ = bullet1.transform.position.z;

		float sizeMin = 0.5f;
		float sizeMid = 0.7f;
		float sizeMax = 1;

		// The level sets the bullet sizes: one centre shot that grows from 0.5 to 1, and from
		// level 7 a second size used for the two angled side shots.
		switch (level)
		{
		case 1:
		case 2:
			scale = new float[1] { sizeMin };
			break;
		case 3:
		case 4:
			scale = new float[1] { sizeMid };
			break;
		case 5:
		case 6:
			scale = new float[1] { sizeMax };
			break;
		case 7:
		case 8:
			scale = new float[2] { sizeMax, sizeMin };
			break;
		case 9:
		case 10:
			scale = new float[2] { sizeMax, sizeMid };
			break;
		}

		// The side-shot direction and rotations are set only when side shots exist, and are read
		// only in that case.
		if (scale.Length > 1)
		{
			rad = Mathf.Deg2Rad * angle;
			offset = new Vector2();
			// For example, an angle of 30 gives the direction (0.87, 0.5).
			offset.x = Mathf.Cos(rad);
			offset.y = Mathf.Sin(rad);
			angleUp = new Vector3(0, 0, angle);
			angleDown = new Vector3(0, 0, -angle);
		}

		offsetVec = new Vector3(1, 0, 0);
		lastTime = Time.time;
	}

	// Update is called once per frame
	void Update()
	{

		if (!ready && !show)
		{
			return;
		}
		if (!show)
		{
			if (GameController.state == 0)
			{
				return;
			}
			if (StoryControl.dialoguing)
			{
				return;
			}
			if (attr.isCastingSkill && !attr.canShoot)
			{
				return;
			}

			if (Time.time - lastTime >= bulletrate)
			{
				// offsetVec is reset for each volley because the side shots overwrite it.
				offsetVec.x = 1;
				offsetVec.y = 0;
				position = shootPosition[0].position;
				position.z = posZ;
				// A pooled bullet may be reused, so its scale and init are set again every time.
				obj = PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
				tmpScale = bullet1.transform.localScale;
				// The size multiplies the prefab's own x and y, then the critical factor. For
				// example, a prefab scale of 2 at sizeMid gives 1.4.
				tmpScale.x *= scale[0];
				tmpScale.y *= scale[0];
				if(criticalMaxLevel)
				{
					tmpScale.x *= criticalScale;
					tmpScale.y *= criticalScale;
				}
				obj.localScale = tmpScale;
				bTmp = obj.GetComponent<Bullet>();
				bTmp.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetVec);
				bTmp.playerAttr = attr;

				if (scale.Length > 1)
				{
					offsetVec.x = offset.x;
					// Muzzle 1 gets the shot with negative y and rotation -angle; muzzle 2 below
					// gets its mirror.
					offsetVec.y = -offset.y;
					position = shootPosition[1].position;
					position.z = posZ;
					obj = PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
					obj.eulerAngles = angleDown;
					tmpScale = bullet1.transform.localScale;
					tmpScale.x *= scale[1];
					tmpScale.y *= scale[1];
					if(criticalMaxLevel)
					{
						tmpScale.x *= criticalScale;
						tmpScale.y *= criticalScale;
					}
					obj.localScale = tmpScale;
					bTmp = obj.GetComponent<Bullet>();
					bTmp.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetVec);
					bTmp.playerAttr = attr;
					offsetVec.y = offset.y;

					position = shootPosition[2].position;
					position.z = posZ;
					obj = PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
					obj.eulerAngles = angleUp;
					tmpScale = bullet1.transform.localScale;
					tmpScale.x *= scale[1];
					tmpScale.y *= scale[1];
					if(criticalMaxLevel)
					{
						tmpScale.x *= criticalScale;
						tmpScale.y *= criticalScale;
					}
					obj.localScale = tmpScale;
					bTmp = obj.GetComponent<Bullet>();
					bTmp.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetVec);
					bTmp.playerAttr = attr;
				}
				// lastTime resets only when a volley fires, so volleys are never closer than
				// bulletrate.
				lastTime = Time.time;
			}
		}
		else
		{
			// The preview branch plays the sound, instantiates instead of pooling, passes zero
			// damage and skips the critical scale.
			if (Time.time - lastTime >= bulletrate)
			{
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhugeliangMainBullet, 0);
				offsetVec.x = 1;
				offsetVec.y = 0;
				position = shootPosition[0].position;
				position.z = posZ;
				obj = Instantiate(bullet1.transform, position, bullet1.transform.rotation) as Transform;
				// Here the scale starts from the new object's own scale, which matches the
				// prefab's scale straight after Instantiate.
				tmpScale = obj.transform.localScale;
				tmpScale.x *= scale[0];
				tmpScale.y *= scale[0];
				obj.transform.localScale = tmpScale;
				bTmp = obj.GetComponent<Bullet>();
				bTmp.init(0, 0, 0, bulletspeed, 0, 0, offsetVec);
				bTmp.playerAttr = attr;

				if (scale.Length > 1)
				{
					offsetVec.x = offset.x;
					offsetVec.y = -offset.y;
					position = shootPosition[1].position;
					position.z = posZ;
					obj = Instantiate(bullet1.transform, position, bullet1.transform.rotation) as Transform;
					obj.transform.eulerAngles = angleDown;
					tmpScale = obj.transform.localScale;
					tmpScale.x *= scale[1];
					tmpScale.y *= scale[1];
					obj.transform.localScale = tmpScale;
					bTmp = obj.GetComponent<Bullet>();
					bTmp.init(0, 0, 0, bulletspeed, 0, 0, offsetVec);
					bTmp.playerAttr = attr;
					offsetVec.y = offset.y;

					position = shootPosition[2].position;
					position.z = posZ;
					obj = Instantiate(bullet1.transform, position, bullet1.transform.rotation) as Transform;
					obj.transform.eulerAngles = angleUp;
					tmpScale = obj.transform.localScale;
					tmpScale.x *= scale[1];
					tmpScale.y *= scale[1];
					obj.transform.localScale = tmpScale;
					bTmp = obj.GetComponent<Bullet>();
					bTmp.init(0, 0, 0, bulletspeed, 0, 0, offsetVec);
					bTmp.playerAttr = attr;
				}
				lastTime = Time.time;
			}
		}
	}
}
