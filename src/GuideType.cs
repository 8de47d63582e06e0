/// <summary>
/// 引导标志位
/// </summary>
public enum GuideType
{
    // 升级子弹
    UpgradeBullet = 0,
    // 升级暴击率
    Critical = 1,
    // 变更武将
    GeneralChange = 2,
	// 购买升级属性
    BuyAttribute = 3,
    // 购买技能
    UpgradeSkill = 4,
    // 收集兵符
    Weapon = 5,
    // 升级神符
    UpgradePassive = 6,
    // 开启Boss模式
    HuntBossMode = 7,
    // 开启防守模式
    DefendMode = 8,
}
