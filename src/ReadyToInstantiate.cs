/*
 * Drives a loading screen: it enables the Prestrain component, waits for progress to near
 * destValueToStart, then builds the battle for the current Globe.gamemode. While it builds, it
 * raises curMax in steps, and Update animates the shown percentage toward that value. Boss mode
 * picks a set of bosses and wraps each in its own MonsterEventControl under an "EventBoss" object
 * that carries an EventControl. Chapter mode instantiates a chapter event prefab, and Defend mode
 * queues six middle bosses on the EventDefend prefab's EventTemplate child. Once
 * GameController.ready is set, the loader destroys itself and unloads unused assets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReadyToInstantiate :MonoBehaviour
{
	private GUIText guiProgress;
	private GUIText guiTips;
	/// <summary>
	/// Target percentage that the shown value chases; curValue moves toward it by deltaValue each
	/// frame.
	/// </summary>
	public float curMax;
	public float curValue;
	public float deltaValue;
	public float destValueToStart;
	
	public Prestrain pre;
	
	/// <summary>
	/// Update rewrites this every frame; it is true only once the shown value has caught up with
	/// curMax.
	/// </summary>
	[System.NonSerialized]
	public bool canLoadNext = true;
	
	// Use this for initialization
	void Start()
	{
		canLoadNext = true;
		
		// Both objects, "GUI Text" and "Tips", are looked up by name and must exist in the scene.
		guiProgress = GameObject.Find ("GUI Text").GetComponent<GUIText>();
		guiTips = GameObject.Find ("Tips").GetComponent<GUIText>();
		guiTips.text = TextManager.GetTips();
		
		StartCoroutine(ReadyStart());
	}
	
	IEnumerator ReadyStart()
	{
        yield return 0;
       
        pre.enabled = true;
        // Polls once per frame; nothing in this coroutine raises curMax before the break, so
        // passing destValueToStart - 0.5 depends on other writes to the public field.
        while(true)
        {
        	yield return 0;
        	if(curMax >= destValueToStart - 0.5f)
        		break;
        }

        //随机地图
        MapControl mapcontrol = GameObject.FindWithTag("MapManager").GetComponent<MapControl>();

        //游戏控制器
        GameController control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        int mapIndex = 0;
        
        //Boss挑战初始化
        if (Globe.gamemode == GameModeEnum.Boss)
        {
            #region Boss mode
            Globe.CurChooseChapter = 0;
            bool hasGanning = false;

            int len = GameConfig.listBossRandomID.Count;
            List<int> listBoss = new List<int>();
            for (int i = 0; i < len; i++)
            {
                BossRandomIDListModel bossRandIdModel = GameConfig.listBossRandomID[i];

                // The break below means only the first entry whose range holds maxPassChapterID is
                // used; nStartChapterID is inclusive and nNextChapterID exclusive, so with 5 and
                // 10 it matches chapters 5 through 9.
                if (bossRandIdModel.nStartChapterID <= UserData.maxPassChapterID && bossRandIdModel.nNextChapterID > UserData.maxPassChapterID)
                {
                    // Works on a copy, so the removals below leave the config list untouched.
                    List<int> listBossIDModel = new List<int>(bossRandIdModel.listBossID);

                    int index = Random.Range(0, listBossIDModel.Count);

                    // The final boss must have an ID below 110000, which later loads it from the
                    // big boss folder; the draw repeats until such an ID comes up.
                    while (listBossIDModel[index] >= 110000)
                    {
                        index = Random.Range(0, listBossIDModel.Count);
                    }
                    if (GameConfig.dicBoss[listBossIDModel[index]].bossimage == "Ganning")
                    {
                        hasGanning = true;
                    }
                    Globe.curFinalBossID = listBossIDModel[index];
                    listBoss.Add(listBossIDModel[index]);
                    listBossIDModel.RemoveAt(index);

                    // Three more bosses are drawn without repeats, discarding any ID ending in 2,
                    // and each is inserted at the front so the final boss stays last: picks A, B,
                    // C give [C, B, A, final].
                    for (int j = 0; j < 3; j++)
                    {
                        index = Random.Range(0, listBossIDModel.Count);
                        string strID = listBossIDModel[index].ToString();
                        while (strID.Substring(strID.Length - 1, 1) == "2")
                        {
                            listBossIDModel.RemoveAt(index);
                            index = Random.Range(0, listBossIDModel.Count);
                            strID = listBossIDModel[index].ToString();
                        }
                        if (!hasGanning)
                        {
                            if (GameConfig.dicBoss[listBossIDModel[index]].bossimage == "Ganning")
                            {
                                hasGanning = true;
                            }
                        }
                        listBoss.Insert(0, listBossIDModel[index]);
                        listBossIDModel.RemoveAt(index);
                    }
                    break;
                }
            }

            control.init();
            // A Ganning boss anywhere in the set forces map 0; otherwise the map is random.
            if (hasGanning)
            {
                mapIndex = 0;
            }
            else
            {
                mapIndex = Random.Range(0, mapcontrol.maps.Length);
            }
			mapcontrol.ShowMapByIndex (mapIndex);
            // Progress goes to 50 here, gains 5 for the event root and then 10 per boss, so four
            // bosses reach 95 before the closing 100.
            curMax = 50;
            yield return new WaitForSeconds(0.5f); 

            GameObject chapter = new GameObject("EventBoss");
            chapter.tag = "Event";
            curMax += 5;
            yield return new WaitForSeconds(0.5f);
            GameObject[] goBoss = new GameObject[listBoss.Count];
            string strGoBossName = string.Empty;

            string strBossID = string.Empty;
            GameObject[] monsterEventControl = new GameObject[listBoss.Count];
            List<TriggerEvent> listEvents = new List<TriggerEvent>();
            for (int i = 0; i < listBoss.Count; i++)
            {

                monsterEventControl[i] = new GameObject();
                monsterEventControl[i].transform.parent = chapter.transform;
                MonsterEventControl mEC = monsterEventControl[i].AddComponent<MonsterEventControl>();
                strBossID = listBoss[i].ToString();
                // The ID's last digit picks the prefab suffix: 0 easy, 1 normal, 2 hard.
                switch (strBossID.Substring(strBossID.Length - 1, 1))
                {
                    case "0":
                        strGoBossName = "_easy";
                        break;
                    case "1":
                        strGoBossName = "_normal";
                        break;
                    case "2":
                        strGoBossName = "_hard";
                        break;
                    default:
                        break;
                }
                BossModel boss = GameConfig.dicBoss[listBoss[i]];
                strGoBossName = boss.bossimage + strGoBossName;

                if (listBoss[i] < 110000)
                {
                    GameObject go = (GameObject)Resources.Load("boss/big boss/" + strGoBossName);

                    // The ID is written on the loaded prefab before Instantiate, so the clone
                    // carries it.
                    go.GetComponent<BossAttribute>().ID = listBoss[i];

                    goBoss[i] = (GameObject)Instantiate(go);
                    goBoss[i].transform.parent = monsterEventControl[i].transform;
                    // Only the last boss in the list becomes a Boss event; earlier big-folder
                    // bosses become MiddleBoss, and middle-folder ones become NoWarningBoss.
                    if (i == listBoss.Count - 1)
                    {
                        mEC.eventType = BattleEventType.Boss;
                    }
                    else
                    {
                        mEC.eventType = BattleEventType.MiddleBoss;
                    }
                }
                else
                {
                    GameObject go = (GameObject)Resources.Load("boss/middle boss/" + strGoBossName);

                    go.GetComponent<BossAttribute>().ID = listBoss[i];
                    goBoss[i] = (GameObject)Instantiate(go);
                    goBoss[i].transform.parent = monsterEventControl[i].transform;
                    mEC.eventType = BattleEventType.NoWarningBoss;
                }
                curMax += 3;
                yield return new WaitForSeconds(0.1f);


                mEC.monsters = new List<TriggerMonster>();
                TriggerMonster tM = new TriggerMonster();
                tM.time = 0;
                tM.monster = goBoss[i];
                // Caocao and Sunquan prefabs enter bottom to top; all others enter right to left.
                if (strGoBossName.IndexOf("Caocao") >= 0 || strGoBossName.IndexOf("Sunquan") >= 0)
                    tM.bossShowType = BossShowType.BottomToTop;
                else
                    tM.bossShowType = BossShowType.RightToLeft;
                mEC.monsters.Add(tM);
                curMax += 2;
                yield return new WaitForSeconds(0.1f);

                TriggerEvent te = new TriggerEvent();
                // Each event's trigger time is its index, so the events are spaced one unit apart
                // in list order.
                te.time = i;
                te.triggerEvent = monsterEventControl[i];
                te.eventType = mEC.eventType;
                listEvents.Add(te);
                curMax += 5;
                yield return new WaitForSeconds(0.1f);

            }
            EventControl eC = chapter.AddComponent<EventControl>();
            eC.events = listEvents;
            #endregion
        }
        //普通闯关初始化
        else if (Globe.gamemode == GameModeEnum.Chapter)
        {
        	control.init ();
       		string chapterID = Globe.CurChooseChapter.ToString();
        	// Pads to two digits for the resource path, so chapter 3 loads "Chapters/Event03";
        	// int.Parse turns the string back into 3 for the model lookup.
        	chapterID = chapterID.Length == 1 ? "0"+chapterID : chapterID;

        	ChapterModel model = ChapterManager.GetChapterModel (int.Parse(chapterID));

        	// The chapter's img picks the map: "1" gives 1, "5" gives 2, "10" gives 3, and any
        	// other value gives 0.
        	switch (model.img)
        	{
        			case "1":
						mapIndex = 1;
						break;
					case "2":
						mapIndex = 0;
						break;
					case "3":
						mapIndex = 0;
						break;
					case "4":
						mapIndex = 0;
						break;
					case "5":
						mapIndex = 2;
						break;
					case "6":
						mapIndex = 0;
						break;
					case "7":
						mapIndex = 0;
						break;
					case "8":
						mapIndex = 0;
						break;
					case "9":
						mapIndex = 0;
						break;
					case "10":
						mapIndex = 3;
						break;
					default:
						mapIndex = 0;
						break;
        	}
			mapcontrol.ShowMapByIndex (mapIndex);
        	curMax = 50;
        	yield return new WaitForSeconds(0.5f);
		
			UnityEngine.Object chapter = Resources.Load("Chapters/Event" + chapterID);

			yield return 0;
			
			Instantiate(chapter);
			
			
		}
		else if (Globe.gamemode == GameModeEnum.Defend)
		{
            #region Defend mode

            // Defend results restart from zero on every run.
            UserData.DefendScore = 0;
            UserData.DefendTime = 0;
            UserData.DefendCoefficient = 0;

			Globe.CurChooseChapter = 0;
			control.init();

            //随机地图
            mapIndex = Random.Range(0, mapcontrol.maps.Length);
			mapcontrol.ShowMapByIndex (mapIndex);
            curMax = 50;
            yield return new WaitForSeconds(0.5f);

            string[] strName = new string[] { "Biaojiang", "Daojiang", "Dunjiang", "Gongjiang", "Nvjiang", "Paojiang", "Qiangjiang", "Qianjiang", "Shanjiang", "Yaodao", "Yaoling" };
            int index = 0;
            Vector3 pos = new Vector3(12f, 0, 0);
            List<TriggerMonster> tMList = new List<TriggerMonster>();
            // Six middle bosses share the spawn point x 12, with delays of 60, 120 and so on up to
            // 360 seconds; each adds 5, so progress reaches 80 before the closing 100.
            for (int i = 0; i < 6; i++)
            {
                index = Random.Range(0, strName.Length);
                GameObject boss = (GameObject)Instantiate(Resources.Load("boss/middle boss/" + strName[index] + "_easy"), pos, Quaternion.identity);
                curMax += 5;
                yield return new WaitForSeconds(0.1f);
                BossMove bm = boss.GetComponent<BossMove>();
                bm.speed = 0.3f;
                bm.moveLine = true;
                yield return new WaitForSeconds(0.1f);
                TriggerMonster tM = new TriggerMonster();
                tM.time = 60 * (i + 1);
                tM.monster = boss;
                tM.bossShowType = BossShowType.RightToLeft;
                tMList.Add(tM);
            }
            GameObject eventDefend = (GameObject)Instantiate(Resources.Load("GameModeEvent/EventDefend"));
            // The bosses go under the EventTemplate child, whose name makes its
            // MonsterEventControl also run CreateMiddleBossInDefend, and that coroutine's initial
            // 360 second delay equals the last queued boss's delay.
            Transform tran = eventDefend.transform.FindChild("EventTemplate");
            MonsterEventControl mec = tran.GetComponent<MonsterEventControl>();
            int len = tMList.Count;
            for(int i=0;i<len;i++)
            {
                tMList[i].monster.transform.parent = tran;
                mec.monsters.Add(tMList[i]);
            }
            #endregion
        }

		// Whatever the mode, progress is set to 100, and the loader waits for GameController.ready
		// before tearing itself down.
		curMax = 100;
		
		yield return 0;
		while(!GameController.ready)
		{
			yield return new WaitForSeconds (0.1f);
		}
		Dispose ();
	}
	
	void Update ()
	{
		// With curValue 50, curMax 55 and deltaValue 2, the display shows 52, then 54, then 55
		// after clamping; canLoadNext stays false for those frames and turns true on the next one.
		if(curValue < curMax)
		{
			canLoadNext = false;
			curValue += deltaValue;
			if(curValue > curMax) curValue = curMax;
			guiProgress.text = TextManager.GetText(100036) + (int)curValue + "%";
		}
		else
		{
			canLoadNext = true;
		}
	}
	
	/// <summary>
	/// Destroys the loader, then has Unity unload assets that nothing references and runs a garbage
	/// collection.
	/// </summary>
	public void Dispose()
	{
		Destroy (this.gameObject);
		Resources.UnloadUnusedAssets();
		System.GC.Collect ();
	}
}
