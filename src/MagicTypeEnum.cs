/*
 * Magic effect kinds, which the existing comments split into percentage attributes from 1 to 99
 * and whole values from 100.
 */
using UnityEngine;


public enum MagicTypeEnum
{
    // 1-99：百分比属性
    HpUp = 1,
    WakanUp = 2,
    AtkUP = 3,
    DefUp = 4,
    SpeedUp = 5,
    DefendBreakUp = 6,
    MoneyUp = 7,
    WakanGetUp = 8,
    HpRecoverByHurt = 9,
    HpUpPS = 10,
    WakanUpPS = 11,
    /// <summary>
    /// AttUpIfWei is 13 and AttUpIfShu is 12, so declared order differs from numeric order here.
    /// </summary>
    AttUpIfWei = 13,
    AttUpIfShu = 12,
    AttUpIfWu = 14,
    AttUpIfOther = 15,
    WakanBeginGet = 16,
    
    /// <summary>
    /// Ids 17 through 26 continue the percentage range with no gaps.
    /// </summary>
    GetItemRange = 17,
    WakanCountMaxUp = 18,
    BuffTime = 19,
    AllHpRecoverPS = 20,
    CriticalAddTime = 21,
    CriticalAtkReduce = 22,

    WakanFull = 23,
    DeadOneFullState = 24,
    DefeatBossGetMoney = 25,
    AddWakanByHurt = 26,

    // 完整值
    GetWakanAmount = 100,
    RecoverHp = 101,
    ImproveSkill = 102,
    ImproveAtt = 103,
    GetAttItem = 104,
    GetWeapon = 105,
    GetMagic = 106,
    GetMoney = 107,
    HpRecoverByHurtSever = 108,
    CriticalAddTimeSever = 109,
    HurtReduceSever = 110
}
