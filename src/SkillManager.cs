/*
 * Keeps each general's skill list in memory, keyed by general id, loads and saves it as one
 * '*'-joined string under the "User_Skill_Data" key, and copies the current skill ids back into
 * the general configuration. initUserSkillData must run first: it fills dicSkillList either from
 * the saved string or, when nothing is saved, from each general's configured skills. DoUpgrade
 * raises one skill by a level for money, and UpgradeSkillToMax raises all of a general's skills to
 * level 10. Both then save, push the ids into the config, report upgrade achievements through
 * AchievementManager and InformationManager, and play the info sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All state is static, so every caller shares one skill table for the whole game.
/// </summary>
public class SkillManager
{
	//key generalID
	public static Dictionary<int, UserSkillList> dicSkillList;

    /// <summary>
    /// Optional view that UpgradeSkillToMax refreshes after an upgrade; it stays null until
    /// assigned from outside this class, and the refresh is skipped while it is null.
    /// </summary>
    public static SkillDescrption skilldesScript;

    /// <summary>
    /// Rebuilds dicSkillList from scratch; on later calls the existing dictionary is cleared rather
    /// than replaced, so references already held to it stay valid.
    /// </summary>
    public static void initUserSkillData()
    {
        if (dicSkillList == null)
        {
            dicSkillList = new Dictionary<int, UserSkillList>();
        }
        else
        {
            dicSkillList.Clear();
        }
        string listStr = DataManager.GetString("User_Skill_Data");
        // Nothing saved yet: seed one list per configured general, taking its skills from the
        // configuration. Nothing is written to storage until a later SaveSkillData call.
        if (string.IsNullOrEmpty(listStr))
        {
            string[] savestr = new string[GameConfig.dicGeneralsConf.Count];
            int count = 0;
            foreach (KeyValuePair<int, GeneralsModel> pair in GameConfig.dicGeneralsConf)
            {
                UserSkillList list = new UserSkillList();
                list.generalID = pair.Key;
                // Keys come from the same dictionary getSkillByGeneral checks, so each list gets
                // four entries: types 1 to 3 active, type 4 passive.
                list.listSkill = getSkillByGeneral(pair.Key);
                savestr[count] = list.GetString();
                dicSkillList.Add(pair.Key, list);
                count++;
            }
        }
        else
        {
            // The saved value holds one serialized UserSkillList per general, joined with '*';
            // empty pieces, such as one after a trailing '*', are skipped.
            string[] eachList = listStr.Split('*');
            foreach (string eachListStr in eachList)
            {
                if (string.IsNullOrEmpty(eachListStr))
                {
                    continue;
                }
                UserSkillList list = new UserSkillList();
                list.ParseString(eachListStr);
                // Add throws if the saved string holds two lists for the same general id.
                dicSkillList.Add(list.generalID, list);
                // Copies the saved, possibly upgraded, skill ids into the general's configuration
                // so the config matches the save.
                SetUserSkillData(list.generalID, list.listSkill);
            }
        }
    }

    /// <summary>
    /// Raises the skill with the given type and id by one level for one general and returns it, or
    /// returns null when it is already at level 10 or nothing matches. The general must already be
    /// in dicSkillList, or the indexer throws. When nothing matches, the save, the config sync and
    /// the achievement checks still run.
    /// </summary>
    public static UserSkillData DoUpgrade(int generalID, string skillID, int type)
    {
         UserSkillData upSkill = null;

        #region Upgrade Skill

        UserSkillList list = dicSkillList[generalID];
        int index = 0;
        foreach (UserSkillData each in list.listSkill)
        {
            if (each.Type == type && each.skillID == skillID)
            {
                // Level 10 is the cap; returning here skips the charge, the save and every
                // achievement check.
                if (each.Level == 10)
                {
                    return null;
                }
                // The price is read before the skill is refreshed, so the charge uses the values
                // of the level being left.
                int cost = each.upgradeCost1;
                // Passed as a negative amount so the cost is deducted.
                UserManager.SaveMoney(-cost);
                // The id keeps its first three characters and takes the new level as two digits:
                // from Level 3 the suffix becomes "04", from Level 9 it becomes "10".
                if (each.Level + 1 >= 10)
                {
                    each.skillID = each.skillID.Substring(0, 3) + (each.Level + 1);
                }
                else
                {
                    each.skillID = each.skillID.Substring(0, 3) + "0" + (each.Level + 1);
                }
                each.RefreshByLevel();
                // The element is the same object already changed above. The break below matters
                // too, because writing through the List indexer invalidates the running foreach
                // enumerator.
                list.listSkill[index] = each;
                upSkill = each;
                // Reports the spend to the analytics SDK, with the skill type appended to the item
                // name, a count of 1 and the cost.
                TalkingGameSDK.getInstance().Purchase("UpgradeSkill" + type, 1, cost);


                break;
            }
            index++;
        }
        dicSkillList[generalID] = list;
        // Persists every general's list, not only this one.
        SaveSkillData();
        // Pushes the new ids into the general's configuration.
        SetUserSkillData(generalID, list.listSkill);

        //achievement of upgrade skill one times
        int skillLevel = AchievementManager.Do(AchievementTypeEnum.UpgradeSkill, 1, true);
        // Any result other than -1 is an achievement id for GameConfig.dicAchievementID; a
        // RewardType of -1 selects the plain message over the reward message.
        if (skillLevel != -1)
        {
            AchievementModel model = GameConfig.dicAchievementID[skillLevel];
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
            if (model.RewardType == -1)
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievement, model.name);
            }
            else
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievementReward, model.name);
            }
        }
        //achievements of skills upgraded to max level
        bool isUp10 = false;
        // isUp10 becomes true when any of this general's skills is at level 10, and isAllUp stays
        // true only when all of them are; an empty list gives false and true.
        bool isAllUp = true;

        foreach (UserSkillData each in list.listSkill)
        {
            if (each.Level == 10)
            {
                isUp10 = true;
            }
            if (each.Level != 10)
            {
                isAllUp = false;
            }
        }
        // The last argument of Do picks which UpgradeGeneralSkill achievement is counted: 0 here
        // for one maxed skill, 1 below for a fully maxed general, and 2 when every general is
        // maxed.
        if (isUp10)
        {
            skillLevel = AchievementManager.Do(AchievementTypeEnum.UpgradeGeneralSkill, 1, false, 0);
            if (skillLevel != -1)
            {
                AchievementModel model = GameConfig.dicAchievementID[skillLevel];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
                if (model.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, model.name);
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, model.name);
                }
            }
        }
        if (isAllUp)
        {
            skillLevel = AchievementManager.Do(AchievementTypeEnum.UpgradeGeneralSkill, 1, false, 1);
            if (skillLevel != -1)
            {
                AchievementModel model = GameConfig.dicAchievementID[skillLevel];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
                if (model.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, model.name);
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, model.name);
                }
            }
        }

        // True only if every skill of every general is at level 10. Once the flag is false the
        // inner loop stops at the first skill, but the outer loop still visits each general; an
        // empty table leaves it true.
        bool isAllUpmaxlevel = true;
        foreach (KeyValuePair<int, UserSkillList> each in dicSkillList)
        {
            foreach (UserSkillData skilldata in each.Value.listSkill)
            {
                if (skilldata.Level != 10)
                {
                    isAllUpmaxlevel = false;
                    break;
                }
                else if (!isAllUpmaxlevel)
                {
                    break;
                }
            }

        }
        if (isAllUpmaxlevel)
        {
            skillLevel = AchievementManager.Do(AchievementTypeEnum.UpgradeGeneralSkill, 1, false, 2);
            if (skillLevel != -1)
            {
                AchievementModel model = GameConfig.dicAchievementID[skillLevel];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
                if (model.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, model.name);
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, model.name);
                }
            }
        }

        //Finished achievement 

        #endregion


        LevelMusicManager musicManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        // Needs a scene object tagged AudioManager that carries a LevelMusicManager; the sound
        // plays after the achievement messages are queued.
        musicManager.PlayLayerSound(SoundLayerIndexEnum.Info, 0);


        // Null here means no skill matched, since the other null case returned early.
        return upSkill;
	}

    // return the general all skill list
    public static List<UserSkillData> GetCurrentGeneralSkill(int generalID) {
        // A missing table or general yields a new empty list; otherwise the stored list itself is
        // returned, so the caller's changes alter the state written by the next save.
        List<UserSkillData> list = new List<UserSkillData>();
        if(dicSkillList == null || !dicSkillList.ContainsKey(generalID)) {
            return list;
        }
        return dicSkillList[generalID].listSkill;
    }
    //One-click upgrade of general skills
    public static void UpgradeSkillToMax(int generalID)
    {
        //one-click upgrade
        UserSkillList list = dicSkillList[generalID];
        // Skills already at level 10 are left alone and every other skill jumps straight to level
        // 10; unlike DoUpgrade, no money is charged and nothing is returned.
        int index = 0;
        foreach (UserSkillData each in list.listSkill)
        {
            if (each.Level != 10)
            {
                // Same id scheme as DoUpgrade: the three-character prefix plus "10".
                each.skillID = each.skillID.Substring(0, 3) + "10";
                each.RefreshByLevel();
            }
            index++;
        }
        // The sum is fixed at 40, four skills at level 10 each, rather than summed from the list.
        list.SkillSumLevel =  1 * 10 * 4;
        dicSkillList[generalID] = list;
        SaveSkillData();
        SetUserSkillData(generalID, list.listSkill);

        // Counted as one upgrade, however many skills were raised.
        int skillLevel = AchievementManager.Do(AchievementTypeEnum.UpgradeSkill, 1, true);
        if (skillLevel != -1)
        {
            AchievementModel model = GameConfig.dicAchievementID[skillLevel];
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
            if (model.RewardType == -1)
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievement, model.name);
            }
            else
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievementReward, model.name);
            }
        }
        //achievements of skills upgraded to max level
        bool isUp10 = false;
        bool isAllUp = true;

        // After the loop above every skill is at level 10, so for a non-empty list both flags come
        // out true.
        foreach (UserSkillData each in list.listSkill)
        {
            if (each.Level == 10)
            {
                isUp10 = true;
            }
            if (each.Level != 10)
            {
                isAllUp = false;
            }
        }
        if (isUp10)
        {
            skillLevel = AchievementManager.Do(AchievementTypeEnum.UpgradeGeneralSkill, 1, false, 0);
            if (skillLevel != -1)
            {
                AchievementModel model = GameConfig.dicAchievementID[skillLevel];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
                if (model.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, model.name);
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, model.name);
                }
            }
        }
        if (isAllUp)
        {
            skillLevel = AchievementManager.Do(AchievementTypeEnum.UpgradeGeneralSkill, 1, false, 1);
            if (skillLevel != -1)
            {
                AchievementModel model = GameConfig.dicAchievementID[skillLevel];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
                if (model.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, model.name);
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, model.name);
                }
            }
        }
        bool isAllUpmaxlevel = true;
        foreach (KeyValuePair<int, UserSkillList> each in dicSkillList)
        {
            foreach (UserSkillData skilldata in each.Value.listSkill)
            {
                if (skilldata.Level != 10)
                {
                    isAllUpmaxlevel = false;
                    break;
                }
                else if(!isAllUpmaxlevel)
                {
                    break;
                }
            }
 
        }
        if (isAllUpmaxlevel)
        {
            skillLevel = AchievementManager.Do(AchievementTypeEnum.UpgradeGeneralSkill, 1, false, 2);
            if (skillLevel != -1)
            {
                AchievementModel model = GameConfig.dicAchievementID[skillLevel];
                InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
                if (model.RewardType == -1)
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievement, model.name);
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.GetAchievementReward, model.name);
                }
            }
        }

        LevelMusicManager musicManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        musicManager.PlayLayerSound(SoundLayerIndexEnum.Info, 0);
        // DoUpgrade does not do this refresh of the description view.
        if (skilldesScript != null)
        {
            skilldesScript.RefreshInfo();
        }     
    }

    /// <summary>
    /// Same as UpgradeSkillToMax for the general currently shown, as held in
    /// Globe.CurShowGeneralID.
    /// </summary>
    public static void UpgradeSkillToMaxInOneClick()
    {
        UpgradeSkillToMax(Globe.CurShowGeneralID);
    }

    /// <summary>
    /// Serializes every list with GetString and joins them with '*' under the key initUserSkillData
    /// reads, in the dictionary's enumeration order; the whole value is rewritten each time.
    /// </summary>
    private static void SaveSkillData()
	{
		List<string> saveStr = new List<string>();
		foreach (KeyValuePair<int, UserSkillList> pair in dicSkillList)
		{
			saveStr.Add(pair.Value.GetString());
		}
		DataManager.SetString("User_Skill_Data", string.Join("*", saveStr.ToArray()));
	}

    /// <summary>
    /// Builds a fresh list from the configured skill ids in slot order: types 1 to 3 come from the
    /// active skill table and type 4 from the passive table. Returns null when the general is not
    /// configured.
    /// </summary>
    public static List<UserSkillData> getSkillByGeneral(int generalID)
    {
        if(GameConfig.dicGeneralsConf == null || !GameConfig.dicGeneralsConf.ContainsKey(generalID))
        {
            return null;
        }
        GeneralsModel model = GameConfig.dicGeneralsConf[generalID];
        if(model == null)
        {
            return null;
        }
        List<UserSkillData> list = new List<UserSkillData>();
        // An entry is null if its skill table is not loaded, and the table indexer throws for an
        // id it lacks.
        list.Add(getSkillByID(model.skillid1, 1));
        list.Add(getSkillByID(model.skillid2, 2));
        list.Add(getSkillByID(model.skillid3, 3));
        list.Add(GetPSkillById(model.skillid4, 4));
        return list;
    }

	/// <summary>
	/// Wraps the active skill model in a new UserSkillData holding the id, the model and the slot
	/// type.
	/// </summary>
	private static UserSkillData getSkillByID(string skillId, int type)
	{
        if(GameConfig.dicSkill == null)
        {
            return null;
        }
		SkillModel model = GameConfig.dicSkill[skillId];
        UserSkillData data = new UserSkillData();
        data.skillID = model.id;
        data.smodel = model;
        data.Type = type;

        return data;
	}

    /// <summary>
    /// Works like getSkillByID but reads the passive table and fills pmodel instead of smodel.
    /// </summary>
    private static UserSkillData GetPSkillById(string skillID, int type)
	{
        if(GameConfig.dicPassive == null)
        {
            return null;
        }
		PassiveSkillModel model = GameConfig.dicPassive[skillID];
        
        UserSkillData data = new UserSkillData();
        data.skillID = model.id;
        data.pmodel = model;
        data.Type = type;

        return data;
	}

    /// <summary>
    /// Writes each skill's current id into the matching slot of the general's config by Type. Types
    /// outside 1 to 4 are ignored, and an unknown general or a null list changes nothing.
    /// </summary>
    public static void SetUserSkillData(int generalID, List<UserSkillData> listSkill)
	{
        if(listSkill == null || GameConfig.dicGeneralsConf == null || !GameConfig.dicGeneralsConf.ContainsKey(generalID))
        {
            return;
        }
        GeneralsModel model = GameConfig.dicGeneralsConf[generalID];
        foreach (var item in listSkill)
        {
            switch(item.Type)
            {
            case 1:
                model.skillid1 = item.skillID;
                break;
            case 2:
                model.skillid2 = item.skillID;
                break;
            case 3:
                model.skillid3 = item.skillID;
                break;
            case 4:
                model.skillid4 = item.skillID;
                break;
            default:
                break;
            }
        }
        // Storing the model back keeps the change even if GeneralsModel is a value type.
        GameConfig.dicGeneralsConf[generalID] = model;
	}
}
