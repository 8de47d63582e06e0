/*
 * Handles the player's hit box and the timed critical buff. CriticalGet spends one wakan to start
 * the buff on both player attributes, scales their atkReduceByDef, speeds up the map and records
 * the start time in control. Update ends the buff after criticalTime and undoes each step.
 * OnTriggerEnter takes HP for enemy and follow bullets. init must run before any of this works.
 */
using UnityEngine;

public class TriggerPlayer : MonoBehaviour {

	public PlayerAttribute attr;
	WakanControl wakanC;
	GameController control;

	float criticalTime;

	bool ready;

	BgMoveManager mapScript;

	/// <summary>
	/// Runs only once because of ready. Until it runs, control is null, so the critical timer and
	/// hits do nothing.
	/// </summary>
	public void init()
	{
		if (ready)
		{
			return;
		}
		
		attr = transform.parent.GetComponent<PlayerAttribute>();
		wakanC = GameObject.FindWithTag("WakanUI").GetComponent<WakanControl>();
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		float totalMagicTime = UserData.GetMagicValue(MagicTypeEnum.CriticalAddTime);
		if (control.temporaryCriticalTime)
		{
			totalMagicTime += 5;
		}
		// With a Globe.criticalTime of 10 and a magic bonus of 2, the temporary flag brings the
		// buff to 17 s.
		criticalTime = Globe.criticalTime + totalMagicTime;
        ready = true; 
	}

	void Update()
	{
		// Frames before init are skipped, as hits are.
		if (control == null) return;
		if (control.criticalBuff)
		{
			if (Time.time - control.criticalBuffTime >= criticalTime)
			{
				control.playerAttr.DisableCritical();
				control.viceplayerAttr.DisableCritical();
				control.criticalBuff = false;
				if (mapScript == null)
				{
					mapScript = GameObject.FindWithTag("Map").GetComponent<BgMoveManager>();
				}
				mapScript.SpeedDown();

                float criticalAtkRe = UserData.GetMagicValue(MagicTypeEnum.CriticalAtkReduce);
                if (criticalAtkRe > 0)
                {
                    // Divides out the factor that CriticalGet multiplied in, so the two must use
                    // the same values. For example, with 0.2 a factor of 0.8 returns to 1.
                    control.playerAttr.atkReduceByDef /= (1 - criticalAtkRe);
                    control.viceplayerAttr.atkReduceByDef /= (1 - criticalAtkRe);
                }

				if (control.temporaryHurtReduce)
				{
					control.playerAttr.atkReduceByDef /= 0.5f;
					control.viceplayerAttr.atkReduceByDef /= 0.5f;
				}
			}
		}
	}

	public void CriticalGet()
	{
		// Does nothing while a critical is already running or when no wakan is left to spend.
		if (control.criticalBuff)
		{
			return;
		}
		if (wakanC.curWakanCount < 1)
		{
			return;
		}
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Critical, 0);

        float criticalAtkRe = UserData.GetMagicValue(MagicTypeEnum.CriticalAtkReduce);
        if (criticalAtkRe > 0)
        {
            control.playerAttr.atkReduceByDef *= (1 - criticalAtkRe);
            control.viceplayerAttr.atkReduceByDef *= (1 - criticalAtkRe);
        }
		if (control.temporaryHurtReduce)
		{
			control.playerAttr.atkReduceByDef *= 0.5f;
			control.viceplayerAttr.atkReduceByDef *= 0.5f;
		}


		control.criticalBuff = true;
		control.criticalBuffTime = Time.time;
		control.criticalEffectNu.SetActive(true);
		control.playerAttr.EnableCritical();
		control.viceplayerAttr.EnableCritical();

		if (mapScript == null)
		{
			mapScript = GameObject.FindWithTag("Map").GetComponent<BgMoveManager>();
		}
		mapScript.SpeedUp();
		wakanC.AddjustWakanCount(-1);
		wakanC.CriticalGet();

		if (GameController.finalBoss)
		{
			GameController.criticalTimes++;
		}

		UserData.EnterCritical();
	}

	void OnTriggerEnter(Collider other)
	{
		if (control == null)
		{
			return;
		}
		if (other.tag == "EnemyBullet" || other.tag == "FollowBullet")
		{
			Bullet bullet = other.gameObject.GetComponent<Bullet>();
			// Damage is attack times the defence factor plus coefficient3, never below atkMin. For
			// example, 100 × 0.5 + 0 with a minimum of 60 gives 60.
			float value = Mathf.Max(bullet.atkValue * attr.atkReduceByDef + bullet.coefficient3, bullet.atkMin);
			attr.AddjustHP(-value);
			Destroy(other.gameObject);
		}
	}
}
