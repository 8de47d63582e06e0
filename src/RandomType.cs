/// <summary>
/// None is 0, so an unset RandomType means no random parameter.
/// </summary>
public enum RandomType
{
    // 无随机参数
    None = 0,
    // 按天随机
    RandomDay = 1,
}
