/*
 * Holds the player's magic gem records, keyed by gem type, and the gem slot records, keyed by slot
 * index, in two static dictionaries. initMaigcData fills both from DataManager strings whose
 * records are joined with '*', so it has to run before any other method here reads them. Each
 * method that changes a record reads it, edits it, writes it back, then calls SaveMagicData or
 * SaveMagicSlotData to persist the whole dictionary. Gems start as locked piece counters and
 * become usable through fusion. Up to five can be equipped at once. Purchased or rewarded copies
 * raise a per-type count, and any slot showing that type picks it up.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MagicManager
{
    // 用户魔法宝石数据
    public static Dictionary<int, UserMaigcData> dicMagicData = new Dictionary<int, UserMaigcData>();
    // 魔法宝石插槽数据
    private static Dictionary<int, UserMagicSlotData> dicMagicSlot = new Dictionary<int, UserMagicSlotData>();

    /// <summary>
    /// Loads both dictionaries, creating and saving defaults when nothing is stored. Clearing first
    /// makes a repeated call rebuild the entries rather than add them twice.
    /// </summary>
    public static void initMaigcData()
    {
        dicMagicData.Clear();
        dicMagicSlot.Clear();
        // 初始化魔法宝石

        string sMagicData = DataManager.GetString("User_Magic_Data");
        if (sMagicData != null && sMagicData != string.Empty)
        {
            // Empty segments, such as one after a trailing '*', are skipped. Dictionary.Add throws
            // if two stored records share a type, so the saved string has to hold one record per
            // type.
            string[] sMagicDatas = sMagicData.Split(new char[] { '*' });
            foreach (string s in sMagicDatas)
            {
                if (s == string.Empty || s == null)
                    continue;
                UserMaigcData umd = new UserMaigcData();
                umd.ParseString(s);
                dicMagicData.Add(umd.type, umd);

                // Gems whose type is in Globe.Magic_Tmp_Types also have their num registered in
                // UserData.dicUseMagicByType under the same type.
                if (CheckMagicIsTmp(umd.id))
                {
                    // 当前放入的临时魔法宝石
                    UserData.dicUseMagicByType.Add(umd.type, umd.num);
                }
            }
        }
        else
        {
            // With no stored gem data, one locked record with zero pieces is made for every
            // configured gem, so GameConfig.dicMagic must already be loaded. Saving right away
            // means the next launch takes the parsing branch.
            foreach (MagicModel mm in GameConfig.dicMagic.Values)
            {
                UserMaigcData umdTmp = new UserMaigcData();
                umdTmp.id = mm.id;
                umdTmp.type = mm.type;
                // Stored quality is the model's quality plus one; every record built in this class
                // applies the same offset.
                umdTmp.quality = mm.quality + 1;
                umdTmp.amount = 0;
                umdTmp.status = -1;
                umdTmp.model = mm;
                dicMagicData.Add(umdTmp.type, umdTmp);
            }

            SaveMagicData();
        }

        string sMagicSlotData = DataManager.GetString("User_Magic_Slot_Data");
        if (sMagicSlotData == null || sMagicSlotData == string.Empty)
        {
            // On first run six locked slots are serialized. Slot 0 is then unlocked and its string
            // rebuilt, because sStrUMSD[0] was written while its status was still -1. A new player
            // therefore starts with one usable slot.
            string[] sStrUMSD = new string[6];
            UserMagicSlotData slotData = null;
            for (int i = 0; i < 6; i++)
            {
                slotData = new UserMagicSlotData();
                slotData.slot = i;
                slotData.status = -1;
                sStrUMSD[i] = slotData.GetString();
                dicMagicSlot.Add(i, slotData);
            }

            slotData = dicMagicSlot[0];
            slotData.status = 0;
            sStrUMSD[0] = slotData.GetString();
            // Writing the edited record back keeps the change whether the record type is a class
            // or a struct; the same read-edit-write pattern recurs throughout.
            dicMagicSlot[0] = slotData;

            DataManager.SetString("User_Magic_Slot_Data", string.Join("*", sStrUMSD));
        }
        else
        {
            // Each stored slot is keyed by its own parsed slot number, not by its position in the
            // string.
            string[] sMagicDatas = sMagicSlotData.Split(new char[] { '*' });
            foreach (string s in sMagicDatas)
            {
                if (s == null || s == string.Empty)
                    continue;

                UserMagicSlotData sdm = new UserMagicSlotData();
                sdm.ParseString(s);
                dicMagicSlot.Add(sdm.slot, sdm);
            }
        }
    }

    #region 临时魔力石购买

    /// <summary>
    /// Looks up the stored record by gem id, not by type, so a stored gem of the same type but
    /// another id does not match. Otherwise it returns a new isTmp record with num 0 that is never
    /// added to dicMagicData.
    /// </summary>
    public static UserMaigcData GetUserTmpMagic(int magicID)
    {
        // 查找是否有身为已解锁魔法宝石用户
        foreach (UserMaigcData umd in dicMagicData.Values)
        {
            if (umd.id == magicID)
                return umd;
        }

        // 没有解锁就返回临时魔法数据
        UserMaigcData umdTemp = new UserMaigcData();
        umdTemp.id = magicID;
        umdTemp.isTmp = true;
        umdTemp.model = MagicManager.GetMagicModelByID(magicID);
        umdTemp.num = 0;
        umdTemp.type = umdTemp.model.type;
        umdTemp.quality = umdTemp.model.quality + 1;

        return umdTemp;
    }

    /// <summary>
    /// 购买临时魔法
    /// </summary>
    public static void BuyTmpMagic(int magicID, int cost)
    {
        // The cost is deducted before the gem record changes; SaveMoney takes a signed amount, and
        // positive values credit money elsewhere in this class.
        UserManager.SaveMoney(-cost);

        MagicModel mm = MagicManager.GetMagicModelByID(magicID);
        UserMaigcData umd = null;
        // An existing record of the type, locked or not, just gains one copy; otherwise a new
        // temporary record starts at num 1 with value -1.
        if (dicMagicData.ContainsKey(mm.type))
        {
            umd = dicMagicData[mm.type];
            umd.num++;
        }
        else
        {
            umd = new UserMaigcData();
            umd.id = magicID;
            umd.model = mm;
            umd.type = umd.model.type;
            umd.quality = mm.quality + 1;
            umd.value = -1;
            umd.isTmp = true;
            umd.num = 1;
        }

        //保存
        dicMagicData[mm.type] = umd;

        SaveMagicData();

        //显示在槽中
        int slot = GetSlotByType(mm.type);
        // A slot already showing a gem of this type receives the updated record so its count stays
        // current; otherwise the slots are left unchanged.
        if (slot != -1)
        {
            UserMagicSlotData umsd = dicMagicSlot[slot];
            umsd.umd = umd;
            dicMagicSlot[slot] = umsd;
            SaveMagicSlotData();
        }
        
        // Each purchase counts once toward the Shopping achievement.
        int achievementID = AchievementManager.Do((int)DailyMissionTypeEnum.Shopping, 1, true, -1);
        // Do returns -1 when no achievement completes. A RewardType of -1 selects the
        // GetAchievement message instead of GetAchievementReward.
        if (achievementID != -1)
        {
            AchievementModel am = GameConfig.dicAchievementID[achievementID];
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
            if (am.RewardType == -1)
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievement, am.name);
            }
            else
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievementReward, am.name);
            }
        }
    }
    #endregion

    #region 槽操作
    /// <summary>
    /// 获取放魔法宝石槽数量
    /// </summary>
    public static List<UserMagicSlotData> GetMagicSlotList()
    {
        // Returns a new list in dictionary enumeration order, so adding or removing entries does
        // not change the slots.
        List<UserMagicSlotData> rtn = new List<UserMagicSlotData>();
        foreach (UserMagicSlotData umsd in dicMagicSlot.Values)
        {
            rtn.Add(umsd);
        }

        return rtn;
    }

    /// <summary>
    /// 获取魔法宝石槽目前数量
    /// </summary>
    public static int GetMagicSlotCount()
    {
        // Counts every slot whose status is not -1, whether or not it holds a gem. Example: a new
        // player has slot 0 at 0 and five slots at -1, giving 1.
        int rtn = 0;
        foreach (UserMagicSlotData umsd in dicMagicSlot.Values)
        {
            if (umsd.status != -1)
                rtn++;
        }

        return rtn;
    }

    /// <summary>
    /// 解锁魔法宝石位置
    /// </summary>
    public static void UnLockMagicSlot(int slot)
    {
        if (dicMagicSlot == null)
            return;

        // An index not in dicMagicSlot throws from the indexer.
        UserMagicSlotData umsd = dicMagicSlot[slot];
        umsd.status = 0;

        dicMagicSlot[slot] = umsd;

        SaveMagicSlotData();
    }

    /// <summary>
    /// 根据魔法宝石类型获取槽
    /// </summary>
    public static int GetSlotByType(int type)
    {
        // Returns the first slot in enumeration order whose displayed gem has the given type, or
        // -1; BuyTmpMagic and GetMagicReward use -1 to skip the slot update.
        int slot = -1;
        foreach (int sl in dicMagicSlot.Keys)
        {
            UserMagicSlotData umsd = dicMagicSlot[sl];
            if (umsd.umd != null && umsd.umd.type == type)
            {
                slot = sl;
                break;
            }
        }

        return slot;
    }

    /// <summary>
    /// 获取空的魔法宝石槽
    /// </summary>
    public static int GetTmpSlot()
    {
        // Returns the first slot with status 0, falling back to 0 when none has it, which is also
        // slot 0's index.
        foreach (int slot in dicMagicSlot.Keys)
        {
            if (dicMagicSlot[slot].status == 0)
                return slot;
        }

        return 0;
    }
    #endregion

    /// <summary>
    /// 装备上魔法宝石
    /// </summary>
    public static bool DoMagicEquipOn(int magicType)
    {
        // Equipping fails for an unknown type, when five gems already have status Used, or while
        // the gem is locked below 0. Example: with five in use, a sixth valid gem returns false
        // and nothing is saved.
        if (!dicMagicData.ContainsKey(magicType))
            return false;

        if (MagicManager.GetUserUsedMagicList().Count >= 5)
            return false;

        UserMaigcData umd = dicMagicData[magicType];
        if (umd.status < 0)
            return false;

        umd.status = (int)MagicUsed.Used;

        dicMagicData[magicType] = umd;
        SaveMagicData();

        return true;
    }

    /// <summary>
    /// 卸载魔法宝石
    /// </summary>
    public static bool DoMagicEquipDown(int magicType)
    {
        if (!dicMagicData.ContainsKey(magicType))
            return false;

        UserMaigcData umd = dicMagicData[magicType];
        // Only a gem currently in use can be removed; it returns to status 0, unlocked but
        // unequipped.
        if (umd.status != (int)MagicUsed.Used)
            return false;

        umd.status = 0;

        dicMagicData[magicType] = umd;
        SaveMagicData();

        return true;
    }

    /// <summary>
    /// 卖出魔法宝石碎片
    /// </summary>
    public static int SellMagicPiece(int type)
    {
        // Removes one piece, credits the model's price and returns it. The type must already be
        // stored or the indexer throws.
        UserMaigcData umd = dicMagicData[type];
        umd.amount--;

        dicMagicData[type] = umd;
        SaveMagicData();

        int price = umd.model.price;
        UserManager.SaveMoney(price);

        return price;
    }

    /// <summary>
    /// 保存魔法宝石碎片
    /// </summary>
    public static void SaveMagicPiece(UserMaigcData umd)
    {
        // Adds the argument's piece amount to the stored record of the same type; only type and
        // amount are read from it, as built by GetMagicPieceData.
        UserMaigcData savedPieceMD = dicMagicData[umd.type];
        savedPieceMD.amount += umd.amount;

        dicMagicData[umd.type] = savedPieceMD;
        SaveMagicData();
    }

    /// <summary>
    /// 获取魔法宝石碎片数据
    /// </summary>
    public static UserMaigcData GetMagicPieceData(int magicID, int num)
    {
        // Builds an unsaved locked record holding num pieces, suitable for SaveMagicPiece.
        MagicModel mm = GetMagicModelByID(magicID);
        UserMaigcData umd = new UserMaigcData();
        umd.id = magicID;
        umd.model = mm;
        umd.type = umd.model.type;
        umd.status = -1;
        umd.quality = umd.model.quality + 1;
        umd.amount = num;
        return umd;
    }

    /// <summary>
    /// 融合魔法宝石
    /// </summary>
    public static bool FusionMagic(UserMaigcData umd)
    {
        if (!dicMagicData.ContainsKey(umd.type))
            return false;

        // model.amount is the number of pieces fusion needs. Example: needing 10 with 7 held shows
        // text 200121 and returns false; neither failure path changes anything.
        if (umd.amount < umd.model.amount)
        {
            InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
            InformationManager.AddImediatly(InformationEnum.Other, TextManager.GetText(200121));
            return false;
        }

        if (umd.model.cost > UserData.Money)
        {
            InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
            InformationManager.AddImediatly(InformationEnum.NoMoney);
            return false;
        }

        // On success the passed record replaces the stored one with status 0 and a random value,
        // then the cost is deducted and MergeMagicGem progress is counted.
        umd.status = 0;
        umd.RandomValue();
        dicMagicData[umd.type] = umd;
        UserManager.SaveMoney(-umd.model.cost);
        SaveMagicData();

        int achievementID = AchievementManager.Do((int)DailyMissionTypeEnum.MergeMagicGem, 1, true, -1);
        if (achievementID != -1)
        {
            AchievementModel am = GameConfig.dicAchievementID[achievementID];
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
            if (am.RewardType == -1)
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievement, am.name);
            }
            else
            {
                InformationManager.AddImediatly(InformationEnum.GetAchievementReward, am.name);
            }
        }

        return true;
    }

    public static void GetMagicReward(int magicID)
    {
        // Same gem update as BuyTmpMagic but with no charge or achievement, and a newly created
        // record is not marked isTmp.
        MagicModel mm = MagicManager.GetMagicModelByID(magicID);
        UserMaigcData umd = null;
        if (dicMagicData.ContainsKey(mm.type))
        {
            umd = dicMagicData[mm.type];
            umd.num++;
        }
        else
        {
            umd = new UserMaigcData();
            umd.id = magicID;
            umd.model = mm;
            umd.type = umd.model.type;
            umd.quality = mm.quality + 1;
            umd.value = -1;
            umd.num = 1;
        }

        //保存
        dicMagicData[mm.type] = umd;
        SaveMagicData();

        //显示在槽中
        int slot = GetSlotByType(mm.type);
        if (slot != -1)
        {
            UserMagicSlotData umsd = dicMagicSlot[slot];
            umsd.umd = umd;
            dicMagicSlot[slot] = umsd;
            SaveMagicSlotData();
        }
    }

    /// <summary>
    /// 消耗魔法宝石
    /// </summary>
    public static void ExpendMagic(int type, int num)
    {
        // Unknown types are ignored without saving. When num falls to 0 or below, the whole record
        // is removed, piece amount and status included. Example: num 2 minus 3 gives -1 and
        // removes the type.
        UserMaigcData umd = GetUserMaigcByType(type);
        if (umd == null)
            return;
        umd.num -= num;
        if (umd.num <= 0)
        {
            dicMagicData.Remove(type);
        }
        else
        {
            dicMagicData[type] = umd;
        }

        SaveMagicData();
    }

    /// <summary>
    /// 保存魔法宝石数据
    /// </summary>
    public static void SaveMagicData()
    {
        // Serializes records in enumeration order joined by '*'. An empty dictionary saves an
        // empty string, which initMaigcData treats as no data and replaces with default locked
        // records.
        string[] sStrUMD = new string[dicMagicData.Count];
        int count = 0;
        foreach (KeyValuePair<int, UserMaigcData> kv in dicMagicData)
        {
            sStrUMD[count] = kv.Value.GetString();
            ++count;
        }

        DataManager.SetString("User_Magic_Data", string.Join("*", sStrUMD));
    }

    /// <summary>
    /// 保存魔法宝石槽数据
    /// </summary>
    public static void SaveMagicSlotData()
    {
        string[] sStrUMSD = new string[dicMagicSlot.Count];
        int count = 0;
        foreach (KeyValuePair<int, UserMagicSlotData> kv in dicMagicSlot)
        {
            sStrUMSD[count] = kv.Value.GetString();
            ++count;
        }

        DataManager.SetString("User_Magic_Slot_Data", string.Join("*", sStrUMSD));
    }

    /// <summary>
    /// 获取玩家使用中的魔法宝石
    /// </summary>
    public static List<UserMaigcData> GetUserUsedMagicList()
    {
        // DoMagicEquipOn compares this list's count with the five-gem limit.
        List<UserMaigcData> rtn = new List<UserMaigcData>();
        foreach (UserMaigcData umd in dicMagicData.Values)
        {
            if (umd.status == (int)MagicUsed.Used)
                rtn.Add(umd);
        }

        return rtn;
    }

    /// <summary>
    /// 获取魔法宝石数据
    /// </summary>
    public static UserMaigcData GetUserMaigcByType(int magicType)
    {
        // Returns null for an unknown type instead of throwing, which ExpendMagic relies on.
        if (!dicMagicData.ContainsKey(magicType))
            return null;

        return dicMagicData[magicType];
    }

    /// <summary>
    /// 获取魔法m宝石Model
    /// </summary>
    public static MagicModel GetMagicModelByID(int magicID)
    {
        // Indexes GameConfig.dicMagic directly, so an unknown id throws KeyNotFoundException.
        return GameConfig.dicMagic[magicID];
    }

    /// <summary>
    /// 根据魔法宝石类型获取魔法宝石
    /// </summary>
    public static MagicModel GetMagicModelByType(int type)
    {
        // Linear scan returning the first configured model of the type, or null.
        foreach (MagicModel mm in GameConfig.dicMagic.Values)
        {
            if (mm.type == type)
                return mm;
        }

        return null;
    }

    /// <summary>
    /// 检测是否临时魔法宝石
    /// </summary>
    public static bool CheckMagicIsTmp(int magicID)
    {
        // Returns false while the configuration is not loaded; an id missing from it throws. A gem
        // counts as temporary when its model's type is in Globe.Magic_Tmp_Types.
        if (GameConfig.dicMagic == null)
            return false;

        MagicModel mm = GameConfig.dicMagic[magicID];
        foreach (int type in Globe.Magic_Tmp_Types)
        {
            if (mm.type == type)
                return true;
        }

        return false;
    }

    /// <summary>
    /// 获取魔法宝石列表（魔法宝石商店）
    /// </summary>
    public static List<UserMaigcData> GetMagicList()
    {
        List<UserMaigcData> list = new List<UserMaigcData>();
        foreach (UserMaigcData umd in dicMagicData.Values)
        {
            list.Add(umd);
        }

        // Sorted ascending by id for the shop list.
        list.Sort(delegate(UserMaigcData x, UserMaigcData y)
        {
            return x.id.CompareTo(y.id);
        });

        return list;
    }

    public static string GetMaigcDesc(UserMaigcData umd)
    {
        if (umd == null || umd.model == null)
            return string.Empty;

        // Percentage types multiply value by 100 and append '%', so 0.25 reads 25%; the other
        // listed types insert value as is. Unlisted types return the description unformatted.
        switch ((MagicTypeEnum)umd.model.type)
        {
            case MagicTypeEnum.HpUp:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.WakanUp:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.AtkUP:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.DefUp:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.SpeedUp:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.DefendBreakUp:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.MoneyUp:
                return string.Format(umd.model.description, (umd.value * 100) + "%");
            case MagicTypeEnum.WakanGetUp:
                return string.Format(umd.model.description, (umd.value * 100) + "%");
            case MagicTypeEnum.HpRecoverByHurt:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.HpUpPS:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.WakanUpPS:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.AttUpIfWei:
                return string.Format(umd.model.description, (umd.value * 100) + "%");
            case MagicTypeEnum.AttUpIfShu:
                return string.Format(umd.model.description, (umd.value * 100) + "%");
            case MagicTypeEnum.AttUpIfWu:
                return string.Format(umd.model.description, (umd.value * 100) + "%");
            case MagicTypeEnum.AttUpIfOther:
                return string.Format(umd.model.description, (umd.value * 100) + "%");
            case MagicTypeEnum.WakanBeginGet:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.GetItemRange:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.WakanCountMaxUp:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.BuffTime:
                return string.Format(umd.model.description, umd.value);
            case MagicTypeEnum.AllHpRecoverPS:
                return string.Format(umd.model.description, umd.value);
        }

        return umd.model.description;
    }

}
