/// <summary>
/// These are plain int constants, not an enum, so any int is accepted where they are expected. The
/// values run 0 to 19 with no gaps.
/// </summary>
public class AchievementTypeEnum 
{
	public const int Money = 0;
	public const int UnlockGeneral = 1;
	public const int GetAllMagic = 2;
	public const int Recharge = 3;
	public const int EnterCritical = 4;
	public const int ChapterCompleted = 5;
	public const int DefeatAmount = 6;
	public const int UpgradeSkill = 7;
	public const int UpgradeGeneralSkill = 8;
	public const int BuyAttribute = 9;
	public const int UpgradeAttribute = 10;
	public const int GetWeapon = 11;
	public const int DefeatBossIfHp = 12;
	public const int DefeatBossIf = 13;
	public const int UseSkillTimes = 14;
	public const int DefendbreakTimes = 15;
	public const int BuyServerTimes = 16;
	public const int CompletedChapter60 = 17;
	public const int MagicCount  = 18;
	public const int DefendModeTime = 19;
	/// <summary>
	/// Completes only when the counted level equals the target exactly; no table row uses it yet.
	/// </summary>
	public const int ACHIEVEMENT_ITEM_STRONG_LE_GEN_LEVEL = 20;
}
