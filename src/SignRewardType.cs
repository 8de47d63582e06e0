/// <summary>
/// 签到奖励类型
/// </summary>
public enum SignRewardType
{
    /// <summary>
    /// Explicit values from zero; Money is the default of an unassigned field.
    /// </summary>
    Money = 0,
    General = 1,
    MagicPiece = 2,
    Skill = 3,
    Attribute = 4,
}
