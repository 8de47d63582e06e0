/*
 * Loads the game's fixed configuration tables from JSON resources under the folder Data1 through
 * JsonTools.getJsonData, turns each row of every table's "list" array into a model object, and
 * stores the results in public static dictionaries and lists for the rest of the game to read.
 * init must run before any of those fields are read, because they stay null until it assigns them.
 * It first calls rchange, which folds r into AES.AESKey at most once per process, and then loads
 * the tables one after another. Some tables reject duplicate keys, some group several rows under
 * one key, and some let a later row replace an earlier one.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Only static state is used here, so every caller shares one copy of each table, and a call to
/// init replaces all of them.
/// </summary>
public class GameConfig
{
    //武将配置
    public static Dictionary<int, GeneralsModel> dicGeneralsConf;
    //武将资源配置
    public static List<GeneralsAssetModel> listWei;
    /// <summary>
    /// Same element type as listWei; init puts a general's asset names in exactly one of the four
    /// lists, chosen by its nation value.
    /// </summary>
    public static List<GeneralsAssetModel> listShu;
    public static List<GeneralsAssetModel> listWu;
    public static List<GeneralsAssetModel> listOther;
    //关卡配置
    public static List<ChapterModel> listChapterConf;
    //所有关卡和boss对应的字典
    public static Dictionary<int, int> dicChapter;
    //允许免费抽卡的关卡
    public static List<ChapterModel> listChapterLotteryDraw;
    //小怪配置
    public static Dictionary<int, MonsterModel> dicMonster;
    //boss配置
    public static Dictionary<int, BossModel> dicBoss;
    //技能配置
    public static Dictionary<string, SkillModel> dicSkill;
    /// <summary>
    /// Passive skills keyed by their id text; a repeated id overwrites the earlier row instead of
    /// throwing.
    /// </summary>
    public static Dictionary<string, PassiveSkillModel> dicPassive;
    //buff配置
    public static Dictionary<int, BuffModel> dicBuff;
    //装备配置
    public static Dictionary<string, EquipmentModel> dicEquipment;
    //符咒配置
    public static Dictionary<int, MagicModel> dicMagic;
    /// <summary>
    /// Drop entries keyed as "monsterID_type", for example "305_1"; each entry collects every row
    /// that shares that key.
    /// </summary>
    public static Dictionary<string, DropModel> dicDrop;
    //抽取库配置
    public static Dictionary<int, StoreModel> dicStore;
    //六围属性花费
    public static Dictionary<int, AttPriceModel> dicAttPrice;
	//新版boss浮动库
    public static List<BossAttrDynModel> listBossAttrDyn;
    //新版boss随机id
    public static List<BossRandomIDListModel> listBossRandomID;

    /// <summary>
    /// Achievements grouped by their type field; each list keeps the rows in file order.
    /// </summary>
    public static Dictionary<int,List<AchievementModel>> dicAchievementType;
    /// <summary>
    /// Achievements keyed by id; a repeated id keeps the last row read.
    /// </summary>
    public static Dictionary<int, AchievementModel> dicAchievementID;

    /// <summary>
    /// Dialogue rows keyed first by boss id and then by general id; a repeated pair keeps the last
    /// row read.
    /// </summary>
    public static Dictionary<int, Dictionary<int, StoryModel>> dicStory;
    /// <summary>
    /// Set by init to a one-element array holding a fixed line of dialogue.
    /// </summary>
    public static string[] dialoguesCommon;

    /// <summary>
    /// Set once rchange has combined r into AES.AESKey, so a second call to init does not combine
    /// them again.
    /// </summary>
    private static bool rchanged;
    /// <summary>
    /// rchange parses this text as a long, so it has to stay a valid base-10 integer string.
    /// </summary>
    public static string r = "00000000000000000";
    public GameConfig()
    {
    }

    /// <summary>
    /// Rebuilds every table on each call. Each section creates a fresh collection before it reads
    /// its file, so calling init twice replaces the data instead of adding to it. A malformed row
    /// throws and stops the rest of the loading, which leaves the later fields from the previous
    /// call or null.
    /// </summary>
    public static void init()
    {
        // Gives "Data1"; every table path below is this folder plus a file name, such as
        // "Data1/character".
        string dataFolder = "Data" + 1;
        // Runs before any table is read, and runs only on the first call, because of the rchanged
        // flag.
        rchange();
        dicGeneralsConf = new Dictionary<int, GeneralsModel>();
        listWei = new List<GeneralsAssetModel>();
        listShu = new List<GeneralsAssetModel>();
        listWu = new List<GeneralsAssetModel>();
        listOther = new List<GeneralsAssetModel>();
        // Each table file has a top-level "list" array; each element of that array is one row.
        JsonData jsonData = JsonTools.getJsonData(dataFolder + "/character");
        JsonData rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            GeneralsModel model = new GeneralsModel();
            // The (int) casts need integer JSON values. Numeric columns that go through ToString
            // and float.Parse accept both integer and decimal JSON numbers.
            model.ID = (int)data["id"];
            model.name = (string)data["name"];
            model.cost1 = (int)data["cost1"];
            model.cost2 = (int)data["cost2"];
            model.group = (int)data["nation"];
            model.desc = (string)data["description"];
            model.gender = (int)data["gender"];

            model.skillid1 = (string)data["skillid1"];
            model.bulletrate = float.Parse(data["cd1"].ToString());
            model.bulletspeed = float.Parse(data["bulletspeed1"].ToString());

            model.skillid2 = (string)data["skillid2"];
            model.bulletrate2 = float.Parse(data["cd2"].ToString());
            model.bulletspeed2 = float.Parse(data["bulletspeed2"].ToString());

            model.skillid3 = (string)data["skillid3"];
            model.skillid4 = (string)data["skillid4"];

            model.hpImprove = float.Parse(data["viteffect"].ToString());
            model.hp = float.Parse(data["vit"].ToString());
            model.attack = float.Parse(data["atk"].ToString());
            model.defend = float.Parse(data["def"].ToString());
            model.wakanBasic = float.Parse(data["sprbase"].ToString());
            model.wakan = float.Parse(data["spr"].ToString());
            model.speedBasic = float.Parse(data["movespeed"].ToString());
            model.speed = float.Parse(data["spd"].ToString());
            model.defendbreakBasic = float.Parse(data["breakbase"].ToString());
            model.defendbreak = float.Parse(data["brk"].ToString());

            // Any value other than the text "0" counts as true; the other boolean columns in this
            // method follow the same rule.
            model.canUse = data["initial"].ToString() == "0" ? false : true;

            model.asset = (string)data["image"];

            // Dictionary.Add throws ArgumentException on a repeated id, so character ids must be
            // unique.
            dicGeneralsConf.Add(model.ID, model);

            GeneralsAssetModel assetModel = new GeneralsAssetModel();
            assetModel.ID = model.ID;
            // Image names come from the id. For id 105: icon "105-2", body "105-1", head "105-3",
            // name image "wjname-105".
            assetModel.iconImg = model.ID + "-2";
            assetModel.bodyImg = model.ID + "-1";
            assetModel.headImg = model.ID + "-3";
            assetModel.nameImg = "wjname-" + model.ID;
            // Nations 0 to 3 pick a list. A general with any other nation value is still in
            // dicGeneralsConf but has no asset entry in any list.
            switch (model.group)
            {
                case 0:
                    listWei.Add(assetModel);
                    break;
                case 1:
                    listShu.Add(assetModel);
                    break;
                case 2:
                    listWu.Add(assetModel);
                    break;
                case 3:
                    listOther.Add(assetModel);
                    break;
            }

        }


        dicChapter = new Dictionary<int, int>();
        listChapterConf = new List<ChapterModel>();
        listChapterLotteryDraw = new List<ChapterModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/mission");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            ChapterModel model = new ChapterModel();
            model.ID = (int)data["id"];
            model.name = (string)data["name"];
            model.level = (int)data["level"];
            model.img = (string)data["image"];
            model.bossImg = (string)data["image1"];
            model.group = (int)data["nation"];
            model.desc = (string)data["description"];
            model.WEBaward = data["WEBaward"].ToString() == "0" ? false : true;
            model.force = (int)data["force"];

            // Each chapter field is either one value, which fills all four slots, or a comma list
            // whose first four parts are used. "7" gives {"7","7","7","7"}; "11,12,13,14" gives
            // each part in order. A list with fewer than four parts throws
            // IndexOutOfRangeException, and parts after the fourth are ignored.
            string battles = data["chapter"].ToString();
            if (battles.IndexOf(",") < 0)
            {
                model.battleIDs = new string[4] { battles, battles, battles, battles };
            }
            else
            {
                string[] battleParts = battles.Split(',');
                model.battleIDs = new string[4] { battleParts[0], battleParts[1], battleParts[2], battleParts[3] };
            }
            // Same one-or-four rule as "chapter", applied to the second set of battle ids.
            battles = data["chapter1"].ToString();
            if (battles.IndexOf(",") < 0)
            {
                model.battleIDs1 = new string[4] { battles, battles, battles, battles };
            }
            else
            {
                string[] battleParts = battles.Split(',');
                model.battleIDs1 = new string[4] { battleParts[0], battleParts[1], battleParts[2], battleParts[3] };
            }

            // Same one-or-four rule, applied to the third set of battle ids.
            battles = data["chapter2"].ToString();
            if (battles.IndexOf(",") < 0)
            {
                model.battleIDs2 = new string[4] { battles, battles, battles, battles };
            }
            else
            {
                string[] battleParts = battles.Split(',');
                model.battleIDs2 = new string[4] { battleParts[0], battleParts[1], battleParts[2], battleParts[3] };
            }

            // Same one-or-four rule, applied to the fourth set of battle ids.
            battles = data["chapter3"].ToString();
            if (battles.IndexOf(",") < 0)
            {
                model.battleIDs3 = new string[4] { battles, battles, battles, battles };
            }
            else
            {
                string[] battleParts = battles.Split(',');
                model.battleIDs3 = new string[4] { battleParts[0], battleParts[1], battleParts[2], battleParts[3] };
            }

            // The award fields follow the same rule as the chapter fields: one value is copied
            // into all four slots, or the first four comma parts are taken.
            string awards = data["award1"].ToString();
            if (awards.IndexOf(",") < 0)
            {
                model.award1 = new string[4] { awards, awards, awards, awards };
            }
            else
            {
                string[] awardParts = awards.Split(',');
                model.award1 = new string[4] { awardParts[0], awardParts[1], awardParts[2], awardParts[3] };
            }

            awards = data["award2"].ToString();
            if (awards.IndexOf(",") < 0)
            {
                model.award2 = new string[4] { awards, awards, awards, awards };
            }
            else
            {
                string[] awardParts = awards.Split(',');
                model.award2 = new string[4] { awardParts[0], awardParts[1], awardParts[2], awardParts[3] };
            }

            awards = data["award3"].ToString();
            if (awards.IndexOf(",") < 0)
            {
                model.award3 = new string[4] { awards, awards, awards, awards };
            }
            else
            {
                string[] awardParts = awards.Split(',');
                model.award3 = new string[4] { awardParts[0], awardParts[1], awardParts[2], awardParts[3] };
            }

            awards = data["award4"].ToString();
            if (awards.IndexOf(",") < 0)
            {
                model.award4 = new string[4] { awards, awards, awards, awards };
            }
            else
            {
                string[] awardParts = awards.Split(',');
                model.award4 = new string[4] { awardParts[0], awardParts[1], awardParts[2], awardParts[3] };
            }

            model.bossID = (int)data["BossID"];
            model.wDrop = (int)data["Wdrop"];
            model.bigBoss = (int)data["BigBoss"];
            model.characterID = (int)data["CharacterID"];
            model.attrMin = float.Parse(data["attrMIN"].ToString());
            model.attrMax = float.Parse(data["attrMAX"].ToString());
            model.TLMBoss = (int)data["TLMboss"];

            // One model object goes into both lists when WEBaward is true, so a change made
            // through either list shows up in the other.
            listChapterConf.Add(model);
            if (model.WEBaward)
            {
                listChapterLotteryDraw.Add(model);
            }

            // Maps the chapter id to its boss id; a repeated chapter id throws here, after the row
            // has already been added to the lists above.
            dicChapter.Add(model.ID, model.bossID);


        }

        dicMonster = new Dictionary<int, MonsterModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/monster");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            MonsterModel model = new MonsterModel();
            model.ID = (int)data["id"];
            model.name = (string)data["name"];
            model.skillID = data["skillid"].ToString();
            // Each stat array has four entries, taken in order from the columns suffixed 1 to 4.
            // For example, hp[0] comes from "hp1" and hp[3] from "hp4".
            model.hp = new float[]{float.Parse(data["hp1"].ToString()) ,float.Parse(data["hp2"].ToString()),
                float.Parse(data["hp3"].ToString()),float.Parse(data["hp4"].ToString())};
            model.attack = new float[]{float.Parse(data["atk1"].ToString()) ,float.Parse(data["atk2"].ToString()),
                float.Parse(data["atk3"].ToString()),float.Parse(data["atk4"].ToString())};
            model.bulletrate = new float[]{float.Parse(data["atkspeed1"].ToString()) ,float.Parse(data["atkspeed2"].ToString()),
                float.Parse(data["atkspeed3"].ToString()),float.Parse(data["atkspeed4"].ToString())};
            model.bulletspeed = new float[]{float.Parse(data["bulletspeed1"].ToString()) ,float.Parse(data["bulletspeed2"].ToString()),
                float.Parse(data["bulletspeed3"].ToString()),float.Parse(data["bulletspeed4"].ToString())};
            model.defend = new float[]{float.Parse(data["defend1"].ToString()) ,float.Parse(data["defend2"].ToString()),
                float.Parse(data["defend3"].ToString()),float.Parse(data["defend4"].ToString())};
            model.movespeed = new float[]{float.Parse(data["movespeed1"].ToString()) ,float.Parse(data["movespeed2"].ToString()),
                float.Parse(data["movespeed3"].ToString()),float.Parse(data["movespeed4"].ToString())};

            // Monster ids must be unique, because Add throws on a repeat.
            dicMonster.Add(model.ID, model);
        }

        dicBoss = new Dictionary<int, BossModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/boss");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            BossModel model = new BossModel();
            model.ID = (int)data["id"];
            model.name = (string)data["name"];
            // Bosses use the same four-slot arrays as monsters, built from the columns suffixed 1
            // to 4.
            model.hp = new float[]{float.Parse(data["hp1"].ToString()) ,float.Parse(data["hp2"].ToString()),
                float.Parse(data["hp3"].ToString()),float.Parse(data["hp4"].ToString())};
            model.attack = new float[]{float.Parse(data["atk1"].ToString()) ,float.Parse(data["atk2"].ToString()),
                float.Parse(data["atk3"].ToString()),float.Parse(data["atk4"].ToString())};
            model.bulletrate = new float[]{float.Parse(data["atkspeed1"].ToString()) ,float.Parse(data["atkspeed2"].ToString()),
                float.Parse(data["atkspeed3"].ToString()),float.Parse(data["atkspeed4"].ToString())};
            model.bulletspeed = new float[]{float.Parse(data["bulletspeed1"].ToString()) ,float.Parse(data["bulletspeed2"].ToString()),
                float.Parse(data["bulletspeed3"].ToString()),float.Parse(data["bulletspeed4"].ToString())};
            model.defend = new float[]{float.Parse(data["defend1"].ToString()) ,float.Parse(data["defend2"].ToString()),
                float.Parse(data["defend3"].ToString()),float.Parse(data["defend4"].ToString())};
            model.movespeed = new float[]{float.Parse(data["movespeed1"].ToString()) ,float.Parse(data["movespeed2"].ToString()),
                float.Parse(data["movespeed3"].ToString()),float.Parse(data["movespeed4"].ToString())};
            // effectDB is a single value, while maxDB, recoverDB and timeDB each get four slots.
            model.effectDB = float.Parse(data["effectDB"].ToString());
            model.maxDB = new float[]{float.Parse(data["maxDB1"].ToString()) ,float.Parse(data["maxDB2"].ToString()),
                float.Parse(data["maxDB3"].ToString()),float.Parse(data["maxDB4"].ToString())};
            model.recoverDB = new float[]{float.Parse(data["recoverDB1"].ToString()) ,float.Parse(data["recoverDB2"].ToString()),
                float.Parse(data["recoverDB3"].ToString()),float.Parse(data["recoverDB4"].ToString())};
            model.timeDB = new float[]{float.Parse(data["timeDB1"].ToString()) ,float.Parse(data["timeDB2"].ToString()),
                float.Parse(data["timeDB3"].ToString()),float.Parse(data["timeDB4"].ToString())};
            model.warningID = (string)data["warningID"];
            model.group = (int)data["nation"];
            model.bossimage = (string)data["bossimage"];
            model.dialogue = data["dialogue"].ToString() == "0" ? false : true;
            model.bigBoss = data["bigboss"].ToString() == "0" ? false : true;

            // Boss ids must be unique, because Add throws on a repeat.
            dicBoss.Add(model.ID, model);
        }

        dicSkill = new Dictionary<string, SkillModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/skill");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            SkillModel model = new SkillModel();
            // Skill ids are text, and chapter and general rows refer to skills by these strings.
            model.id = (string)data["id"];
            model.name = (string)data["name"];
            model.asset = data["image"].ToString();
            model.icon = (string)data["icon"];
            model.description = (string)data["description"];
            model.description1 = (string)data["description1"];

            model.upgradeCost1 = (int)data["lvcost1"];
            model.upgradeCost2 = (int)data["lvcost2"];
            model.castCost = (int)data["castcost"];
            model.canMove = data["move"].ToString() == "0" ? false : true;
            model.canChange = data["change"].ToString() == "0" ? false : true;
            model.canAttack = data["attack"].ToString() == "0" ? false : true;
            model.canCastContinue = data["cast"].ToString() == "0" ? false : true;
            model.canFollow = data["follow"].ToString() == "0" ? false : true;

            model.Times = float.Parse(data["count"].ToString());
            model.Coefficient1 = float.Parse(data["c1"].ToString());
            model.Coefficient2 = float.Parse(data["c2"].ToString());
            model.Coefficient3 = float.Parse(data["c3"].ToString());
            model.BulletNum = (int)data["barrage"];
            model.BuffID = (int)data["buffid"];

            // Skill ids must be unique, because Add throws on a repeat.
            dicSkill.Add(model.id, model);
        }
        dicPassive = new Dictionary<string, PassiveSkillModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/pskill");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            PassiveSkillModel model = new PassiveSkillModel();
            // The id is read through ToString, so either a numeric or a text JSON id becomes a
            // string key.
            model.id = data["id"].ToString();
            model.name = (string)data["name"];
            model.description = (string)data["description"];
            model.description1 = (string)data["description1"];

            model.lvcost1 = (int)data["lvcost1"];
            model.lvcost2 = (int)data["lvcost2"];
            model.target = (int)data["target"];
            // The limit and buff columns are cast straight to the enums, so a number with no named
            // member is kept as an unnamed enum value.
            model.limit = (TriggerEnum)(int)data["limit"];
            model.buff1 = (AttrEffectEnum)(int)data["buff1"];
            model.value1 = float.Parse(data["value1"].ToString());
            model.buff2 = (AttrEffectEnum)(int)data["buff2"];
            model.value2 = float.Parse(data["value2"].ToString());

            // The indexer is used here instead of Add, so a repeated id replaces the earlier row
            // without throwing.
            dicPassive[model.id] = model;
        }

        dicBuff = new Dictionary<int, BuffModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/buff");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            BuffModel model = new BuffModel();
            //buff1=6：加攻击速度；buff1=7：减伤比 |  value1:百分比;目标生命值损失百分比(最大生命值)
            model.id = (int)data["id"];
            model.name = (string)data["name"];
            model.target = (int)data["target"];
            model.duration = float.Parse(data["duration"].ToString());
            model.image = data["image"].ToString();
            model.sound = data["sound"].ToString();

            // buff1 and buff2 stay plain ints here, unlike the enum-typed fields on passive
            // skills.
            model.buff1 = (int)data["buff1"];
            model.value1 = float.Parse(data["value1"].ToString());

            model.buff2 = (int)data["buff2"];
            model.value2 = float.Parse(data["value2"].ToString());

            // Buff ids must be unique, because Add throws on a repeat.
            dicBuff.Add(model.id, model);
        }


        dicEquipment = new Dictionary<string, EquipmentModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/equipment");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            EquipmentModel equipment = new EquipmentModel();

            equipment.id = (int)data["id"];
            equipment.name = (string)data["name"];
            equipment.ascription = (int)data["ascription"];
            // The quality column is stored minus one, so a file quality of 1 becomes 0.
            equipment.quality = (int)data["quality"] - 1;
            equipment.price = (int)data["price"];
            equipment.icon = (string)data["icon"];

            equipment.atk = float.Parse(data["atk"].ToString());
            equipment.minA = (int)data["minA"];
            equipment.maxA = (int)data["maxA"];
            equipment.vitmin = float.Parse(data["vitmin"].ToString());
            equipment.vitmax = float.Parse(data["vitmax"].ToString());
            equipment.atkmin = float.Parse(data["atkmin"].ToString());
            equipment.atkmax = float.Parse(data["atkmax"].ToString());
            equipment.defmin = float.Parse(data["defmin"].ToString());
            equipment.defmax = float.Parse(data["defmax"].ToString());
            equipment.sprmin = float.Parse(data["sprmin"].ToString());
            equipment.sprmax = float.Parse(data["sprmax"].ToString());
            equipment.spdmin = float.Parse(data["spdmin"].ToString());
            equipment.spdmax = float.Parse(data["spdmax"].ToString());
            equipment.brkmin = float.Parse(data["brkmin"].ToString());
            equipment.brkmax = float.Parse(data["brkmax"].ToString());

            // Equipment is keyed by ascription and the already lowered quality. Ascription 2 with
            // file quality 3 gives the key "2_2". Two rows with the same pair throw in Add.
            string eKey = equipment.ascription + "_" + equipment.quality;
            dicEquipment.Add(eKey, equipment);
        }

        dicMagic = new Dictionary<int, MagicModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/talisman");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            MagicModel model = new MagicModel();
            model.id = (int)data["id"];
            model.name = (string)data["name"];
            // Like equipment, the talisman quality is stored minus one.
            model.quality = (int)data["quality"] - 1;
            model.icon = (string)data["icon"];
            model.type = (int)data["type"];
            model.min = float.Parse(data["min"].ToString());
            model.max = float.Parse(data["max"].ToString());
            model.price = (int)data["price"];
            model.description = (string)data["description"];
            model.accuracy = (int)data["accuracy"];
            model.amount = (int)data["amount"];
            model.cost = (int)data["cost"];
            model.dropboss = (string)data["dropboss"];
            model.force = (int)data["force"];

            // Talisman ids must be unique, because Add throws on a repeat.
            dicMagic.Add(model.id, model);
        }

        dicDrop = new Dictionary<string, DropModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/drop");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            // Rows are grouped by monster and type. Both parts are read through ToString, so
            // monsterID 305 with type 1 gives the key "305_1".
            string dropKey = data["monsterID"].ToString() + "_" + data["type"].ToString();
            DropModel drop;
            // The first row of a key creates the DropModel and sets its ID and type; later rows
            // with that key only add rate entries.
            if (dicDrop.ContainsKey(dropKey))
            {
                drop = dicDrop[dropKey];
            }
            else
            {
                drop = new DropModel();
                drop.ID = (int)data["monsterID"];
                drop.type = data["type"].ToString() == "0" ? false : true;
                drop.listRate = new List<DropRateModel>();
            }

            DropRateModel rateModel = new DropRateModel();
            rateModel.droprate = (int)data["droprate"];
            // Each rate entry keeps four lottery ids, taken from lotteryID1 to lotteryID4 in
            // order.
            rateModel.store = new int[] { (int)data["lotteryID1"], (int)data["lotteryID2"], (int)data["lotteryID3"], (int)data["lotteryID4"] };
            rateModel.times = (int)data["times"];
            drop.listRate.Add(rateModel);

            // Writing back through the indexer works for both a new key and an existing one.
            dicDrop[dropKey] = drop;
        }

        dicStore = new Dictionary<int, StoreModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/lottery");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            StoreModel model;
            // Rows that share a lotteryID are gathered into one StoreModel, whose item list keeps
            // the rows in file order.
            int id = (int)data["lotteryID"];
            if (dicStore.ContainsKey(id))
            {
                model = dicStore[id];
            }
            else
            {
                model = new StoreModel();
                model.id = id;
                model.listItem = new List<StoreItemModel>();
            }

            StoreItemModel item = new StoreItemModel();
            item.droprate = (int)data["droprate"];
            item.droprateend = (int)data["droprateend"];
            item.itemID = (int)data["itemID"];
            item.quantity = (int)data["quantity"];
            item.quantityS = (int)data["quantityS"];
            model.listItem.Add(item);

            // Writing back through the indexer works both for a new store and for one that already
            // holds items.
            dicStore[model.id] = model;
        }

        dicAttPrice = new Dictionary<int, AttPriceModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/attprice");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            AttPriceModel model = new AttPriceModel();
            model.Attribute = (int)data["attribute"];
            model.Price = (int)data["price"];

            // A repeated attribute number keeps the last row's price.
            dicAttPrice[model.Attribute] = model;
        }

        dicAchievementType = new Dictionary<int, List<AchievementModel>>();
        dicAchievementID = new Dictionary<int, AchievementModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/achievement");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            AchievementModel model = new AchievementModel();
            model.id = (int)data["id"];
            model.sortID = (int)data["sortID"];
            model.name = data["name"].ToString();
            model.icon = data["icon"].ToString();
            model.description = data["description"].ToString();
            model.RewardDescription = data["RewardDescription"].ToString();
            model.group = (int)data["group"];
            model.type = (int)data["type"];
            // para and value both become int arrays. "5" gives {5}, and "3,10,20" gives {3,10,20}.
            // Any part that is empty or not an integer, such as a trailing comma, makes int.Parse
            // throw FormatException.
            string paraText = data["para"].ToString();
            if (paraText.IndexOf(",") == -1)
            {
                model.para = new int[1] { int.Parse(paraText) };
            }
            else
            {
                string[] parts = paraText.Split(',');
                model.para = new int[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    model.para[i] = int.Parse(parts[i]);
                }
            }
            // value is parsed the same way as para.
            string valueText = data["value"].ToString();
            if (valueText.IndexOf(",") == -1)
            {
                model.value = new int[1] { int.Parse(valueText) };
            }
            else
            {
                string[] parts = valueText.Split(',');
                model.value = new int[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    model.value[i] = int.Parse(parts[i]);
                }
            }
            model.showProgress = data["showProgress"].ToString() == "0" ? false : true;
            model.RewardType = (int)data["RewardType"];
            model.RewardValue = (int)data["RewardValue"];

            dicAchievementID[model.id] = model;
            // The first achievement of a type creates that type's list; later ones are appended to
            // it.
            List<AchievementModel> typeList = null;
            if (dicAchievementType.ContainsKey(model.type))
            {
                typeList = dicAchievementType[model.type];
            }
            else
            {
                typeList = new List<AchievementModel>();
            }
            typeList.Add(model);
            // Storing the list again under its key is needed only when the list was just created;
            // for an existing list this reassigns the same object.
            dicAchievementType[model.type] = typeList;
        }

        dicStory = new Dictionary<int, Dictionary<int, StoryModel>>();
        jsonData = JsonTools.getJsonData(dataFolder + "/dialogues");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            StoryModel model = new StoryModel();
            model.bossid = (int)data["bossid"];
            model.generalid = (int)data["generalid"];
            model.priority = data["priority"].ToString() == "0" ? false : true;
            // The dialogue text is split on '|', so "a|b" gives two lines. Text without '|' gives
            // a single line.
            model.dialogues = data["dialogues"].ToString().Split('|');
            // Builds the two-level lookup, with the boss id on the outside and the general id on
            // the inside. The inner dictionary is created the first time a boss id is seen.
            if (dicStory.ContainsKey(model.bossid))
            {
                if (dicStory[model.bossid].ContainsKey(model.generalid))
                {
                    // A repeated boss and general pair replaces the earlier row.
                    dicStory[model.bossid][model.generalid] = model;
                }
                else
                {
                    dicStory[model.bossid].Add(model.generalid, model);
                }
            }
            else
            {
                Dictionary<int, StoryModel> byGeneral = new Dictionary<int, StoryModel>();
                byGeneral.Add(model.generalid, model);
                dicStory.Add(model.bossid, byGeneral);
            }
        }
        dialoguesCommon = new string[1] { "来来来！看我收拾你！" };


        // Rows are kept in file order with no key, so anything that searches this list sees them
        // in the same order as the file.
        listBossAttrDyn = new List<BossAttrDynModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/bossFLT");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            BossAttrDynModel model = new BossAttrDynModel();
            model.Pattr = float.Parse(data["Pattr"].ToString());
            // The JSON column is "PattrNEXT", in upper case, even though the field is named
            // PattrNext.
            model.PattrNext = float.Parse(data["PattrNEXT"].ToString());
            model.hp = float.Parse(data["hp"].ToString());
            model.atk = float.Parse(data["atk"].ToString());
            model.maxDB = float.Parse(data["maxDB"].ToString());
            model.recoverDB = float.Parse(data["recoverDB"].ToString());
            model.defend = float.Parse(data["defend"].ToString());
            model.effectDB = float.Parse(data["effectDB"].ToString());
            model.timeDB = float.Parse(data["timeDB"].ToString());

            listBossAttrDyn.Add(model);
        }

        // Like listBossAttrDyn, rows are kept in file order with no key.
        listBossRandomID = new List<BossRandomIDListModel>();
        jsonData = JsonTools.getJsonData(dataFolder + "/bossLTR");
        rows = jsonData["list"];
        for (int row = 0; row < rows.Count; row++)
        {
            JsonData data = rows[row];
            BossRandomIDListModel model = new BossRandomIDListModel();
            model.nStartChapterID = (int)data["chapter"];
            model.nNextChapterID = (int)data["chapterNEXT"];
            model.listBossID = new List<int>();
            // bossID is a comma list; without a comma, Split returns the whole text, giving one
            // id. Each part must parse as an int or the load throws. For example, "201,202" gives
            // the ids 201 and 202.
            string[] parts = data["bossID"].ToString().Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                model.listBossID.Add(int.Parse(parts[i]));
            }

            listBossRandomID.Add(model);
        }
    }
    /// <summary>
    /// Parses both AES.AESKey and r as longs, XORs them, and writes the result back to AES.AESKey
    /// as base-10 text. The rchanged flag is set before the key is rewritten, so a parse failure
    /// still marks the step as done. Either value failing to parse as a long throws FormatException
    /// or OverflowException out of init.
    /// </summary>
    private static void rchange()
    {
        if (!rchanged)
        {
            GameConfig.rchanged = true;
            AES.AESKey = (long.Parse(AES.AESKey) ^ long.Parse(r)).ToString();
        }
    }


}
