/*
 * Flies along pDir and, every interval seconds, spawns breakAmount copies of breakBullet spread
 * evenly around a full circle. This repeats breakTimes times, and then the bullet removes itself.
 * Each copy comes from the Container pool when that pool exists and is instantiated otherwise; it
 * is then given this bullet's stats and playerAttr. The Break coroutine is started either by init,
 * when breakBullet is set in the inspector, or by SetParas.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class RotateBreakBullet : Bullet
{
	public GameObject breakBullet;
	public int breakAmount;
	public int breakTimes;
	public float interval;
	private float angle;
	private Transform myTransform;
	public float afterBreakSpeed;//分离后速度
	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{
		pDir.z=0f;
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
		rigidbody.velocity = pDir * speed;
		myTransform = transform;
		if(breakBullet != null)
		{
			// This is the spacing in radians; breakAmount 8 gives 45 degrees between copies.
			angle = Mathf.PI*2.0f/breakAmount;
			StartCoroutine(Break());
		}
	}
	
	public void SetParas(GameObject pBullet,int amount,int times,float pinterval)
	{
		breakBullet = pBullet;
		breakAmount = amount;
		breakTimes = times;
		interval = pinterval;
		angle = Mathf.PI*2.0f/breakAmount;
		StartCoroutine(Break());
	}
	
	IEnumerator Break()
	{
		Vector3 dir = new Vector3();
		int times=0;
		Vector3 eulerAngle = new Vector3(); //预生成欧拉角
		while(true)
		{
			yield return new WaitForSeconds(interval);
			float useAngle= myTransform.eulerAngles.z;
			for(int i=0;i<breakAmount;i++)//分裂数量
			{
				// Spokes are counted from angle 0, so the pattern ignores the bullet's own
				// rotation.
				useAngle = i*angle;
				dir.x=Mathf.Cos(useAngle);
				dir.y= Mathf.Sin(useAngle);
				eulerAngle.z = useAngle*Mathf.Rad2Deg;
				Transform go;
				if(PoolManager.Pools.ContainsKey("Container"))
				{
					go = PoolManager.Pools["Container"].Spawn(breakBullet.transform,myTransform.position,breakBullet.transform.rotation);
				}
				else
				{
					go = (Transform)Instantiate(breakBullet.transform,myTransform.position,breakBullet.transform.rotation);
				}
				go.eulerAngles = eulerAngle;
				Bullet bTmp = go.GetComponent<Bullet>();
				// A positive afterBreakSpeed replaces the parent's speed for the copies.
				if(afterBreakSpeed>0)
				{
					bTmp.init(atkValue,coefficient3,atkMin,afterBreakSpeed,atk,defendbreak,dir);
				}
				else
				{
					bTmp.init(atkValue,coefficient3,atkMin,speed,atk,defendbreak,dir);
				}
				bTmp.playerAttr = playerAttr;
			}
			times++;
			// The count is checked after each burst, so breakTimes 0 still fires one burst.
			if(times>=breakTimes)
			{
				break;
			}
		}
		
		// Without playerAttr the bullet is destroyed. With one, it returns to the pool when that
		// pool exists.
		if(playerAttr == null)
		{
			Destroy(gameObject);
		}
		else if(PoolManager.Pools.ContainsKey("Container"))
		{
			PoolManager.Pools["Container"].Despawn(transform);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	
}
