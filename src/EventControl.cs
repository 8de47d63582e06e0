/*
 * Drives a battle's timeline of TriggerEvents. After Start fixes the difficulty, StartInit
 * activates and pre-initialises each event object one per frame, and ReadyTime finishes and hides
 * them a second later, sets GameController.ready and, outside Defend mode, waits three more
 * seconds. ProcessEvents then polls every 0.1 seconds and fires each event once its time has
 * passed on a clock that leaves out pauses and boss stops. A boss or stopTimeLine event ends the
 * coroutine until ContinueEvent restarts it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventControl : MonoBehaviour {

    /// <summary>
    /// Copied to Globe.CurChapterLevel, which selects the store column in drop tables; must be 0 to
    /// 3.
    /// </summary>
    public int difficult;

    public List<TriggerEvent> events;

    private float time;

    /// <summary>
    /// Seconds the timeline has spent stopped for bosses, subtracted from elapsed time.
    /// </summary>
    private float waitTime;

    private float leaveTime;

    private GameObject curBG;

    private GameObject BossUI;

    [System.NonSerialized]
    public bool isBossing = false;

    [System.NonSerialized]
    public bool isWaiting = false;

    private List<MonsterEventControl> listMonster;

    /// <summary>
    /// Pause bookkeeping for ProcessEvents; 0 means not paused.
    /// </summary>
    private float oldTime;

	void Start () 
    {
        if (difficult < 0 || difficult > 3)
        {
            throw new UnityException("difficult战役的难度  0~3表示普通/困难/修罗/天魔");
        }

        BossUI = GameObject.Find("BossUI");
        if (BossUI != null)
        {
            BossUI.transform.localPosition = new Vector3(1.06f, 0.9f, 0f);
        }

        Globe.CurChapterLevel = difficult;
        waitTime = 0f;
        leaveTime = 0f;
        oldTime = 0f;
        curBG = GameObject.FindWithTag("Map");
        StartCoroutine(StartInit());
	}

    IEnumerator StartInit()
    {
        listMonster = new List<MonsterEventControl>();
        foreach (TriggerEvent e in events)
        {
            e.triggerEvent.SetActive(true);

            MonsterEventControl monsterControl = e.triggerEvent.GetComponent<MonsterEventControl>();
            monsterControl.PreInit();
            listMonster.Add(monsterControl);

            // One event per frame.
            yield return 0;
        }
        StartCoroutine(ReadyTime());
    }

    IEnumerator ReadyTime()
    {
        yield return new WaitForSeconds(1f);
        foreach (MonsterEventControl mC in listMonster)
        {
            mC.FinishInit();
            // Each event object stays hidden until its time comes.
            mC.gameObject.SetActive(false);
            yield return 0;
        }
        listMonster.Clear();
        listMonster = null;
        GameController.ready = true;
        
        if (Globe.gamemode != GameModeEnum.Defend)
        {
            yield return new WaitForSeconds(3f);
        }
        
        AfterReady();
    }

    private void AfterReady()
    {
        time = Time.time;
        StartCoroutine(ProcessEvents());
    }

    IEnumerator ProcessEvents()
    {
        while (events.Count > 0)
        {
            if (GameController.state == 0)       //暂停状态，它的时间顺延
            {
                // While paused, oldTime starts at time and gains 1 per second waited; on resume it
                // becomes the new start, so 3 paused seconds move a start of 10 to 13.
                if (oldTime == 0)
                {
                    oldTime = time;
                }
                yield return new WaitForSeconds(1f);
                oldTime += 1;
            }
            else
            {
                if (oldTime != 0)
                {
                    time = oldTime;
                    oldTime = 0;
                }

                for (int i = 0; i < events.Count; i++)
                {
                    if (!isBossing && BossUI)
                    {
                        // Exact float comparison: only a BossUI at exactly 0.06 is moved back.
                        if (BossUI.transform.localPosition.x == 0.06f)
                        {
                            BossUI.transform.localPosition = new Vector3(1.06f, 0.9f, 0f);
                        }
                    }
                    TriggerEvent e = events[i];
                    // Example: started at 5, 20 seconds of boss stops, now 60: elapsed is 35, so
                    // every event with a time up to 35 fires.
                    if (Time.time - time - waitTime >= e.time)
                    {
                        if (Globe.gamemode != GameModeEnum.Defend)      //无尽模式不检查BOSS出现的问题
                        {
                            //停顿怪物出现的流程，公告 发出boss的警报等
                            if (isBossing && e.eventType != BattleEventType.MonsterWave)        //表示目前有boss刷出,并且不是一般的boss跳过
                            {
                                isWaiting = true;
                                i--;
                                leaveTime = Time.time;
                                yield break;
                            }
                            else
                            {
                                if (e.bgAsset != null && curBG != e.bgAsset)
                                {
                                    if (curBG != null)
                                    {
                                        curBG.SetActive(false);
                                    }
                                    e.bgAsset.SetActive(true);
                                    curBG = e.bgAsset;
                                }
                            }
                        }


                        if (e.eventType == BattleEventType.Boss || e.eventType == BattleEventType.MiddleBoss 
                            || e.eventType == BattleEventType.NoWarningBoss)
                        {
                            isBossing = true;
                        }

                        e.triggerEvent.SetActive(true);     //激活该物体，开始产生怪物也会把下面隐藏或者销毁

                        MonsterEventControl monsterControl = e.triggerEvent.GetComponent<MonsterEventControl>();
                        monsterControl.init();

                        // In Defend mode nothing is removed, so due events are activated again on
                        // each pass, and the coroutine ends when the last listed event fires,
                        // without reaching the clear step.
                        if (Globe.gamemode == GameModeEnum.Defend)
                        {
                            if (i == events.Count - 1)
                            {
                                yield break;
                            }
                        }
                        else
                        {
                            if (e.eventType != BattleEventType.MonsterWave && e.stopTimeLine == true)
                            {
                                // A stopping event is removed before the coroutine ends, so after
                                // ContinueEvent the timeline resumes with the next event.
                                isWaiting = true;
                                events.Remove(e);
                                i--;

                                leaveTime = Time.time;
                                yield break;
                            }

                            events.Remove(e);
                            // Stepping i back keeps the loop from skipping the element that moved
                            // into this slot.
                            i--;
                        }
                    }
                }

                yield return new WaitForSeconds(0.1f);
            }
        }
        //等到最后的小怪物全部死亡后 在通知过关

        while (transform.childCount > 0 || GameController.state == 0) 
        {
            yield return new WaitForSeconds(1f);
        }

        if (GameController.state != 0)
        {
            GameController.state = 4;       //通知过关
        }
    }

    public void ContinueEvent()
    {
        BossUI.transform.localPosition = new Vector3(1.06f, 0.9f, 0f);
        isWaiting = false;
        // BossUI must exist here; the stopped span is added to waitTime, so stopping at 40 and
        // continuing at 55 adds 15.
        waitTime += (Time.time - leaveTime);
        StartCoroutine(ProcessEvents());
    }
}

/// <summary>
/// time is seconds on the timeline clock; stopTimeLine only matters for non-wave events outside
/// Defend mode.
/// </summary>
[System.Serializable]
public class TriggerEvent
{
    public float time;
    public GameObject triggerEvent;
    public BattleEventType eventType;
    public GameObject bgAsset;
    public bool stopTimeLine = true;
}
