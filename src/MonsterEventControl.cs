/*
 * Holds a list of timed monsters and activates each one once its delay has passed since init. In
 * Defend mode, side coroutines also keep adding freshly spawned monsters to that list. PreInit and
 * FinishInit switch every listed monster on and off. init hides them and starts ProcessEvents,
 * which polls the list, freezes the clock while GameController.state is 0, and starts each monster
 * through BossAttribute or PathTo. In Chapter and Boss modes the event ends once the list and this
 * object's children are both empty; it then updates the EventControl tagged "Event" and destroys
 * itself, while in Defend mode it runs until destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterEventControl :MonoBehaviour {
	public BattleEventType eventType;
	public List<TriggerMonster> monsters;
	/// <summary>
	/// Start of the spawn clock; a monster fires once Time.time minus this value reaches its own
	/// delay.
	/// </summary>
	private float time;
	private Transform myTransform;
	/// <summary>
	/// Paused-time accumulator; zero means no pause is in progress, so ProcessEvents uses it both
	/// as a flag and as the shifted clock start.
	/// </summary>
	private float oldTime;

    private DefendDataControl defendControl;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		oldTime = 0f;

        if (Globe.gamemode == GameModeEnum.Defend)
        {
            // Defend mode needs the shared DefendDataControl for HP scaling and for the bossing
            // flag that the spawners below read.
            defendControl = GameObject.FindWithTag("GameController").GetComponent<GameController>().defendControl;
        }
	}
	
	public void PreInit()
	{
		foreach (TriggerMonster monster in monsters)
		{
			monster.monster.SetActive(true);
		}
	}
	
	public void FinishInit()
	{
		foreach (TriggerMonster monster in monsters)
		{
			monster.monster.SetActive(false);
		}
	}
	
	public void init()
	{
		// Records the clock start, so every TriggerMonster.time counts from this call.
		time = Time.time;
		foreach (TriggerMonster monster in monsters)
		{
			monster.monster.SetActive(false);
		}
		
		if (Globe.gamemode == GameModeEnum.Chapter || Globe.gamemode == GameModeEnum.Boss)
		{
			
			// With an empty list in these modes no coroutine starts, so nothing ever destroys this
			// object.
			if (monsters.Count > 0)
			{
				StartCoroutine(ProcessEvents());
			}
			
		}
        else if (Globe.gamemode == GameModeEnum.Defend)
        {
			// Defend mode starts even with an empty list, because its spawners fill the list
			// later.
			StartCoroutine(ProcessEvents());
        }
	}
	
	// 处理事件
	IEnumerator ProcessEvents()
	{
		if (Globe.gamemode == GameModeEnum.Chapter || Globe.gamemode == GameModeEnum.Boss)
		{
			while (monsters.Count > 0)
			{
				if (GameController.state == 0)
				{
					// On the first paused pass the accumulator takes the current clock start, and
					// each paused second adds one; after a 3 second pause from time 10 it holds
					// 13.
					if (oldTime == 0)
					{
						oldTime = time;
					}
					yield return new WaitForSeconds(1);
					oldTime++;
				}
				else 
				{
					if (oldTime != 0)
					{
						// On resume the clock start moves forward by the paused seconds, so delays
						// don't run out during a pause; in the example above time becomes 13.
						time = oldTime;
						oldTime = 0;
					}
					for (int i = 0; i < monsters.Count; i++)
					{
						
						TriggerMonster m = monsters[i];
						
						if (Time.time - time >= m.time)
						{
							//Spawn the enemy
							m.monster.SetActive(true);
							if (eventType == BattleEventType.Boss ||
								eventType == BattleEventType.MiddleBoss ||
								eventType == BattleEventType.NoWarningBoss)
							{
								// Boss monsters are shifted 20 units right or 20 units down,
								// according to their show type, before BossAttribute.init runs;
								// NoMove leaves them in place.
								if (m.bossShowType == BossShowType.RightToLeft)
								{
									m.monster.transform.Translate(20, 0, 0);
								}
								else if (m.bossShowType == BossShowType.BottomToTop)
								{
									m.monster.transform.Translate(0, -20, 0);
								}
								else if (m.bossShowType == BossShowType.NoMove)
								{
									
								}
								m.monster.GetComponent<BossAttribute>().init(eventType, m.bossShowType);
							}
							else
							{
                                m.monster.GetComponent<PathTo>().Init();
							}
							// Removing during a forward loop would skip the next entry, so i--
							// makes sure every entry is checked on each pass.
							monsters.Remove(m);
							i--;
						}
					}
					yield return new WaitForSeconds (0.1f);
				}
			}
			// Waits, checking once per second, until this object has no children left.
			while (myTransform.childCount > 0)
			{
				yield return new WaitForSeconds(1);
			}
			// Every event type except MonsterWave clears isBossing on the EventControl and resumes
			// it if it is waiting.
			if (eventType != BattleEventType.MonsterWave)
			{
				EventControl eC = GameObject.FindWithTag("Event").GetComponent<EventControl>();
				if (eC == null)
					eC = GameObject.FindWithTag("Event").GetComponent<EventControl>();
				if (eC != null)
				{
					eC.isBossing = false;
					if (eC.isWaiting)
						eC.ContinueEvent();
				}
			}
			Destroy (this.gameObject);
		}
        else if (Globe.gamemode == GameModeEnum.Defend)
        {
            // The GameObject's name selects the extra spawner that feeds this event; any other
            // name gets only the monsters already listed.
            if (name == "PathDefendEvent")
            {
                StartCoroutine(CreateNormalMonsterInDefend());
            }
            else if (name == "Path1Event")
            {
                StartCoroutine(CreateSpecialMonsterInDefend());
            }
            else if (name == "EventTemplate")
            {
                StartCoroutine(CreateMiddleBossInDefend());
            }
            while (true)
            {
                if (GameController.state == 0)
                {
                    if (oldTime == 0)
                    {
                        oldTime = time;
                    }
                    yield return new WaitForSeconds(1);
                    oldTime++;
                }
                else
                {
                    if (oldTime != 0)
                    {
                        time = oldTime;
                        oldTime = 0;
                    }
                    for (int i = 0; i < monsters.Count; i++)
                    {

                        TriggerMonster m = monsters[i];

                        if (Time.time - time >= m.time)
                        {
                            //Spawn the enemy
                            m.monster.SetActive(true);
                            if (eventType == BattleEventType.Boss ||
                                eventType == BattleEventType.MiddleBoss ||
                                eventType == BattleEventType.NoWarningBoss)
                            {
                                // Setting bossing holds back CreateMiddleBossInDefend for as long
                                // as it stays true.
                                defendControl.bossing = true;
                                m.monster.GetComponent<BossAttribute>().init(eventType, m.bossShowType);
                            }
                            else
                            {
                                m.monster.GetComponent<PathTo>().Init();
                            }
                            monsters.Remove(m);
                            i--;
                        }
                    }

                    // Defend mode polls once per second, so a monster added with time 0 appears
                    // within about a second.
                    yield return new WaitForSeconds(1);

                }
            }
        }
	}

    /// <summary>
    /// Each pass counts one step, waits a second, then spawns four random monsters parented to this
    /// object. They have time 0, so ProcessEvents starts them on its next pass.
    /// </summary>
    IEnumerator CreateNormalMonsterInDefend()
    {
        string[] strName = new string[] {"biaoguai", "dengguai", "guideng" };
        int index = 0;
        int time = 0;
        
        while (true)
        {
            time++;
            // Every addRate passes the base HP is multiplied by dengGuaiAddTimes and the other
            // three HP values are derived again from it; with addRate 30 this happens on passes
            // 30, 60 and 90.
            if ((time % defendControl.addRate) == 0)
            {
                defendControl.dengGuaiHp *= defendControl.dengGuaiAddTimes;
                defendControl.biaoGuaiHP = defendControl.dengGuaiHp * defendControl.biaoGuaiTimes;
                defendControl.guiDengHP = defendControl.dengGuaiHp * defendControl.guiDengTimes;
                defendControl.qianGuiHP = defendControl.dengGuaiHp * defendControl.qianGuiTimes;
            }
            yield return new WaitForSeconds(1);
            for (int i = 0; i < 4; i++)
            {
                index = Random.Range(0, strName.Length);
                GameObject monster = (GameObject)Instantiate(Resources.Load("monster/" + strName[index]));
                PathTo path = monster.GetComponent<PathTo>();
                // The int overload of Random.Range excludes its upper bound, so paths run from
                // "a1" to "a9" and the durations below fall in 3–7, 8–12 or 13–17.
                path.pathName = "a" + Random.Range(1, 10).ToString();
                switch (strName[index])
                {
                    case "biaoguai":
                        path.duration = Random.Range(3, 8);
                        break;
                    case "dengguai":
                        path.duration = Random.Range(8, 13);
                        break;
                    case "guideng":
                        path.duration = Random.Range(13, 18);
                        break;
                    default:
                        break;
                }

                
                path.waitTime = 0;
                monster.transform.parent = myTransform;
                TriggerMonster tM = new TriggerMonster();
                tM.time = 0;
                tM.monster = monster;
                tM.bossShowType = BossShowType.RightToLeft;
                monsters.Add(tM);
            }
        }
    }


    /// <summary>
    /// Every 15 seconds adds one of four special monsters on path "b1" or "b2" with a fixed
    /// duration of 5.
    /// </summary>
    IEnumerator CreateSpecialMonsterInDefend()
    {
        string[] strName = new string[] { "biaoguaiSpec", "dengguaiSpec", "guidengSpec", "qiangui"};
        int index = 0;
        while (true)
        {
            yield return new WaitForSeconds(15);
            index = Random.Range(0, strName.Length);
            GameObject monster = (GameObject)Instantiate(Resources.Load("monster/" + strName[index]));
            PathTo path = monster.GetComponent<PathTo>();
            path.pathName = "b" + Random.Range(1, 3).ToString();
            path.duration = 5;
            path.waitTime = 0;
            monster.transform.parent = myTransform;
            TriggerMonster tM = new TriggerMonster();
            tM.time = 0;
            tM.monster = monster;
            tM.bossShowType = BossShowType.RightToLeft;
            monsters.Add(tM);
        }
    }

    /// <summary>
    /// After an initial 360 second delay, each cycle waits 59 seconds, then waits further while
    /// bossing is set, then spawns a random middle boss at x 12.
    /// </summary>
    IEnumerator CreateMiddleBossInDefend()
    {
        yield return new WaitForSeconds(360);

        string[] strName = new string[] { "Biaojiang", "Daojiang", "Dunjiang", "Gongjiang", "Nvjiang", "Paojiang", "Qiangjiang", "Qianjiang", "Shanjiang", "Yaodao", "Yaoling" };
        int index = 0;
        Vector3 pos = new Vector3(12f, 0, 0);
        while(true)
        {
            yield return new WaitForSeconds(59);
            while (defendControl.bossing)
            {
                yield return new WaitForSeconds(1f);
            }
            index = Random.Range(0, strName.Length);
            GameObject boss = (GameObject)Instantiate(Resources.Load("boss/middle boss/" + strName[index] + "_easy"), pos, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
            // BossMove is set up after a half-second wait, and the boss is queued half a second
            // later with time 0, so ProcessEvents starts it on its next pass.
            BossMove bm = boss.GetComponent<BossMove>();
            bm.speed = 0.3f;
            bm.moveLine = true;
            boss.transform.parent = myTransform;
            yield return new WaitForSeconds(0.5f);
            TriggerMonster tM = new TriggerMonster();
            tM.time = 0;
            tM.monster = boss;
            tM.bossShowType = BossShowType.RightToLeft;
            monsters.Add(tM);
        }
    }
}
