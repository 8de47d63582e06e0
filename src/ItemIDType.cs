// 道具ID
public enum ItemIDType
{
    // 银两
    Money = 1,
    // 豆子
    Bean = 2,
    // 天力值
    WakanValue = 3,
    // 生命力
    Health1 = 4,
    // 攻击力
    Attack1 = 5,
    // 防御
    Defend1 = 6,
    // 灵气
    Wakan1 = 7,
    // 移动速度
    Speed1 = 8,
    // 震慑
    DefendBreak1 = 9,

    /// <summary>
    /// Tier-two ids follow the tier-one order, each six above its counterpart, e.g. Attack1 5 + 6 =
    /// Attack2 11.
    /// </summary>
    Health2 = 10,
    Attack2 = 11,
    Defend2 = 12,
    Wakan2 = 13,
    Speed2 = 14,
    DefendBreak2 = 15,

    /// <summary>
    /// Each later tier adds six again, e.g. Health2 10 + 6 = Health3 16.
    /// </summary>
    Health3 = 16,
    Attack3 = 17,
    Defend3 = 18,
    Wakan3 = 19,
    Speed3 = 20,
    DefendBreak3 = 21,

    Health4 = 22,
    Attack4 = 23,
    Defend4 = 24,
    Wakan4 = 25,
    Speed4 = 26,
    DefendBreak4 = 27,    

    /// <summary>
    /// Buff ids restart at 50, leaving 28 through 49 unassigned.
    /// </summary>
    HpBuff = 50,
    AtkBuff = 51,
    DefBuff = 52,
    SpeedBuff = 53,
    WakanSmall = 54,

    HPWakanFull = 55,

    // 蓝水晶
    Blue = 100,

    // 武器碎片
    Weapon = 1000,
}
