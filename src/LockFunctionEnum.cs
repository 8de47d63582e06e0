/// <summary>
/// Values are unique but not sequential or in listing order, and BattleSever sits far apart at 999.
/// </summary>
public class LockFunctionEnum
{
	//子弹解锁
	public const int UpgradeBullet = 1;
	//危机解锁
	public const int Critical = 4;
	//自动赵云解锁
	public const int GeneralChange = 3;
	//属性值购买解锁
	public const int BuyAttribute = 6;
	//技能解锁
	public const int UpgradeSkill = 9;
	//武器解锁
	public const int Weapon = 7;
	//被动技能解锁
	public const int UpgradePassive = 13;
	//必杀关解锁
	public const int HuntBossMode = 11;
	//防守战解锁
	public const int DefendMode = 5;
	
	//小怪赵云和张飞特殊解锁
	public const int UnlockZhaoyun = 16;
	public const int UnlockZhangFei = 25;
	
	//战网功能
	public const int BattleSever = 999;
}
