/// <summary>
/// Implicit numbering: Chapter is 0, Boss 1, Defend 2; inserting a member shifts later values.
/// </summary>
public enum GameModeEnum
{
    // 挑战
    Chapter,
    // 讨伐
    Boss,
    // 防守
    Defend,
}
