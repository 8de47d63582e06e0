/// <summary>
/// Boss出场类型
/// </summary>
public enum BossShowType
{
    /// <summary>
    /// Each value is fixed explicitly; reordering members does not change stored or configured
    /// numbers.
    /// </summary>
    RightToLeft = 0,
    BottomToTop = 1,
    NoMove = 2,
}
