/// <summary>
/// Bullet type and effect asset for a monster bullet.
/// </summary>
public class MonsterBulletModel
{
    //子弹ID
    public int ID;

    // 子弹类型
    public int type;

    //特效路径
    public string asset;
}
