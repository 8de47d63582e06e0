/// <summary>
/// Integer reward type codes 0 to 3, with NULL set to -1.
/// </summary>
public class RewardTypeEnum
{
	public const int NULL = -1;
	public const int Money = 0;
	public const int UnlockGeneral = 1;
	public const int Magic = 2;
	public const int SkillAmount = 3;
}
