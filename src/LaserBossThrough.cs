/*
 * Fixed boss laser that drains player HP while touching the player mesh. It hides itself when
 * GameController.state is 0 or the boss's defendBreak is set.
 */
using UnityEngine;

public class LaserBossThrough : Bullet {
	
	private Vector3 hurtPos;
	private GameController control;
	
	private BossAttribute attr;
	
	void Start()
	{
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		if(attr==null)
		attr = GameObject.FindWithTag("Boss").GetComponent<BossAttribute>();
	}
	
	public override void init (float pAtkValue,float pCoefficient3,float pAtkMin,float pspeed,float patk,float pDB, Vector3 pDir)
	{
		base.init (pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB, pDir);
	}
	
	void OnEnable()
	{
		#region 加载所在对象上无脚本挂载时解决对象已经释放却调用到激光占用严重
		// OnEnable runs before Start on the first activation, so the boss lookup is done here as
		// well.
		if(attr==null)
		attr = GameObject.FindWithTag("Boss").GetComponent<BossAttribute>();

		// Two boss images also play a layer sound each time the laser is activated.
		if(attr.bossImage=="caocao"||attr.bossImage=="zhanghe")
		{
			GameController.GetMusic().PlayLayerSound(32,2);
		}
		#endregion

	}
	
	void Update()
	{
		if(GameController.state == 0)
		{
			gameObject.SetActive(false);
		}
		
		if(attr.defendBreak)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnTriggerStay(Collider other) 
	{
		if(other.tag == "PlayerMesh" )
		{
			float hurt=Mathf.Max(atkValue * control.curPlayerAttr.atkReduceByDef  + coefficient3, atkMin);
			control.curPlayerAttr.AddjustHP(-hurt*Time.fixedDeltaTime);
		}
	}
}
