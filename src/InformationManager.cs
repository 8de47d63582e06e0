/*
 * Queues scrolling on-screen messages and portrait comments for the UI to read. Add fills a
 * template from dicInformation, appends the current hold time and sound settings as
 * "text|hold|clip|layer", and queues the result once. The reader gets the head with GetInfo and
 * must pass that exact string to RemoveInfo to advance. Hold time and sound live in shared static
 * fields: setters change them before an Add, and Add sets them back to 2 seconds, clip -1 and
 * layer 0, so each setting applies to one message only. Comments queue separately as
 * "text|id|name|sprite", and GetComment removes each one as it reads it. init must run first,
 * since it creates both queues and both tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InformationManager
{
    /// <summary>
    /// Message templates by type: {0}, {1} and {2} are placeholders that Add fills, and
    /// [rrggbb]…[-] pairs are colour tags kept in the text.
    /// </summary>
    private static Dictionary<int, string> dicInformation;
    /// <summary>
    /// Pending messages in arrival order, each already packed with its hold time and sound
    /// settings.
    /// </summary>
    private static List<string> infoList;

    /// <summary>
    /// 武将战斗信息
    /// </summary>
    static Dictionary<int, Dictionary<int, string>> dicComment;
    /// <summary>
    /// Pending comments, each "text|id|name|sprite", read and removed from the front by GetComment.
    /// </summary>
    static List<string> commentList;


    /// <summary>
    /// 滚动信息时间按照秒住，注意这是float类型
    /// </summary>
    private static float infoHoldOnTime = 2.0f;


    /// <summary>
    /// Sound settings for the next Add only; clip -1 with layer 0 is the default that Add restores.
    /// </summary>
    private static int clipIndex = -1;
    private static int layerIndex = 0;
    public static void init()
    {
        // New lists drop any messages or comments still queued from before, and new dictionaries
        // let init be called again without duplicate-key errors.
        infoList = new List<string>();
        commentList = new List<string>();

        dicInformation = new Dictionary<int, string>();

        dicInformation.Add(0, "[0071f1]{0}[-][e5ddbf]已击破[-][0071f1]{1}[-][e5ddbf]人，实乃锐不可当！[-]");
        dicInformation.Add(1, "[0071f1]{0}[-][e5ddbf]已击破[-][0071f1]{1}[-][e5ddbf]人，实乃盖世英豪！[-]");
        dicInformation.Add(2, "[0071f1]{0}[-][e5ddbf]已击破[-][0071f1]{1}[-][e5ddbf]人，实乃天下无敌！[-]");

        dicInformation.Add(3, "[0071f1]{0}[-][e5ddbf]已击破敌将{1}！[-]");
        dicInformation.Add(4, "[0071f1]{0}[-][e5ddbf]已击破总大将{1}！[-]");

        dicInformation.Add(5, "[0071f1]{0}[-][e5ddbf]生命危急！[-]");
        dicInformation.Add(6, "[0071f1]{0}[-][e5ddbf]阵亡！[-]");

        dicInformation.Add(7, "[e5ddbf]获得成就[-][0071f1]{0}[-][e5ddbf]！[-]");
        dicInformation.Add(8, "[e5ddbf]获得成就[-][0071f1]{0}[-][e5ddbf]！快去成就界面领取奖励吧！[-]");
        dicInformation.Add(9, "[e5ddbf]获得[-][1aa800]{0}[-][e5ddbf]铜钱！[-]");

        dicInformation.Add(10, "[e5ddbf]武将[-][0071f1]{0}[-][e5ddbf]已解锁！[-]");

        dicInformation.Add(11, "[e5ddbf]获得法宝[-][e48b00]{0}[-][e5ddbf]！[-]");

        dicInformation.Add(12, "[e5ddbf]获得[-][1aa800]{0}[-][e5ddbf]次[-][e48b00]绝技使用次数[-][e5ddbf]！[-]");

        dicInformation.Add(13, "[0071f1]{0}[-][e5ddbf]的技能[-][0071f1]{1}[-][e5ddbf]已升到了[-][0071f1]{2}[-][e5ddbf]级！[-]");
        dicInformation.Add(14, "[0071f1]全体武将[-][e5ddbf]的[-][0071f1]{0}[-][e5ddbf]提高了[-][1aa800]{1}[-][e5ddbf]点！[-]");

        // Type 15 is just "{0}", so its single argument is shown as written.
        dicInformation.Add(15, "{0}");
        dicInformation.Add(16, "[e5ddbf]铜钱不足。[-]");
        dicInformation.Add(17, "[e5ddbf]完成成就[-][0071f1]{0}[-][e5ddbf]后可解锁。[-]");
        dicInformation.Add(18, "[e5ddbf]通过上一关后可解锁。[-]");
        dicInformation.Add(19, "[e5ddbf]在通关模式通过第11关[-][0071f1]“奸臣讨伐战”[-][e5ddbf]后可解锁。[-]");
        dicInformation.Add(20, "[e5ddbf]在通关模式通过第5关[-][0071f1]“妖术破解战”[-][e5ddbf]后可解锁。[-]");

        dicInformation.Add(21, "[e5ddbf]长安危急！不要让魔物突破警戒线！[-]");

        // Keys need not be added in order: 25–28 come before 22–24, and lookup is by key only.
        dicInformation.Add(25, "[e5ddbf]坚守时间越长获得赏金越多[-]");
        dicInformation.Add(26, "[e5ddbf]每个普通怪物通过警戒线，当前主将都会损失[e48b00]5%[-][e5ddbf]生命值！[-]");
        dicInformation.Add(27, "[e5ddbf]每个敌将通过警戒线，全体武将都会损失[e48b00]50%[-][e5ddbf]生命值！[-]");
        dicInformation.Add(28, "[e5ddbf]誓死保卫长安！战吧骚年！[-]");

        // Types 22 to 24 share one template but map to different comment sets in dicComment.
        dicInformation.Add(22, "[0071f1]{0}[-][e5ddbf]已获得[-][1aa800]{1}[-][e5ddbf]积分！[-]");
        dicInformation.Add(23, "[0071f1]{0}[-][e5ddbf]已获得[-][1aa800]{1}[-][e5ddbf]积分！[-]");
        dicInformation.Add(24, "[0071f1]{0}[-][e5ddbf]已获得[-][1aa800]{1}[-][e5ddbf]积分！[-]");

        dicInformation.Add(29, "[67f45f]15[-][e5ddbf]秒内消灭怪物和敌将可获得[-][67f45f]双倍积分[-][e5ddbf]！[-]");
        dicInformation.Add(30, "[67f45f]15[-][e5ddbf]秒内全体武将攻击力提高[-][67f45f]50%[-][e5ddbf]！[-]");

        #region 武将评论

        dicComment = new Dictionary<int, Dictionary<int, string>>();
        // Each inner table maps a general id from 0 to 9 to that general's line. Each table is
        // registered under two type keys, here 0 and 22, so an edit through either key reaches
        // both.
        Dictionary<int, string> temp = new Dictionary<int, string>();

        temp.Add(0, "好，看来我也要加把劲了！");
        temp.Add(1, "看不出来你还是挺厉害的嘛！");
        temp.Add(2, "将军的勇武，实在令在下佩服。");
        temp.Add(3, "哦？");
        temp.Add(4, "YO，你很强啊！");
        temp.Add(5, "那么就让我也稍微认真一点吧。");
        temp.Add(6, "连我也跟着热血沸腾起来了啊！");
        temp.Add(7, "什么，莫非我小看你了？");
        temp.Add(8, "唔……也是蛮拼的。");
        temp.Add(9, "这才是能成大事的样子！");

        dicComment.Add(0, temp);
        dicComment.Add(22, temp);

        temp = new Dictionary<int, string>();

        temp.Add(0, "阁下技冠群雄，果然名不虚传！");
        temp.Add(1, "几乎快赶上我啦，哈哈哈！");
        temp.Add(2, "经此一役，将军之名必将流芳百世。");
        temp.Add(3, "哼，还凑合吧。");
        temp.Add(4, "YO，我最喜欢跟像你这么强的人在一起了！");
        temp.Add(5, "放眼天下，能做到这种程度的人，也是屈指可数。");
        temp.Add(6, "确实厉害，不愧是我孙伯符看上的人！");
        temp.Add(7, "岂有此理，竟然还有比我更强的人吗？");
        temp.Add(8, "喂，好歹留一些给我啊！");
        temp.Add(9, "你这样的人才，不皈依我教，实在浪费！");
        dicComment.Add(1, temp);
        dicComment.Add(23, temp);

        temp = new Dictionary<int, string>();

        temp.Add(0, "当今世上，再无人能与阁下相提并论！");
        temp.Add(1, "卧槽这个碉堡了！");
        temp.Add(2, "将军的境界，绝非吾等凡俗之辈所能企及。");
        temp.Add(3, "喂，要不要一起去喝个酒。");
        temp.Add(4, "我好像根本就是个打酱油的啊！YO！");
        temp.Add(5, "臣妾何其有幸，能与这么强的人相遇相知。");
        temp.Add(6, "你我二人联手，定能横扫群雄，让这乱世结束！");
        temp.Add(7, "可恶……这一脸轻松的样子，你还远未达到极限吗？");
        temp.Add(8, "不知道为什么，和你一起战斗，竟然会有幸福的感觉……");
        temp.Add(9, "真神降临，莫过如此。");
        dicComment.Add(2, temp);
        dicComment.Add(24, temp);

        #endregion
    }

    /// <summary>
    /// informationType 需要查询使用type 
    /// replaceString 可替换字段，按照String型数组存，逐个替换
    /// 为了使得该类不影响到其他类型的实例化，此方法采用静态
    /// </summary>
    public static void AddImediatly(int informationType, params string[] replaceString)
    {
        // The call goes straight to Add with the same arguments, so the message joins the same
        // queue and deduplication.
        Add(informationType, replaceString);
    }

    /// <summary>
    /// informationType 需要查询使用type 
    /// replaceString 可替换字段，按照String型数组存，逐个替换
    /// </summary>
    public static void Add(int informationType, params string[] replaceString)
    {
        //原始的讯息
        string des = dicInformation[informationType];
        // Each argument i replaces every "{i}" in order, so type 3 with ("A", "B") puts A where
        // {0} was and B where {1} was. Unused arguments do nothing, missing ones leave their
        // placeholder in the text, and an unknown type throws KeyNotFoundException at the lookup
        // above.
        for (int i = 0, len = replaceString.Length; i < len; i++)
        {
            des = des.Replace("{" + i + "}", replaceString[i]);
        }

        //另外的string信息
        string info = des + "|" + infoHoldOnTime + "|" + clipIndex + "|" + layerIndex;
        // With the defaults the entry is "text|2|-1|0". An identical entry that is already queued
        // is not added again, but the settings below are still reset.
        if (infoList.IndexOf(info) == -1)
        {
            infoList.Add(info);
        }

        //滚动信息，游戏信息集合中的信息按照Holdon的时间显示后都会被销毁
        //重置就按照两秒的时间来处理
        infoHoldOnTime = 2.0f;
        //对不是特殊提示的场合，音效都和提示绑定，所以这里进行重置
        clipIndex = -1;
        layerIndex = 0; 
    }

    #region 提示成就信息

    public static void AddAchivementInfoByDefeatChapter(int bossid)
    {
        // Achievement hints stay on screen for 5 seconds, longer than the 2-second default. Ids
        // not listed set the default back.
        infoHoldOnTime = 5.0f;
        // Matched ids set the InfoNormal sound on layer 1 and queue a hint through
        // InformationEnum.Other, with the full coloured text as its argument.
        switch (bossid)
        {
            case 401:
            case 2003:
            case 4505:
            case 6003:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]主副将均存活[-][e5ddbf]的情况下通关可获得成就！[-]");
                break;
            }
            case 101:
            case 1602:
            case 2204:
            case 2505:
            case 3503:
            case 4202:
            case 5804:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]主副将生命值高于30%[-][e5ddbf]的情况下通关可获得成就！[-]");
                break;
            }
            case 2904:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]主副将生命值满[-][e5ddbf]的情况下通关可获得成就！[-]");
                break;
            }
            default:
            infoHoldOnTime = 2.0f;
            break;
        }
    }
    public static void AddAchivementInfoByBossID(int bossid)
    {
        // As with the chapter hints, the 5-second hold applies only to the hint queued below. Add
        // resets it to 2 seconds, and unmatched ids reset it here.
        infoHoldOnTime = 5.0f;

        switch (bossid)
        {
            case 602:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]至少使用1次绝技[-][e5ddbf]的情况下击败张角可获得成就！[-]");
                break;
            }
            case 701:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]10秒内[-][e5ddbf]击败张角可获得成就！[-]");
                break;
            }
            case 2103:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]不使用怒气爆发[-][e5ddbf]的情况下击败吕布可获得成就！[-]");
                break;
            }
            case 2403:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]不使用怒气爆发[-][e5ddbf]的情况下击败曹操可获得成就！[-]");
                break;
            }
            case 2603:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]至少使用3次绝技[-][e5ddbf]的情况下击败刘备可获得成就！[-]");
                break;
            }
            case 3203:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]30秒内[-][e5ddbf]击败吕布可获得成就！[-]");
                break;
            }
            case 3604:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]至少使用3次绝技[-][e5ddbf]的情况下击败张郃可获得成就！[-]");
                break;
            }
            case 3803:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]不使用怒气爆发[-][e5ddbf]的情况下击败刘备可获得成就！[-]");
                break;
            }
            // This case queues its hint without setting the InfoNormal sound.
            case 4904:
            {
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]至少造成3次破防[-][e5ddbf]的情况下击败吕布可获得成就！[-]");
                break;
            }
            case 5304:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]不使用怒气爆发[-][e5ddbf]的情况下击败甘宁可获得成就！[-]");
                break;
            }
            case 5404:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]30秒内[-][e5ddbf]击败张郃可获得成就！[-]");
                break;
            }
            case 5703:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]30秒内[-][e5ddbf]击败曹操可获得成就！[-]");
                break;
            }
            case 5904:
            {
                InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
                InformationManager.Add(InformationEnum.Other, "[e5ddbf]在[-][67f45f]不使用怒气爆发[-][e5ddbf]的情况下击败孙权可获得成就！[-]");
                break;
            }
            default:
            infoHoldOnTime = 2.0f;
            break;
        }
    }
    #endregion

    /// <summary>
    /// 设置当前滚动信息显示的时间。
    /// </summary>
    public static void SetInfoHoldOnTime(float holdOnTime)
    {
        // The value lasts until the next Add, which resets it to 2 seconds.
        infoHoldOnTime = holdOnTime;
    }

    public static void SetSoundType(int pSoundClipIndex, int pSoundLayerIndex)
    {
        // Set these just before Add, which packs them into the entry and then restores -1 and 0.
        clipIndex = pSoundClipIndex;
        layerIndex = pSoundLayerIndex;
    }

    /// <summary>
    /// ！供信息展示输出文字（滚动字幕集合）
    /// 没有返回"-"
    /// </summary>
    public static string GetInfo()
    {
        // The head is only read, not removed, so repeated calls return the same entry until
        // RemoveInfo takes it. A result of "-" means the queue is empty.
        string info = "-";
        if (infoList != null && infoList.Count > 0)
        {
            info = infoList[0];
        }

        return info;
    }

    /// <summary>
    /// 移除指定信息
    /// </summary>
    /// <param name="des"></param>
    public static void RemoveInfo(string des)
    {
        // Removes the first entry equal to the given string, so callers pass the value GetInfo
        // returned. Nothing happens if the entry is absent.
        infoList.Remove(des);
    }

    /// <summary>
    /// 重置充信息
    /// </summary>
    public static void ClearInfo()
    {
        // Drops every pending message, including the head that GetInfo has been returning.
        infoList.Clear();
    }


    #region 武将对白
    //将领对话
    public static void AddComment(int informationType, int GeneralID)
    {
        // Ids above 50 are treated as boss ids and use dicBoss for the name and the bossimage
        // portrait. Ids up to 50 use dicComment and dicGeneralsConf.
        string des = String.Empty;
        string name = String.Empty;
        string sprite = String.Empty;

        //武将作为敌将出现
        if (GeneralID > 50)
        {
            // Only type 3 produces a boss comment. Random.Range with int bounds excludes the upper
            // bound, so the random index stays inside bossComment.
            if (informationType == 3)
            {
                //找到bossid对应的类型
                des = InformationEnum.bossComment[UnityEngine.Random.Range(0, InformationEnum.bossComment.Length)];
                BossModel bm = GameConfig.dicBoss[GeneralID];
                name = bm.name;
                //武将头像
                sprite = bm.bossimage;

                // A bossimage of "-1" stops here, so that boss queues no comment.
                if (sprite == "-1")
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            // The lookup goes by type and then by id, and dicComment only holds types 0, 1, 2, 22,
            // 23 and 24 with ids 0 to 9. Any other pair throws KeyNotFoundException.
            des = dicComment[informationType][GeneralID];
            GeneralsModel gm = GameConfig.dicGeneralsConf[GeneralID];
            name = gm.name;
            //武将头像
            sprite = GeneralID + "-2";
        }

        // The portrait name is the id plus "-2", so general 5 gives "5-2" and the entry
        // "line|5|name|5-2". Unlike Add, a duplicate entry is queued again.
        des = des + "|" + GeneralID + "|" + name + "|" + sprite;
        commentList.Add(des);
    }


    //清除残留的武将对白
    public static void ClearComment()
    {
        commentList.Clear();
    }

    /// <summary>
    /// 获取武将对白
    /// </summary>
    /// <returns>The comment.</returns>
    public static string GetComment()
    {
        // The head is removed as it is read, so each comment is returned once. A result of "-"
        // means none is pending.
        string info = "-";
        if (commentList != null && commentList.Count > 0)
        {
            info = commentList[0];
            commentList.RemoveAt(0);
        }

        return info;
    }
    #endregion
}
