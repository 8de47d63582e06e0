/// <summary>
/// Four battle event kinds, with explicit values zero through three.
/// </summary>
public enum BattleEventType
{
    MonsterWave = 0,
    Boss = 1,
    MiddleBoss = 2,
    NoWarningBoss = 3,
}
