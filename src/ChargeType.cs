/// <summary>
/// 兑换奖励类型
/// </summary>
public enum ChargeType
{
    /// <summary>
    /// Explicit values run zero through five, so Money is the default.
    /// </summary>
    Money = 0,
    Reborn = 1,
    SkillActivity = 2,
    SkillFull = 3,
    AttributeOneFull = 4,
    BuySkill = 5,
}
