/// <summary>
/// Six bullet kinds with implicit values, Big as zero through Other as five.
/// </summary>
public enum EnemyBulletTypeEnum
{
    Big,
    Diamond,
    Small,
    Follow,
    General,
    Other,
}
