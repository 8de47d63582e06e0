/*
 * Drives the Zhugeliang wingman's lasers, which lock onto enemies for one second and then retract,
 * with one to three beams depending on skill 2's level. init loads the beam prefab, creates amount
 * beams as inactive children of the wingman and attaches each one to a target from FindDest, or to
 * destTransform in show mode. Update alternates between waiting bulletrate2 seconds and a
 * one-second firing phase, and picks targets again at each shot. FindDest and Callback show the
 * head sprite while some target is set, and OnDisable hides the beams and the head.
 */
using System;
using UnityEngine;

/// <summary>
/// 诸葛亮僚机射击.
/// </summary>
public class WingmanZhugeliangShoot : PlayerShoot
{
	private GameObject bullet1;

	//激光物体数组
	private GameObject[] obj;

	//射击的时间
	private float shootTime;

	//持续锁定的时间
	private float holdTime;

	//激光对象数组
	private LaserToTargetBullet[] laser;
	
	//自动射击间隔
	private float bulletrate2;
	
	
	//数量
	private int amount;
	
	//目标组
	private Attribute[] destAttr;
	
	//锁定目标位置
	public Transform[] destTransform;
	
	//游戏控制
	private GameController control;
	
	//射击段。主要分射击和缩回，射击时间长，缩回时间短
	private bool shootting;
	
	//中间头部组件
	public SpriteRenderer renderHead;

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
			GeneralsModel data = GameConfig.dicGeneralsConf[2];
			
			bulletrate2 = data.bulletrate2;
			level = 10;
		}
		else
		{
			// The last two digits of skillID2 give the wingman skill level.
			int id = int.Parse(attr.skillID2);
			level = id % 100;
			control = GameObject.FindWithTag("GameController").GetComponent<GameController>();

			bulletrate2 = attr.bulletrate2;
		}

		//如果在极限状态中
		if (this.criticalMaxLevel)
		{
			level = 10;

			bulletrate2 *= this.criticalRate;
		}		
		
		// Levels 1–3, 4–6, 7–9 and 10 give 1 and 2 beams of the S prefab, then 2 and 3 beams of
		// the M prefab.
		switch (level)
		{
		case 1:
		case 2:
		case 3:
			bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhugeliang/stormZhugeliangS");
			
			amount = 1;
			break;
		case 4:
		case 5:
		case 6:
			bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhugeliang/stormZhugeliangS");
			
			amount = 2;
			break;
		case 7:
		case 8:
		case 9:
			bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhugeliang/stormZhugeliangM");
			
			amount = 2;
			break;
		case 10:
			bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhugeliang/stormZhugeliangM");
			
			amount = 3;
			break;
		}
		
		Vector3 pos = bullet1.transform.position;
		obj = new GameObject[amount];
		laser = new LaserToTargetBullet[amount];
		destAttr = new Attribute[amount];
		
		//如果不是示例
		if (!show)
		{
			FindDest();
		}

		// The head is hidden after FindDest, so it starts hidden even when targets were found,
		// until FindDest finds one again at the next shot.
		this.renderHead.enabled = false;
		
		//设置为未射击
		shootting = false;

		for (int i = 0; i < amount; i++)
		{
			obj[i] = (GameObject)Instantiate(bullet1, pos, Quaternion.identity);
			laser[i] = obj[i].GetComponent<LaserToTargetBullet>();

			if (!show)
			{
				if (this.criticalMaxLevel)
				{
					// The critical state scales only the beam speed here; the interval was already
					// scaled above.
					laser[i].init(
						attr.atkValue2, attr.coefficient3_2, attr.atkMin2, attr.bulletspeed2 * criticalSpeed, 
						attr.attack, attr.defendbreak2, Vector3.zero);
				}
				else
				{
					laser[i].init(
						attr.atkValue2, attr.coefficient3_2, attr.atkMin2, attr.bulletspeed2, 
						attr.attack, attr.defendbreak2, Vector3.zero);
				}

				laser[i].show = false;

				laser[i].Attach(myTransform, destAttr[i], this);
			}
			else
			{
				laser[i].init(0, 0, 0, 0, 0, 0, Vector3.zero);
				laser[i].show = true;
				
				// Show mode needs destTransform to hold at least amount entries, assigned on the
				// component.
				laser[i].AttachShow(myTransform, destTransform[i]);
			}
			
			laser[i].playerAttr = attr;

			// Beams are parented to the wingman so they move with it, and they stay inactive until
			// the first shot.
			obj[i].transform.parent = myTransform;
			obj[i].SetActive(false);
			
			//播放特效
			obj[i].GetComponent<FrameAnimation2>().init(wingmanIndex);
		}
		
		shootTime = Time.time;
	}
	
	/// <summary>
	/// 查找目标
	/// </summary>
	private void FindDest()
	{
		int num = control.listEnemy.Count;
		
		//如果敌人数量为0，直接退出
		if (num == 0)
		{
			// With no enemies, destAttr keeps the targets from the previous search.
			return;
		}
		
		int index = 0;
		
		for (int i = destAttr.Length - 1; i >= 0; i--)
		{
			// Each wingman takes its own run of enemies, clamped to the last one. E.g. wingman 1
			// with 2 beams and 3 enemies: i 1 gives 3, clamped to 2, and i 0 gives 2, so both
			// beams aim at enemy 2.
			index = wingmanIndex * amount + i;
			
			//如果角标大于，用数量的最后一个来代替
			if (index >= num)
			{
				index = num - 1;
			}
			
			destAttr[i] = control.listEnemy[index];
			
			//如果为空，删除记录
			if (destAttr[i] == null)
			{
				// A null entry is removed from the enemy list, while destAttr[i] stays null for
				// this round.
				control.listEnemy.RemoveAt(index);
			}
			else
			{
				this.renderHead.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// 回调，按目标刷新头部显示
	/// </summary>
	public override void Callback()
	{
		// The head stays visible while any beam has a target.
		for (int i = destAttr.Length - 1; i >= 0; i--)
		{
			if (destAttr[i] != null)
			{
				this.renderHead.enabled = true;
				return;
			}
		}
		
		this.renderHead.enabled = false;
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

			//如果不是射击状态
			if (!shootting)
			{
				//如果到了射击时间
				if ((Time.time - shootTime) >= bulletrate2)
				{
					GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhugeliangWingmanBullet, 1);
				
					FindDest();
					
					//循环告诉激光目标对象，然后激活
					for (int i = 0; i < amount; i++)
					{
						laser[i].Attach(myTransform, destAttr[i], this);
						
						if (!obj[i].activeSelf)
						{
							obj[i].SetActive(true);
						}
					}

					// holdTime times the one-second firing phase, and shootTime is restarted again
					// on retraction, so a full cycle lasts bulletrate2 plus one second.
					shootTime = Time.time;
					holdTime = shootTime;
					shootting = true;
				}
			}
			else if ((Time.time - holdTime) >= 1)	//经过1秒后回到收起状态
			{
				this.renderHead.enabled = false;

				for (int i = 0; i < amount; i++)
				{
					obj[i].SetActive(false);
				}
				
				shootting = false;

				shootTime = Time.time;
			}
		}
		else if (!shootting)
		{
			//如果到了射击时间
			if ((Time.time - shootTime) >= bulletrate2)
			{
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhugeliangWingmanBullet, 1);
				
				this.renderHead.enabled = true;
				
				//循环告诉激光目标对象，然后激活
				for (int i = 0; i < amount; i++)
				{
					laser[i].AttachShow(myTransform, destTransform[i]);
					
					if (!obj[i].activeSelf)
					{
						obj[i].SetActive(true);
					}
				}
				
				shootTime = Time.time;
				holdTime = shootTime;
				shootting = true;
			}
		}
		else if ((Time.time - holdTime) >= 1)	//经过1秒后回到收起状态
		{
			this.renderHead.enabled = false;
			
			for (int i = 0; i < amount; i++)
			{
				obj[i].SetActive(false);
			}
			
			shootting = false;
			
			shootTime = Time.time;
		}
	}
	
	private void OnDisable()
	{
		// Entries are checked for null, so beams that were already destroyed are skipped.
		for (int i = 0; i < amount; i++)
		{
			if (obj[i] != null)
			{
				obj[i].SetActive(false);
			}
		}
		
		this.renderHead.enabled = false;
	}
}
