/*
 * Runs the chapter-selection screen. Start builds one ChapterItem per chapter of group 0, wires
 * the buttons, and centres a default item. When the player arrives from a battle it can also show
 * an unlock message, and it shows or hides the magic button and a timed hint. Update polls the
 * centred item each frame, and doCenterEvent pushes the newly centred chapter to the info panel,
 * the item scales and the slider. Every exit waits for chapterEffect's out-effect coroutine, whose
 * callback sets Globe.loadName (and sometimes Globe.lastScene) before loading the "Loading" scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChapterController : MonoBehaviour
{
    /// <summary>
    /// Instantiated once per chapter, so the prefab must carry a ChapterItem component.
    /// </summary>
    public GameObject chapterItemPrefab;
    public UICenterOnChild centerOnChild;
    /// <summary>
    /// Receives the chapter count once at build time and the centred item's index on every centre
    /// change.
    /// </summary>
    public ChapterSlider chapterScollBar;
    public ChapterInfoController chapterInfo;
    public UISprite btnAttack;
    public GameObject btnReturn;
    public GameObject btnAchievement;
    public GameObject btnMagic;

    //新增章节界面
    public GameObject spriteXunbao;
    public GameObject spriteShangjin;
    public GameObject BtnWeb;
    public ChapterEffect chapterEffect;
    
    /// <summary>
    /// Item handled by the last doCenterEvent. It stays null until the first centring, which is why
    /// that first centring plays no scroll sound.
    /// </summary>
    private GameObject lastCenterObj;
    /// <summary>
    /// Chapter id of the centred item; GotoBattle reads it, not the item that was clicked.
    /// </summary>
    private int centerChapter;
    /// <summary>
    /// Filled in creation order, so each item's index equals its position in this list and its
    /// vertical slot.
    /// </summary>
    private List<ChapterItem> itemBuffers;
	public  UIScrollView scrollview;

    /// <summary>
    /// Shown by OnMagicClick instead of leaving the scene whenever any magic is recorded as in use.
    /// </summary>
    public MagicPromptPanel mpp;
    
    //对应玩家信息文字显示，一秒后显示，六秒后隐藏
    public GameObject generalInfoObj ;
    public UILabel generalInfoText;

    public GameObject chapterInfoClickObj;//横版章节信息框单击响应链表

    /// <summary>
    /// Shown once in Start when Globe.Pass60GeneralID holds a general id.
    /// </summary>
    public GameEnd gameEndContent;

    void Start()
    {
        Globe.gamemode = GameModeEnum.Chapter;
        DataManager.initData();
        // A curGeneralsID of -1 means no general is set, so main general 3 and vice general 6 are
        // filled in.
        if (UserData.curGeneralsID == -1)
        {
            UserData.curGeneralsID = 3;
            UserData.CurViceGeneralID = 6;
        }

        

        // Must run before SetDefaultItem, doCenterEvent and every handler below, since they all
        // walk itemBuffers.
        InitChapterList();
        UIEventListener.Get(btnAttack.gameObject).onClick = OnAttackClick;
        UIEventListener.Get(btnReturn).onClick = OnReturnClick;
        UIEventListener.Get(btnAchievement).onClick = OnAchieveClick;
        UIEventListener.Get(btnMagic).onClick = OnMagicClick;
        UIEventListener.Get(spriteXunbao).onClick = OnXunBaoClick;
        UIEventListener.Get(spriteShangjin).onClick = OnShangjinClick;
        UIEventListener.Get(chapterInfoClickObj).onClick = OnWebAwardObjClick;

        if (Globe.LotteryDraw_UnLock)
        {
           UIEventListener.Get(BtnWeb).onClick = OnWebClick;
        }
        else
        {
            BtnWeb.SetActive(false);
        }
        // When the scroll view coasts after a drag, recentring snaps the list back onto a child.
        scrollview.onMomentumMove = MomentumMoveEvent;
        SetDefaultItem();
        // Centring done by SetDefaultItem is also caught by Update polling doCenterEvent, so it
        // does not depend on this callback.
        centerOnChild.onCenter = doCenterEvent;
        // Runs only when returning from BattleOver with the highest passed chapter as the chosen
        // one. Each LockFunctionEnum threshold picks its own message and plays the info sound; a
        // chapter id that matches none leaves masterString empty.
        if (Globe.lastScene == "BattleOver" && UserData.maxPassChapterID == Globe.CurChooseChapter)
        {
            string masterString = string.Empty;
            LevelMusicManager gameMusic = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
            if (UserData.maxPassChapterID == LockFunctionEnum.UpgradeBullet)
            {
                masterString = TextManager.GetText(100039);
                gameMusic.PlayLayerSound(SoundLayerIndexEnum.Info, 1);
            }
            else if (UserData.maxPassChapterID == LockFunctionEnum.Critical)
            {
                masterString = TextManager.GetText(100040);
                gameMusic.PlayLayerSound(SoundLayerIndexEnum.Info, 1);
            }
            else if (UserData.maxPassChapterID == LockFunctionEnum.GeneralChange)
            {
                masterString = TextManager.GetText(100041);
                gameMusic.PlayLayerSound(SoundLayerIndexEnum.Info, 1);
            }
            else if (UserData.maxPassChapterID == LockFunctionEnum.BuyAttribute)
            {
                masterString = TextManager.GetText(100042);
                gameMusic.PlayLayerSound(SoundLayerIndexEnum.Info, 1);
            }
            else if (UserData.maxPassChapterID == LockFunctionEnum.UpgradeSkill)
            {
                masterString = TextManager.GetText(100043);
                gameMusic.PlayLayerSound(SoundLayerIndexEnum.Info, 1);
            }
            else if (UserData.maxPassChapterID == LockFunctionEnum.BattleSever)
            {
                masterString = TextManager.GetText(100044);
                gameMusic.PlayLayerSound(SoundLayerIndexEnum.Info, 1);
            }
            else if (UserData.maxPassChapterID == LockFunctionEnum.Weapon)
            {
                masterString = TextManager.GetText(100045);
                gameMusic.PlayLayerSound(SoundLayerIndexEnum.Info, 1);
            }
            else if (UserData.maxPassChapterID == LockFunctionEnum.UpgradePassive)
            {
                masterString = TextManager.GetText(100046);
                gameMusic.PlayLayerSound(SoundLayerIndexEnum.Info, 1);
            }
            else if (UserData.maxPassChapterID == LockFunctionEnum.HuntBossMode)
            {
                masterString = TextManager.GetText(110047);
                gameMusic.PlayLayerSound(SoundLayerIndexEnum.Info, 1);
            }
            else if (UserData.maxPassChapterID == LockFunctionEnum.DefendMode)
            {
                masterString = TextManager.GetText(110048);
                gameMusic.PlayLayerSound(SoundLayerIndexEnum.Info, 1);
            }

            if (masterString != string.Empty)
            {
                // The hold time is set before the message is queued, giving it six seconds on
                // screen.
                InformationManager.SetInfoHoldOnTime(6);
                InformationManager.AddImediatly(InformationEnum.Other, new string[] { masterString });
            }
        }
        // Cleared so a later return from another scene cannot replay the unlock message.
        Globe.lastScene = string.Empty;

        // Below the HuntBossMode threshold the magic button is hidden and the achievement button
        // moves into its slot; otherwise the achievement button goes to a fixed position.
        if (UserData.maxPassChapterID < LockFunctionEnum.HuntBossMode)
        {
            btnMagic.SetActive(false);
            btnAchievement.transform.localPosition = btnMagic.transform.localPosition;
        }
        else
        {
            btnMagic.SetActive(true);
            btnAchievement.transform.localPosition = new Vector3(-40, -310, 0);
        }

        // Rebuilds UserData.dicUseMagicByType, which OnMagicClick later checks, so it must run
        // before any click.
        RefreshMagic();

        //判断玩家信息类型并显示
        if (UserData.maxPassChapterID >= 1 && UserData.maxPassChapterID < 6)
        {
            generalInfoText.text = TextManager.GetText(200220);
            generalInfoObj.SetActive(true);
        }
        else if (UserData.maxPassChapterID >= 6 && UserData.maxPassChapterID < 7)
        {
            generalInfoText.text = TextManager.GetText(200222);
            generalInfoObj.SetActive(true);
        }
        else if (UserData.maxPassChapterID >= 7 && UserData.maxPassChapterID < 8)
        {
            generalInfoText.text = TextManager.GetText(200223);
            generalInfoObj.SetActive(true);
        }
        else if (UserData.maxPassChapterID >= 9 && UserData.maxPassChapterID < 10)
        {
            generalInfoText.text = TextManager.GetText(200224);
            generalInfoObj.SetActive(true);
        }
        else if (UserData.maxPassChapterID >= 13 && UserData.maxPassChapterID < 14)
        {
            generalInfoText.text = TextManager.GetText(200225);
            generalInfoObj.SetActive(true);
        }
        else
        {
            generalInfoObj.SetActive(false );
        }
        // Started even when the hint object was just hidden.
        StartCoroutine(ShowInfoObj());

        if (Globe.Pass60GeneralID != -1)
        {
            gameEndContent.Show();
            // Reset to -1 so the end panel appears only on this entry.
            Globe.Pass60GeneralID = -1;
        }
    }


    /// <summary>
    /// Fade-in starts at one second and lasts half a second; fade-out starts six seconds later, at
    /// seven seconds.
    /// </summary>
    IEnumerator ShowInfoObj()
    {
        yield return new WaitForSeconds(1f);
        TweenAlpha.Begin(generalInfoObj, 0.5f, 1);
        yield return new WaitForSeconds(6f);
        TweenAlpha.Begin(generalInfoObj, 0.5f, 0);
    }

    void Update()
    {
        // Runs every frame but returns at once while the centred object is unchanged.
        doCenterEvent();

        if (Time.frameCount % 5 == 0)
        {
            // Escape is sampled on every fifth frame only.
            EscChecker();
        }
    }

    private void MomentumMoveEvent()
    {
        centerOnChild.Recenter();
    }
    /// <summary>
    /// The parameter is never read; the centred object always comes from centerOnChild.
    /// lastCenterObj is updated before RefreshItemsScale because that method reads it.
    /// </summary>
    private void doCenterEvent(GameObject centeObj = null)
    {
        GameObject centerObj = centerOnChild.centeredObject;
        if (lastCenterObj == centerObj )
        {
            return;
        }
        if (lastCenterObj != null )
        {
            //播放滑动框显示效果
            LevelMusicManager gameMusic = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
            // Plays only when moving from one item to another, not on the first centring.
            gameMusic.PlayLayerSound(SoundLayerIndexEnum.Scroll, 1 );
        }
        lastCenterObj = centerObj ;

        
        ChapterItem item = centerObj.GetComponent<ChapterItem>();
        chapterInfo.SetData(item.data);
        centerChapter = item.chapter;

        RefreshItemsScale();
    }

    void RefreshItemsScale()
    {
        // Each item receives the centred object so it can tell whether it is the centre.
        foreach (ChapterItem item in itemBuffers)
        {
            item.RefreshItem(lastCenterObj);
        }

        //update slider
        chapterScollBar.SetValue(lastCenterObj.GetComponent<ChapterItem>().index);
    }

    /// <summary>
    /// Items are stacked by index at y = i * 80, so the fourth item (i = 3) sits at y = 240. Each
    /// item forwards double-clicks to battle.
    /// </summary>
    void InitChapterList()
    {
        itemBuffers = new List<ChapterItem>();
        List<UserChapterData> chapters = ChapterManager.GetChapterByGroup(0);
        for (int i = 0; i < chapters.Count; i++)
        {
            UserChapterData data = chapters[i];
            GameObject itemObj = (GameObject)Instantiate(chapterItemPrefab);
            itemObj.transform.parent = transform;
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localPosition = new Vector3(0, i * 80, 0);

            ChapterItem item = itemObj.GetComponent<ChapterItem>();
            item.SetChapterData(data);
            item.index = i;
            itemBuffers.Add(item);
            UIEventListener.Get(itemObj).onDoubleClick = ItemDoubleClick;
        }
        chapterScollBar.SetChapterCount(chapters.Count);
    }

    /// <summary>
    /// Starts from the index of Globe.CurChooseChapter and adds one when chapterStatus is 1, then
    /// clamps to the last index. For example, with ten items, index 9 and status 1 give 10, which
    /// is clamped to 9. If the result is above 1, that item is centred. Otherwise the first
    /// unpassed item is centred, and if every item is passed nothing is centred here.
    /// </summary>
    void SetDefaultItem()
    {
        //默认指向当前最后一个完成的章节
        int itemCount = itemBuffers.Count - 1;
        int defaultIndex = GetLastItemIndex();
        if (Globe.chapterStatus == 1)
        {
            defaultIndex++;
        }
        defaultIndex = defaultIndex > itemCount ? itemCount : defaultIndex;
        foreach (ChapterItem item in itemBuffers)
        {
            if (defaultIndex > 1 )
            {
                if (item.index == defaultIndex  )
                {
                    centerOnChild.CenterOn(item.transform);
                    break;
                }
            }
            else
            {
                if (!item.data.isPass)
                {
                    centerOnChild.CenterOn(item.transform);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 when no item holds Globe.CurChooseChapter, which looks the same as the first item.
    /// </summary>
    int GetLastItemIndex()
    {
        foreach (ChapterItem item in itemBuffers)
        {
            if (item.chapter == Globe.CurChooseChapter)
            {
                return item.index;
            }
        }
        return 0;
    }

    /// <summary>
    /// Centres the item whose index matches; an index with no item does nothing.
    /// </summary>
    public void DragSliderEvent(int index)
    {
        foreach (ChapterItem item in itemBuffers)
        {
            if (item.index == index)
            {
                centerOnChild.CenterOn(item.transform);
                break;
            }
        }
    }

    void OnAttackClick(GameObject obj)
    {
        GotoBattle();
    }


    /// <summary>
    /// Leaves for "Character" without setting Globe.lastScene, unlike the achievement and magic
    /// exits.
    /// </summary>
    void OnReturnClick(GameObject obj)
    {
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        UIEffect.Callback callBack = delegate
        {
            Globe.loadName = "Character";
            Application.LoadLevel("Loading");
        };
        StartCoroutine(chapterEffect.PlayOutEffect(callBack));
    }

    void OnAchieveClick(GameObject obj)
    {
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        UIEffect.Callback callBack = delegate
        {
            Globe.lastScene = "Chapter";
            Globe.loadName = "Achievement";
            Application.LoadLevel("Loading");
        };
        StartCoroutine(chapterEffect.PlayOutEffect(callBack));
    }

    void OnMagicClick(GameObject obj)
    {
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        // The dictionary is filled by RefreshMagic; any entry sends the player to the prompt panel
        // instead of the Magic scene.
        if (UserData.dicUseMagicByType.Count > 0)
        {
            mpp.gameObject.SetActive(true);
        }
        else
        {
            UIEffect.Callback callBack = delegate
            {
                Globe.lastScene = "Chapter";
                Globe.loadName = "Magic";
                Application.LoadLevel("Loading");
            };
            StartCoroutine(chapterEffect.PlayOutEffect(callBack));
        }
        
    }

    /// <summary>
    /// Ignores which item was double-clicked and enters the centred chapter.
    /// </summary>
    private void ItemDoubleClick(GameObject itemObj)
    {
        GotoBattle();
    }

    void GotoBattle()
    {
        // Written before the lock check, so even a refused attempt on a locked chapter updates
        // Globe.CurChooseChapter and chapterStatus.
        Globe.CurChooseChapter = centerChapter;
        Globe.chapterStatus = (int)ChapterStatusEnum.Enter;

        //锁定关卡加入测试开关
        if (!Globe.Chapter_Lock_Debug)
        {
            UserChapterData ucd = ChapterManager.GetChapterDataById(centerChapter);
            if (ucd.isLock)
            {
                InformationManager.AddImediatly(InformationEnum.ChooseChapter);
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.InfoNormal, 1);
                return;
            }
        }
        // The same BattleSever threshold picks both the sound here and the target scene in the
        // callback below.
        if (UserData.maxPassChapterID < LockFunctionEnum.BattleSever)
        {
            GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ToFight, 0);
        }
        else
        {
            GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        }
        UIEffect.Callback callBack = delegate
        {
            if (UserData.maxPassChapterID >= LockFunctionEnum.BattleSever)
            {
                Globe.loadName = "BattlePrepare";
            }
            else
            {
                // The battle id is looked up only for the RetrainChapter path, and only when the
                // callback runs after the effect.
                Globe.CurBattleID = ChapterManager.GetChapterBattleID(Globe.CurChooseChapter, Globe.CurrentGroup);
                Globe.loadName = "RetrainChapter";
            }
            Application.LoadLevel("Loading");
        };
        StartCoroutine(chapterEffect.PlayOutEffect(callBack));
    }

    void OnXunBaoClick(GameObject obj)
    {
        // Locked below the HuntBossMode threshold with a notice. Once unlocked, it opens Magic
        // with "Chapter_Banner" as the last scene, unlike the magic button's "Chapter".
        if (UserData.maxPassChapterID < LockFunctionEnum.HuntBossMode)
        {
            InformationManager.AddImediatly(InformationEnum.LockedHuntMode);
            GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.InfoNormal, 1);
            return;
        }
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Selected, 1);
        UIEffect.Callback callBack = delegate
        {
            Globe.lastScene = "Chapter_Banner";
            Globe.loadName = "Magic";
            Application.LoadLevel("Loading");
        };
        StartCoroutine(chapterEffect.PlayOutEffect(callBack));
    }

    void OnShangjinClick(GameObject obj)
    {
        // Gated by the DefendMode threshold instead, and leads to the Rank scene.
        if (UserData.maxPassChapterID < LockFunctionEnum.DefendMode)
        {
            InformationManager.AddImediatly(InformationEnum.LockedDefendMode);
            GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.InfoNormal, 1);
            return;
        }
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Selected, 1);
        UIEffect.Callback callBack = delegate
        {
            Globe.lastScene = "Chapter_Banner";
            Globe.loadName = "Rank";
            Application.LoadLevel("Loading");
        };
        StartCoroutine(chapterEffect.PlayOutEffect(callBack));
    }

    void OnInfoObjClick(GameObject obj)
    {

    }
    /// <summary>
    /// Attached to the chapter info box. When chapterInfo.isWebAward is true it leaves for
    /// LotteryDraw; otherwise it shows the guide panel.
    /// </summary>
    void OnWebAwardObjClick(GameObject obj)
    {
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Selected, 1);
        if (chapterInfo.isWebAward)
        {
            UIEffect.Callback callBack = delegate
            {
                Globe.lastScene = "Chapter";
                Globe.loadName = "LotteryDraw";
                Application.LoadLevel("Loading");
            };

            StartCoroutine(chapterEffect.PlayOutEffect(callBack));
        }
        else
        {
            chapterInfo.ShowGuidePanel();
        }
    }

    /// <summary>
    /// Registered only when Globe.LotteryDraw_UnLock is set; otherwise BtnWeb is hidden in Start.
    /// It plays no click sound, unlike the other exits.
    /// </summary>
    void OnWebClick(GameObject obj)
    {
        UIEffect.Callback callBack = delegate
        {
            Globe.lastScene = "Chapter";
            Globe.loadName = "LotteryDraw";
            Application.LoadLevel("Loading");
        };
        StartCoroutine(chapterEffect.PlayOutEffect(callBack));

    }


  

    /// <summary>
    /// Clears and refills the shared dictionary from MagicManager's used-magic list. Temporary
    /// entries store their num and others store their value. A type appearing twice makes
    /// Dictionary.Add throw.
    /// </summary>
    void RefreshMagic()
    {
        List<UserMaigcData> magicList = MagicManager.GetUserUsedMagicList();
        UserData.dicUseMagicByType.Clear();
        foreach (UserMaigcData data in magicList)
        {
            if (data.isTmp)
            {
                UserData.dicUseMagicByType.Add(data.type, data.num);
            }
            else
            {
                UserData.dicUseMagicByType.Add(data.type, data.value);
            }
        }
    }

    private void EscChecker()
    {
        // GetKey is true while Escape is held, not only on the press frame.
        if (Input.GetKey(KeyCode.Escape))
        {
            UIEffect.Callback callBack = delegate
            {
                Globe.loadName = "Character";
                Application.LoadLevel("Loading");
            };
            StartCoroutine(chapterEffect.PlayOutEffect(callBack));
            // Disabling the component stops Update, so holding Escape cannot start the out-effect
            // again while it plays.
            enabled = false;
        }
    }
}
