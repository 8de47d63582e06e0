/*
 * Keeps the player's per-general records in a static dictionary keyed by general ID.
 * initGeneralsData fills it, either from the saved string or, when no save exists, from the
 * general configuration, and SaveGeneralData writes it back after the changing calls. Unlocks and
 * attribute purchases update these records, then ask AchievementManager whether an achievement was
 * earned and queue a notice whose kind depends on that achievement's RewardType. After loading,
 * each record's bonus stats are added onto the shared GeneralsModel objects in GameConfig, so
 * later config reads see the boosted values. Asset entries are found through the general's group,
 * and head atlases are cached per ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneralManager
{
    /// <summary>
    /// Player records keyed by general ID; this is the state that SaveGeneralData serialises under
    /// the "User_General_Data" key.
    /// </summary>
    private static Dictionary<int , UserGeneralData> dicGenerals = new Dictionary<int, UserGeneralData>();
    /// <summary>
    /// Atlas cache keyed by general ID; it can hold null for generals whose asset entry was not
    /// found.
    /// </summary>
    private static Dictionary<int, UIAtlas> dicAtlas = new Dictionary<int, UIAtlas>();
    /// <summary>
    /// Must run after GameConfig has loaded dicGeneralsConf and dicAchievementID, because both
    /// branches and the final stat pass read them.
    /// </summary>
    public static void initGeneralsData()
    {
        dicGenerals.Clear();
        // No saved key means a first run, so records are built from configuration and saved right
        // away.
        if (!DataManager.HasKey("User_General_Data"))
        {
            foreach (GeneralsModel model in GameConfig.dicGeneralsConf.Values)
            {
                UserGeneralData data = new UserGeneralData();
                data.ID = model.ID;
                data.canUse = model.canUse;
                data.model = model;
                // True when some achievement has RewardType 1 and a RewardValue equal to this
                // general's ID; see IsGeneralUnlockAchiev.
                data.lockByAchie = IsGeneralUnlockAchiev(model.ID);
                dicGenerals[data.ID] = data;

                //统计武将初始成就
                if (data.canUse)
                {
                    // Generals usable from the start are counted toward the BuyGeneral
                    // achievement; Do returns -1 when nothing new was earned.
                    int achievementId = AchievementManager.Do((int)AchievementType.BuyGeneral, 1, false, model.ID);
                    if (achievementId != -1)
                    {
                        AchievementModel achModel = GameConfig.dicAchievementID[achievementId];

                        // A RewardType of -1 picks the plain achievement notice; any other value
                        // picks the reward notice.
                        if (achModel.RewardType == -1)
                        {
                            InformationManager.AddImediatly(InformationEnum.GetAchievement, new string[] { achModel.name });
                        }
                        else
                        {
                            InformationManager.AddImediatly(InformationEnum.GetAchievementReward, new string[] { achModel.name });
                        }
                    }
                }
            }
            // Saving here means the next call finds the key and takes the parsing branch instead.
            SaveGeneralData();
        }
        else
        {
            string rawArrys = DataManager.GetString("User_General_Data");
            // Records are joined with '*' when saved, so a string such as "A*B*" splits into "A",
            // "B" and "", and the empty piece is skipped below.
            string[] datas = rawArrys.Split(new Char[] { '*' });
            foreach (String data in datas)
            {
                if (data == string.Empty) continue;
                UserGeneralData ug = new UserGeneralData();
                ug.ParseString(data);
                // If two records share an ID, the later one overwrites the earlier.
                dicGenerals[ug.ID] = ug;
            }
        }

        //初始化修正武将的属性
        foreach(UserGeneralData data in dicGenerals.Values)
        {
            // Records whose ID no longer exists in configuration are left unapplied.
            GeneralsModel model = GetGeneralModel(data.ID);
            if (model == null) continue;
            // The bonuses are added to the shared config model in place. From here on, other code
            // reading GameConfig.dicGeneralsConf sees base plus purchased values.
            model.attack += data.atk;
            model.defend += data.def;
            model.hp += data.hp;
            model.wakan += data.wakan;
            model.speed += data.spd;
            model.defendbreak += data.brk;
            GameConfig.dicGeneralsConf[data.ID] = model;
        }
    }
    /// <summary>
    /// Returns a new list, so callers can reorder or remove items without touching the dictionary,
    /// though the records themselves are shared.
    /// </summary>
    public static List<UserGeneralData> GetGeneralList()
    {
        List<UserGeneralData> list = new List<UserGeneralData>();
        foreach(UserGeneralData data in dicGenerals.Values)
        {
            list.Add(data);
        }
        return list;
    }
    /// <summary>
    /// Scans the values for a matching ID; because keys equal record IDs this finds the same entry
    /// as a key lookup. Returns null when absent.
    /// </summary>
    public static UserGeneralData GetGenDataByGeneralID(int generalID)
    {
        foreach(UserGeneralData data in dicGenerals.Values)
        {
            if (data.ID == generalID)
            {
                return data;
            }
        }
        return null;
    }
    /// <summary>
    /// Creates a record when none exists. Its model may be null if the ID is missing from
    /// configuration. Then marks it usable and saves before the achievement check.
    /// </summary>
    public static void DoUnlockGeneral(int generalID)
    {
        UserGeneralData data = null;
        if( dicGenerals.ContainsKey(generalID)){
            data = dicGenerals[generalID];
        }
        else
        {
            data = new UserGeneralData();
            data.ID = generalID;
            data.model = GetGeneralModel(generalID);
        }
        data.canUse = true;
        dicGenerals[generalID] = data;
        SaveGeneralData();

        //显示ui提示
        int achievementId = AchievementManager.Do((int)AchievementType.BuyGeneral, 1, false, generalID);
        if (achievementId != -1)
        {
            AchievementModel achModel = GameConfig.dicAchievementID[achievementId];
            // Sets the info sound layer before queuing the notice.
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);

            if (achModel.RewardType == -1)
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievement, new string[] { achModel.name });
            }
            else
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievementReward, new string[] { achModel.name });
            }
        }
    }
    /// <summary>
    /// Returns without change when generalID has no record. Otherwise the value is added for the
    /// given type to every record, not only to generalID, and then saved.
    /// </summary>
    public static void SaveGeneralGettedAtt(int generalID,int type,int value)
    {
        if (dicGenerals == null || !dicGenerals.ContainsKey(generalID))
        {
            return;
        }
        foreach (UserGeneralData atta in dicGenerals.Values)
        {
            atta.AddAttValue(type, value);
        }
        SaveGeneralData();
    }
    /// <summary>
    /// The cost is deducted before anything else. Next, value is bought for the given type on every
    /// record, and the achievement checks read generalID's record. Returns the level reported by
    /// BuyAttValue.
    /// </summary>
    public static int BuyGeneralAtt(int generalID,int type,int cost, int value = 100)
    {
        UserManager.SaveMoney(-cost);
        int totalLevel = 0;
        foreach (UserGeneralData data in dicGenerals.Values)
        {
            // totalLevel is reassigned on each pass, so the returned number comes from whichever
            // record is enumerated last.
            totalLevel = data.BuyAttValue(type, value);
        }

        //统计购买属性成就
        int achievementId = AchievementManager.Do((int)AchievementType.BuyGeneralAtt, 1, true, -1);
        if (achievementId != -1)
        {
            AchievementModel achModel = GameConfig.dicAchievementID[achievementId];
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);

            if (achModel.RewardType == -1)
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievement, new string[] { achModel.name });
            }
            else
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievementReward, new string[] { achModel.name });
            }
        }

        // The indexer throws KeyNotFoundException if generalID has no record. Three independent
        // checks follow: a GetAttValuePass1000 result of at least 1, then GetTopLevelAttNum counts
        // of at least 1 and at least 5, passing 3, 0 and 1 to Do.
        int totalLevelAtt = dicGenerals[generalID].GetAttValuePass1000();
        if (totalLevelAtt >= 1)
        {
            //统计购买属性成就
            int achievementIdTopAtt = AchievementManager.Do((int)AchievementType.BuyGeneralMaxAtt, 1, false, 3);
            if (achievementIdTopAtt != -1)
            {
                AchievementModel achModel = GameConfig.dicAchievementID[achievementIdTopAtt];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);

                if (achModel.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, new string[] { achModel.name });
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, new string[] { achModel.name });
                }
            }
        }

        // For example, a count of 5 passes both this check and the one below, so two achievements
        // can be reported in one purchase.
        int totalLevelTopAtt1Count = dicGenerals[generalID].GetTopLevelAttNum();
        if (totalLevelTopAtt1Count >= 1)
        {
            //统计购买属性成就
            int achievementIdTopAtt = AchievementManager.Do((int)AchievementType.BuyGeneralMaxAtt, 1, false, 0);
            if (achievementIdTopAtt != -1)
            {
                AchievementModel achModel = GameConfig.dicAchievementID[achievementIdTopAtt];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);

                if (achModel.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, new string[] { achModel.name });
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, new string[] { achModel.name });
                }
            }
        }
        if (totalLevelTopAtt1Count >= 5)
        {
            //统计购买属性成就
            int achievementIdTopAtt = AchievementManager.Do((int)AchievementType.BuyGeneralMaxAtt, 1, false, 1);
            if (achievementIdTopAtt != -1)
            {
                AchievementModel achModel = GameConfig.dicAchievementID[achievementIdTopAtt];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);

                if (achModel.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, new string[] { achModel.name });
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, new string[] { achModel.name });
                }
            }
        }
        // Needs a GameObject tagged "AudioManager" with a LevelMusicManager; without it this
        // throws before the data is saved.
        LevelMusicManager lm1 = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        lm1.PlayLayerSound(SoundLayerIndexEnum.Info, 0);
        //播放音效
        SaveGeneralData();
        return totalLevel;
    }

    /// <summary>
    /// Buys 3000 of attrWindowScript.currentType for every record, so SetScript must have been
    /// called first. No money is deducted here.
    /// </summary>
    public static void BuyGeneralAttAll()
    {
        foreach (UserGeneralData data in dicGenerals.Values)
        {
            data.BuyAttValue(attrWindowScript.currentType, 3000);
        }
        // The success notice is queued before any achievement notices.
        InformationManager.AddImediatly(InformationEnum.Other, new string[] { "购买成功" });
        //统计购买属性成就
        int achievementId = AchievementManager.Do((int)AchievementType.BuyGeneralAtt, 1, true, -1);
        if (achievementId != -1)
        {
            AchievementModel achModel = GameConfig.dicAchievementID[achievementId];
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);

            if (achModel.RewardType == -1)
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievement, new string[] { achModel.name });
            }
            else
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievementReward, new string[] { achModel.name });
            }
        }

        // Uses the currently shown general from Globe, which must have a record or the indexer
        // throws.
        int totalLevelAtt = dicGenerals[Globe.CurShowGeneralID].GetAttValuePass1000();
        if (totalLevelAtt >= 1)
        {
            //统计购买属性成就
            int achievementIdTopAtt = AchievementManager.Do((int)AchievementType.BuyGeneralMaxAtt, 1, false, 3);
            if (achievementIdTopAtt != -1)
            {
                AchievementModel achModel = GameConfig.dicAchievementID[achievementIdTopAtt];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);

                if (achModel.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, new string[] { achModel.name });
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, new string[] { achModel.name });
                }
            }
        }

        int totalLevelTopAtt1Count = dicGenerals[Globe.CurShowGeneralID].GetTopLevelAttNum();
        if (totalLevelTopAtt1Count >= 1)
        {
            //统计购买属性成就
            int achievementIdTopAtt = AchievementManager.Do((int)AchievementType.BuyGeneralMaxAtt, 1, false, 0);
            if (achievementIdTopAtt != -1)
            {
                AchievementModel achModel = GameConfig.dicAchievementID[achievementIdTopAtt];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);

                if (achModel.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, new string[] { achModel.name });
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, new string[] { achModel.name });
                }
            }
        }
        if (totalLevelTopAtt1Count >= 5)
        {
            //统计购买属性成就
            int achievementIdTopAtt = AchievementManager.Do((int)AchievementType.BuyGeneralMaxAtt, 1, false, 1);
            if (achievementIdTopAtt != -1)
            {
                AchievementModel achModel = GameConfig.dicAchievementID[achievementIdTopAtt];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);

                if (achModel.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, new string[] { achModel.name });
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, new string[] { achModel.name });
                }
            }
        }
        LevelMusicManager lm1 = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        lm1.PlayLayerSound(SoundLayerIndexEnum.Info, 0);
        //播放音效
        SaveGeneralData();
        // The window callback runs last, after the data is saved.
        attrWindowScript.BuyAllback();
    }
    /// <summary>
    /// Window that supplies the attribute type and receives the callback in BuyGeneralAttAll; set
    /// through SetScript.
    /// </summary>
    private static AttriWindow attrWindowScript;
    //设置Script
    public static void SetScript(AttriWindow script)
    {
        attrWindowScript = script;
    }

    /// <summary>
    /// Adds the same value for attribute type codes 5, 4, 6, 7 and 9 on every record, then saves
    /// once.
    /// </summary>
    public static void SaveGeneralGettedAllAtt(int value)
    {
        foreach (UserGeneralData data in dicGenerals.Values)
        {
            data.AddAttValue(5, value);
            data.AddAttValue(4, value);
            data.AddAttValue(6, value);
            data.AddAttValue(7, value);
            data.AddAttValue(9, value);
        }
        SaveGeneralData();
    }
    /// <summary>
    /// Writes records in dictionary enumeration order joined by '*', which is the format
    /// initGeneralsData splits. An empty dictionary saves an empty string, and loading that adds no
    /// records.
    /// </summary>
    private static void SaveGeneralData()
    {
        string[] datas = new string[dicGenerals.Count];
        int i = 0;
        foreach (KeyValuePair<int, UserGeneralData> da in dicGenerals)
        {
            datas[i] = da.Value.GetString();
            i++;
        }
        DataManager.SetString("User_General_Data",String.Join("*",datas));
    }
    /// <summary>
    /// 获取武将资源
    /// </summary>
    /// <param name="generalID">武将ID</param>
    public static GeneralsAssetModel GetGeneralAssset(int generalID)
    {
        // Groups 0 to 3 select the Wei, Shu, Wu and other asset lists. Any other group, including
        // -1 for an unknown general, leaves models null and the method returns null.
        List<GeneralsAssetModel> models = null;
        int group = GetGeneralGroup(generalID);
        switch (group)
        {
            case 0:
                models = GameConfig.listWei;
                break;
            case 1:
                models = GameConfig.listShu;
                break;
            case 2:
                models = GameConfig.listWu;
                break;
            case 3:
                models = GameConfig.listOther;
                break;
        }
        GeneralsAssetModel gen = null;
        if (models != null)
        {
            // Returns the first entry whose ID matches; null if the list has none.
            foreach (GeneralsAssetModel model in models)
            {
                if (model.ID == generalID)
                {
                    gen = model;
                    break;
                }
            }
        }
        return gen;
    }
    /// <summary>
    /// 获取武将
    /// </summary>
    /// <param name="generalID">武将ID</param>
    public static GeneralsModel GetGeneralModel(int generalID)
    {
        // Returns null rather than throwing when configuration is not loaded or the ID is unknown.
        if (GameConfig.dicGeneralsConf == null || !GameConfig.dicGeneralsConf.ContainsKey(generalID))
        {
            return null;
        }
        return GameConfig.dicGeneralsConf[generalID];
    }
    //获取武将所属势力
    public static int GetGeneralGroup(int generalID)
    {
        // Returns -1 for an unknown general, which GetGeneralAssset treats as no group.
        GeneralsModel model = GetGeneralModel(generalID);
        if(model == null)
        {
            return -1;
        }
        return model.group;
    }
    /// <summary>
    /// A cached entry is returned even when it is null, so a general without an asset entry is not
    /// looked up again.
    /// </summary>
    public static UIAtlas GetAtlas(int generalID)
    {
        if (dicAtlas.ContainsKey(generalID))
        {
            return dicAtlas[generalID];
        }
        GeneralsAssetModel model = GetGeneralAssset(generalID);
        // Loads the atlas from Resources under "gen_head_big/" plus the asset's bodyImg. The
        // as-cast yields null if the loaded object is not a UIAtlas.
        UIAtlas atlas = model == null ? null : Resources.Load("gen_head_big/"+model.bodyImg, typeof(UIAtlas)) as UIAtlas;
        dicAtlas.Add(generalID, atlas);
        return atlas;
    }
    /// <summary>
    /// Returns the name of the first achievement, in dictionary enumeration order, whose reward is
    /// this general (RewardType 1). Returns an empty string when there is none.
    /// </summary>
    public static string GetAchieveNameByGeneral(int generalID)
    {
        string targetName = string.Empty;
        foreach (KeyValuePair<int, AchievementModel> achie in GameConfig.dicAchievementID)
        {
            AchievementModel model = achie.Value;
            if (model.RewardType == 1 && model.RewardValue == generalID)
            {
                targetName = model.name;
                break;
            }
        }

        return targetName;
    }
    /// <summary>
    /// Same matching rule as GetAchieveNameByGeneral, but only reports whether a match exists;
    /// initGeneralsData stores the result in lockByAchie.
    /// </summary>
    public static bool IsGeneralUnlockAchiev(int generalID)
    {
        foreach (KeyValuePair<int, AchievementModel> achie in GameConfig.dicAchievementID)
        {
            AchievementModel model = achie.Value;
            if (model.RewardType == 1 && model.RewardValue == generalID)
            {
                return true;
            }
        }
        return false;
    }
}
