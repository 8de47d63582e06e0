using UnityEngine;

// 属性影响类型
public enum AttrEffectEnum
{
    /// <summary>
    /// Null is -1 and zero has no member, so an unassigned AttrEffectEnum field holds 0, which
    /// matches no effect.
    /// </summary>
    Null = -1,
    // 得灵
    GetWakan = 1,
    // 攻击升级
    AtkUp = 2,
    // 防御升级
    DefUp = 3,
    // 受伤降低
    HurtDown = 4,
    // 回血
    HpUP = 5,
    // 生命上限升级
    HpMaxUp = 6,
    // 金钱增加
    MoneyUp = 7,
    // 防御破
    DefendBreakTime = 8,
    // 灵加速
    WakanSpeedUP = 9,
    // 灵满无敌
    InvincibleByWakan = 10,
}
