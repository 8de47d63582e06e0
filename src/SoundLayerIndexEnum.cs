/// <summary>
/// Integer sound layer indices, mostly one per constant from 0 to 43, though several constants
/// share an index and many are -1.
/// </summary>
public class SoundLayerIndexEnum 
{
	public const int ToFight = 0;
	public const int Selected = 1;
	public const int Clicked = 2;
	public const int OpenWindow = 3;
	public const int CloseWindow = 4;
	public const int Scroll = 5;
	public const int AboutWeapon = 6;
	public const int Critical = 7;
	public const int ZhaoyunSkill = 8;
	public const int ZhangfeiSkill = 9;
	public const int SunceSkill = 10;
	public const int SunshangxiangSkill = 11;
	public const int XiahoudunSkill = 12;
	public const int ZhenjiSkill = 13;
	public const int ZhangjiaoSkill = 14;
	public const int ZhaoyunMainBullet = 15;
	public const int ZhangfeiMainBullet = 16;
	public const int SunceMainBullet = 17;
	public const int SunshangxiangMainBullet = 18;
	public const int XiahoudunMainBullet = 19;
	public const int ZhenjiMainBullet = 20;
	public const int ZhangjiaoMainBullet = 21;
	public const int Defendbreak = 22;
	public const int InfoNormal = 23;
	public const int Info = 24;
	public const int BattleMoney = 25;
	public const int AboutMoney = 26;
	public const int GetWalin = 27;
	public const int GetItem = 28;
	public const int WarningBig = 29;
	public const int BomeBig = 30;
	public const int BomeMiddle = 31;
	public const int BossCaocaoStorm = 32;
	/// <summary>
	/// Shares 32 with BossCaocaoStorm, so both names give the same index.
	/// </summary>
	public const int BossZhangheSkill = 32;
	public const int BossYuanshaoCircle = 33;
	/// <summary>
	/// -1 lies outside the 0 to 43 range the other indices use.
	/// </summary>
	public const int BossLaser = -1;
	public const int BossZhangjiaoLaser = 35;
	/// <summary>
	/// No constant takes index 34.
	/// </summary>
	public const int BossLvbuLongWeapon = 36;
	public const int BossDongzhuoLaser = 37;
	public const int BossSunquanLaser = 38;
	public const int BossSunquanSkill = 39;
	public const int ZhouyuSkill = 40;
	/// <summary>
	/// Shares 40 with ZhouyuSkill.
	/// </summary>
	public const int BossLvbuSkill = 40;
	public const int LightingBallShield = 41;
	/// <summary>
	/// No constant takes index 42.
	/// </summary>
	public const int BigBullet = -1;
	public const int AttributeSelected = 43;
	/// <summary>
	/// BattleOver, BG1 and BG2 all equal ToFight's 0, so they can't be told apart by value.
	/// </summary>
	public const int BattleOver = 0;
	public const int BG1 = 0;
	public const int BG2 = 0;
	/// <summary>
	/// From here to the end every constant is -1.
	/// </summary>
	public const int AboutMagic = -1;
	public const int ZhugeliangMainBullet = -1;
	public const int ZhugeliangWingmanBullet = -1;
	public const int ZhugeliangSkill = -1;
	public const int ZhouyuMainBullet = -1;
	public const int ZhouyuWingmanBullet = -1;
	public const int XiahouyuanSkill = -1;
	public const int FollowBullet = -1;
	public const int WarningNormal = -1;
	public const int DiamondBullet = -1;
	public const int Hurt = -1;
	public const int BomeSmall = -1;
	public const int ZhangjiaoWingmanBullet = -1;
	public const int ZhenjiWingmanBullet = -1;
	public const int XiahoudunWingmanBullet = -1;
	public const int SunceWingmanBullet = -1;
	public const int SunshangxiangWingmanBullet = -1;
	public const int ZhangfeiWingmanBullet = -1;
}
