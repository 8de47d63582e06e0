/*
 * Turns a configured drop table into pickup items at a world position. GetItem rolls each rate
 * entry of the keyed table against the store for the current difficulty and hands each hit to
 * CreateItem, which spawns a pooled pickup prefab and initialises its BuffMove. Except for monster
 * waves, temporary magic effects add extra potions, a bonus item, a gold multiplier or a second
 * weapon on top of the rolled items.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class DropItemControl : MonoBehaviour 
{
    /// <summary>
    /// Pickup prefabs, indexed by whatever ItemIDTypeManager.GetBuffIconIndex returns for an item's
    /// type.
    /// </summary>
    public GameObject[] buffGo;

    public void GetItem(string key, Vector3 vec, BattleEventType type)
    {
        // Unknown keys drop nothing.
        if (!GameConfig.dicDrop.ContainsKey(key))
        {
            return;
        }

        // A null list means that bonus is off; a list is created only when the matching temporary
        // magic is available, and the stores below then fill it.
        List<StoreItemModel> curAttItemList = null;
        bool bonusEquip = false;
        List<StoreItemModel> curBonusItemList = null;
        int tempMoneyBonus = 1;

        bool isBonusWeapon = false;

        // Monster waves skip all four bonus checks, so none of the temporary magic values is
        // queried for them.
        if (type != BattleEventType.MonsterWave)
        {
            if (UserData.UseTemporaryMagicValue(MagicTypeEnum.GetAttItem))
            {
                curAttItemList = new List<StoreItemModel>();
            }   
            if (UserData.UseTemporaryMagicValue(MagicTypeEnum.GetMagic))
            {
                curBonusItemList = new List<StoreItemModel>();
            }
            if (UserData.UseTemporaryMagicValue(MagicTypeEnum.GetMoney))
            {
                tempMoneyBonus *= 2;
            }
            float moneyBonus = UserData.GetMagicValue(MagicTypeEnum.DefeatBossGetMoney);
            if (moneyBonus > 0)
            {
                // The cast truncates: GetMoney gives 2, and a DefeatBossGetMoney of 3.7 multiplies
                // that by 3, for a gold factor of 6.
                tempMoneyBonus *= (int)moneyBonus;
            }
        }
        

        //判断根据概率掉落不同商店
        List<DropRateModel> listRate = GameConfig.dicDrop[key].listRate;
        vec.z = -3f;
        foreach (DropRateModel model in listRate)
        {
            //如果有属性掉落要加的buff，先配置
            if ((curAttItemList != null || curBonusItemList != null) && model.store[Globe.CurChapterLevel] != -1)
            {
                // Each rate entry picks its store by the current difficulty, so store must have an
                // entry for every level from 0 to 3; a store of -1 adds nothing.
                int storekey = model.store[Globe.CurChapterLevel];
                StoreModel tmpStore = GameConfig.dicStore[storekey];
                foreach (StoreItemModel storeItem in tmpStore.listItem)
                {
                    if (curAttItemList != null && storeItem.itemID >= 4 && storeItem.itemID <= 49)
                    {
                        curAttItemList.Add(storeItem);
                    }
                    if (curBonusItemList != null && storeItem.itemID >= 100 && storeItem.itemID <= 999)
                    {
                        curBonusItemList.Add(storeItem);
                    }
                }
            }

            // Each entry rolls times independently; droprate is out of 10000, so 2500 is a 25%
            // chance per roll.
            for (int i = 0; i < model.times; i++)
            {
                int radidNum = Random.Range(1, 10001);
                if (radidNum <= model.droprate)
                {
                    int ID = model.store[Globe.CurChapterLevel];
                    if (ID == -1) continue;

                    StoreModel store = GameConfig.dicStore[ID];
                    // A second roll picks the first item whose inclusive range
                    // droprate..droprateend contains it; if no range matches, that roll drops
                    // nothing.
                    radidNum = Random.Range(1, 10001);

                    foreach (StoreItemModel storeItem in store.listItem)
                    {
                        if (radidNum <= storeItem.droprateend && radidNum >= storeItem.droprate)
                        {
                            // quantityS pickups are spawned, each carrying quantity; only gold (ID
                            // 1) has its quantity scaled by the money factor.
                            for (int j = 0; j < storeItem.quantityS; j++)
                            {
                                if (storeItem.itemID == 1)           //特殊处理金币掉落
                                {
                                    CreateItem(storeItem.itemID, storeItem.quantity * tempMoneyBonus, vec);
                                }
                                else
                                {
                                    if (storeItem.itemID == 1000)
                                    {
                                        isBonusWeapon = true;
                                    }
                                    CreateItem(storeItem.itemID, storeItem.quantity, vec);
                                }
                            }

                            break;
                        }
                    }
                }
            }
        }

        //投入额外掉落属性的药品，竖着三连吧
        if (curAttItemList != null && curAttItemList.Count > 0)
        {
            // Three picks with replacement, so the same potion can come up more than once.
            for (int i = 0; i < 3; i++)
            {
                int ran = Random.Range(0, curAttItemList.Count);
                StoreItemModel storeItem = curAttItemList[ran];
                CreateItem(storeItem.itemID, storeItem.quantity, vec);
            }
        }

        if (curBonusItemList != null && curBonusItemList.Count > 0)
        {
            int ran = Random.Range(0, curBonusItemList.Count);
            StoreItemModel storeItem = curBonusItemList[ran];
            CreateItem(storeItem.itemID, storeItem.quantity, vec);

        }

        // The extra weapon needs a weapon (ID 1000) from the normal rolls; because of
        // short-circuiting, GetWeapon is queried only when one dropped.
        if (isBonusWeapon && UserData.UseTemporaryMagicValue(MagicTypeEnum.GetWeapon))
        {
            bonusEquip = true;
        }

        if (bonusEquip == true)
        {
            CreateItem(1000, 1, vec);
        }
    }

    /// <summary>
    /// The third argument is passed to BuffMove.init as the amount; each call spawns one object
    /// from the Container pool.
    /// </summary>
    public void CreateItem(int itemID, int quality, Vector3 vec)
    {
        ItemIDType type = (ItemIDType)itemID;

        int index = ItemIDTypeManager.GetBuffIconIndex(type);

        Transform tran = PoolManager.Pools["Container"].Spawn(buffGo[index].transform, vec, Quaternion.identity);
        tran.GetComponent<BuffMove>().init(itemID, quality);
    }

}
