/*
 * Fires volleys of mirrored bullet pairs from two muzzles every bulletrate seconds, and the fan
 * angle sweeps back and forth between volleys. init reads rate, speed and level from config in
 * show mode, or from the player's attributes otherwise, applies the critical boosts, sizes the
 * pair arrays and computes the first directions. Update then spawns a volley, moves curOffsetAngle
 * and recomputes the directions through CalculateSpeed. Live play waits on game state, dialogue
 * and skill casting.
 */
using UnityEngine;
using PathologicalGames;

public class ZhouyuShoot : PlayerShoot {

	public Transform[] shootPosition;

	GameObject bullet1;

	float zPos;
	Vector3[] offsetVec;
	Vector3[] offsetSpeed;
	float lastTime;

	float anglePerS;
	float curOffsetAngle;
	float totalOffsetAngle;
	float startAngle;
	float paddingAngle;
	bool rotateDown;
	float rad;
	float cos;
	float sin;
	int len;

	float bulletrate;
	float bulletspeed;

	Transform obj;
	Bullet bTmp;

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
			GeneralsModel tmpModel = GameConfig.dicGeneralsConf[7];
			bulletrate = tmpModel.bulletrate;
			bulletspeed = tmpModel.bulletspeed;
			level = 10;
		}
		else
		{
			// The level is the last two digits of skillID1, so 10305 gives 5.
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
		bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhouyu/zhouyu");
		zPos = bullet1.transform.position.z;

		anglePerS = 180;
		curOffsetAngle = 0;
		totalOffsetAngle = -40;
		// startAngle works out to 4 degrees, the base spread of the innermost pair.
		startAngle = -totalOffsetAngle * 0.1f;
		paddingAngle = 5;
		rotateDown = true;
		// The level sets how many bullets each volley fires: 2, 4, 6 or 8, always in mirrored
		// pairs.
		switch (level)
		{
		case 1:
		case 2:
		case 3:
			offsetVec = new Vector3[2];
			break;
		case 4:
		case 5:
		case 6:
			offsetVec = new Vector3[4];
			break;
		case 7:
		case 8:
		case 9:
			offsetVec = new Vector3[6];
			break;
		case 10:
			offsetVec = new Vector3[8];
			break;
		}
		offsetSpeed = new Vector3[offsetVec.Length];
		len = offsetSpeed.Length;
		CalculateSpeed();
		lastTime = Time.time;
	}

	/// <summary>
	/// Each pair i, i+1 gets unit directions at ±(startAngle + 5i + curOffsetAngle) degrees, which
	/// are also used as spawn offsets from the muzzles. For example, i = 2 with an offset of 0
	/// gives ±14°.
	/// </summary>
	void CalculateSpeed()
	{
		for (int i = 0; i < len; i += 2)
		{
			rad = Mathf.Deg2Rad * (startAngle + i * paddingAngle + curOffsetAngle);
			cos = Mathf.Cos(rad);
			sin = Mathf.Sin(rad);
			offsetSpeed[i] = new Vector3(cos, sin, 0);
			offsetVec[i] = offsetSpeed[i];
            // len is even, so i+1 stays within the array.
            offsetSpeed[i+1] = new Vector3(cos, -sin, 0);
            offsetVec[i+1] = offsetSpeed[i+1];
		}
	}

	// Update is called once per frame
	void Update () {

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
				for (int i = 0; i < len; ++i)
				{
					// Even indices leave from muzzle 0 and their mirrored partners from muzzle 1.
					if (i % 2 == 0)
					{
						position = shootPosition[0].position + offsetVec[i];
					}
					else
					{
						position = shootPosition[1].position + offsetVec[i];
					}
					position.z = zPos;
					// Live bullets come from the Container pool and carry the player's damage
					// values.
					obj = PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
					if(criticalMaxLevel)
					{
						criticalVec3Scale = bullet1.transform.localScale;
						criticalVec3Scale.x *= criticalScale;
						criticalVec3Scale.y *= criticalScale;
						obj.localScale = criticalVec3Scale;
					}
					
					bTmp = obj.GetComponent<Bullet>();
					bTmp.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetSpeed[i]);
					bTmp.playerAttr = attr;
				}
				// curOffsetAngle sweeps from 0 to -40 and back, clamped at each end.
				if (rotateDown)
				{
					// The sweep step uses the time since the last volley, so it turns 180 degrees
					// a second whatever the frame rate.
					curOffsetAngle -= anglePerS * (Time.time - lastTime);
					if (curOffsetAngle <= totalOffsetAngle)
					{
						curOffsetAngle = totalOffsetAngle;
						rotateDown = false;
					}
				}
				else
				{
					curOffsetAngle += anglePerS * (Time.time - lastTime);
					if (curOffsetAngle >= 0)
					{
						curOffsetAngle = 0;
						rotateDown = true;
					}
				}
				CalculateSpeed();
				// lastTime is reset only after the sweep has used it as the step length.
				lastTime = Time.time;
			}
		}
	    else
	    {
		    // Preview mode plays the shot sound, spawns with Instantiate and passes zero damage
		    // values, but sweeps the fan the same way.
		    if (Time.time - lastTime >= bulletrate)
		    {
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhouyuMainBullet, 0);
			    for (int i = 0; i < len; ++i)
			    {
				    if (i % 2 == 0)
				    {
					    position = shootPosition[0].position + offsetVec[i];
				    }
				    else
				    {
					    position = shootPosition[1].position + offsetVec[i];
				    }
				    position.z = zPos;
				    obj = Instantiate(bullet1.transform, position, bullet1.transform.rotation) as Transform;
				    bTmp = obj.GetComponent<Bullet>();
				    bTmp.init(0, 0, 0, bulletspeed, 0, 0, offsetSpeed[i]);
				    bTmp.playerAttr = attr;
			    }
			    if (rotateDown)
				{
					curOffsetAngle -= anglePerS * (Time.time - lastTime);
					if (curOffsetAngle <= totalOffsetAngle)
					{
						curOffsetAngle = totalOffsetAngle;
						rotateDown = false;
					}
				}
				else
				{
					curOffsetAngle += anglePerS * (Time.time - lastTime);
					if (curOffsetAngle >= 0)
					{
						curOffsetAngle = 0;
						rotateDown = true;
					}
				}
				CalculateSpeed();
			    lastTime = Time.time;
		    }
	    }
	}
	
}
