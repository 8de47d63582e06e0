/*
 * Keeps each general's equipment in memory as a dictionary keyed by general id and mirrors it to
 * one saved string under "User_Equip_Data". initEquipData rebuilds the dictionary by splitting
 * that string on '*' and parsing each record. Every change (equipping, unequipping, pickup or
 * sale) edits the lists and then calls SaveEquipData, which joins them back with the same
 * separator. An item counts as equipped when its status is 1, and a slot counts as empty when its
 * equipID is 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备管理
/// </summary>
public class EquipManager
{
    /// <summary>
    /// 所有装备的数据
    /// </summary>
    private static Dictionary<int, UserEquipList> dicUserEquips = new Dictionary<int, UserEquipList>();

    /// <summary>
    /// 初始化装备的基本信息
    /// </summary>
    public static void initEquipData()
    {
        // Clearing first lets this run again without Add throwing on generals that are already
        // loaded.
        dicUserEquips.Clear();

        string strEquipData = DataManager.GetString("User_Equip_Data");

        //如果没存过任何东西的话，就为null，否则就为string.empty
        if (strEquipData == null || strEquipData == string.Empty)
        {
            return;
        }

        // Records are separated by '*', the separator SaveEquipData joins with, so "A*B" yields
        // two lists. An empty segment, such as the one between two adjacent separators, is
        // skipped.
        string[] userEquipData = strEquipData.Split('*');

        //for each general
        foreach (string userEquip in userEquipData)
        {
            if (userEquip == string.Empty || userEquip == null)
            {
                continue;
            }

            UserEquipList uel = new UserEquipList();
            uel.ParseString(userEquip);
            // Add throws if two records parse to the same generalID.
            dicUserEquips.Add(uel.generalID, uel);
        }
    }

    /// <summary>
    /// 根据武将来获取已经装备的装备信息
    /// </summary>
    /// <param name="generalID">武将的ID</param>
    public static UserEquipList GetGeneralEquips(int generalID)
    {

        // A general with no saved record gets a fresh list that carries only the id, and that list
        // is not added to the dictionary here.
        UserEquipList uel = new UserEquipList();
        uel.generalID = generalID;

        if (dicUserEquips != null && dicUserEquips.ContainsKey(generalID))
        {
            return dicUserEquips[generalID];
        }
        else
        {
            return uel;
        }
    }

    /// <summary>
    /// 获取已装备装备
    /// </summary>
    public static UserEquipModel GetGeneralUseEquip(int generalID)
    {
        UserEquipList uel = GetGeneralEquips(generalID);
        foreach (UserEquipModel uem in uel.listEquip)
        {
            // Status 1 marks the equipped item. The first such item in list order is returned, or
            // null when there is none.
            if (uem.status == 1)
            {
                return uem;
            }
        }

        return null;
    }


    /// <summary>
    /// 装备装备
    /// </summary>
    /// <param name="generalID">武将的ID</param>
    /// <param name="equipData">要幻装的装备数据</param>
    public static void EquipOn(int generalID, UserEquipModel equipData)
    {
        if (equipData == null)
        {
            return;
        }

        UserEquipList uel = GetGeneralEquips(generalID);
        // One pass both equips and unequips: any other item with status 1 drops to 0, and every
        // item with the requested uniqID gets 1, so afterwards only that uniqID is marked
        // equipped.
        foreach (UserEquipModel uem in uel.listEquip)
        {
            if (uem.uniqID != equipData.uniqID && uem.status == 1)
            {
                uem.status = 0;
            }
            if (uem.uniqID == equipData.uniqID)
            {
                uem.status = 1;
            }
        }

        SaveEquipData();
    }

    /// <summary>
    /// 脱下装备
    /// </summary>
    /// <param name="generalID">武将的id</param>
    /// <param name="equipData">装备的数据</param>
    public static void EquipDown(int generalID, UserEquipModel equipData)
    {
        if (equipData == null)
        {
            return;
        }

        UserEquipList uel = GetGeneralEquips(generalID);
        foreach (UserEquipModel uem in uel.listEquip)
        {
            if (uem.uniqID == equipData.uniqID)
            {
                uem.status = 0;
            }
        }
        SaveEquipData();
    }

    #region 装备获得的时候就缓存在身上
    /// <summary>
    /// 拾取装备之后装备
    /// </summary>
    /// <param name="equipData">装备数据</param>
    public static void PickupEquip(UserEquipModel equipData)
    {
        UserEquipList uel = GetGeneralEquips(equipData.generalID);
        // The picked-up item replaces the first slot whose equipID is 0. If no slot is empty, the
        // item is not placed, but the list is still stored and saved below.
        for (int i = 0; i < uel.listEquip.Count; i++)
        {
            UserEquipModel uem = uel.listEquip[i];
            if (uem.equipID == 0)
            {
                uel.listEquip[i] = equipData;
                break;
            }
        }

        // Writing the list back makes a fresh list from GetGeneralEquips part of the saved data
        // the first time a general picks something up.
        if (!dicUserEquips.ContainsKey(uel.generalID))
        {
            dicUserEquips.Add(uel.generalID, uel);
        }
        else
        {
            dicUserEquips[uel.generalID] = uel;
        }

        SaveEquipData();

        // Do returns -1 when no achievement is reached and otherwise a key into dicAchievementID.
        // The sound is set before queueing because InformationManager.Add resets it afterwards.
        int index = AchievementManager.Do(AchievementTypeEnum.GetWeapon, 1, false, equipData.equipID);
        if (index != -1)
        {
            AchievementModel achModel = GameConfig.dicAchievementID[index];
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
            if (achModel.RewardType == -1)
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievement, achModel.name);
            }
            else
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievementReward, achModel.name);
            }
        }

    }
    #endregion

    #region 删除装备
    /// <summary>
    /// 删除装备
    /// </summary>
    /// <param name="uemData">装备信息</param>
    private static void RemoveEquip(UserEquipModel uemData)
    {
        UserEquipList uel = GetGeneralEquips(uemData.generalID);
        for (int i = 0; i < uel.listEquip.Count; i++)
        {
            UserEquipModel uem = uel.listEquip[i];
            // Matching uses == on the model rather than its uniqID. The slot is cleaned in place,
            // so the list keeps its length.
            if (uem == uemData)
            {
                uel.listEquip[i].Clean();
                break;
            }
        }

        dicUserEquips[uel.generalID] = uel;
        SaveEquipData();
    }
    #endregion

    /// <summary>
    /// 卖装备
    /// </summary>
    /// <param name="uem">装备信息</param>
    public static int SellEquip(UserEquipModel uem)
    {
        if (uem == null)
        {
            return 0;
        }

        // The price is read before RemoveEquip runs, then credited to the player and returned. A
        // null model returns 0 and changes nothing.
        int equipSales = uem.model.price;
        UserManager.SaveMoney(uem.model.price);
        RemoveEquip(uem);

        return equipSales;
    }

    #region 改变装备后保存到手机上

    /// <summary>
    /// 保存数据到手机上
    /// </summary>
    private static void SaveEquipData()
    {
        string[] strEquip = new string[dicUserEquips.Count];
        int i = 0;
        foreach (KeyValuePair<int, UserEquipList> kv in dicUserEquips)
        {
            strEquip[i] = kv.Value.GetString();
            i++;
        }

        DataManager.SetString("User_Equip_Data", string.Join("*", strEquip));
    }

    #endregion

    /// <summary>
    /// 通过equipid 拿到该装备的装备数据
    /// </summary>
    /// <param name="equipID"></param>
    /// <returns></returns>
    public static EquipmentModel getEquipByEquipID(int equipID)
    {
        if (GameConfig.dicEquipment == null)
        {
            return null;
        }
        // Ids are matched by scanning the values rather than by dictionary key. Null is returned
        // when the table is missing or no entry matches.
        foreach (EquipmentModel ce in GameConfig.dicEquipment.Values)
        {
            if (ce.id == equipID)
            {
                return ce;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据角色ID 和需求将领的装备等级 获取装备id
    /// </summary>
    public static UserEquipModel GetEquipIDByOwnerAndLevel(int owner, int chapterLevel, int chapter)
    {
        EquipmentModel equiProtoType = null;
        // The first prototype with this owner and a quality equal to chapterLevel wins. Failing
        // that, the first one with just the same owner is used.
        foreach (EquipmentModel ee in GameConfig.dicEquipment.Values)
        {
            if (ee.ascription == owner && ee.quality == chapterLevel)
            {
                equiProtoType = ee;
                break;
            }
        }
        if (equiProtoType == null)
        {
            foreach (EquipmentModel ee in GameConfig.dicEquipment.Values)
            {
                if (ee.ascription == owner)
                {
                    equiProtoType = ee;
                    break;
                }
            }
        }
        // The returned model gets random attributes between the chapter's attrMin and attrMax, and
        // this manager does not store it.
        ChapterModel chapterModel = ChapterManager.GetChapterModel(chapter);
        UserEquipModel equip = new UserEquipModel();
        equip.SetRandomValue(equiProtoType, chapterModel.attrMin, chapterModel.attrMax);
        return equip;
    }

}
