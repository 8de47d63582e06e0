/// <summary>
/// Achievement types counted by the magic screen (see AchievementTypeEnum).
/// </summary>
public enum DailyMissionTypeEnum
{
	// buying a pre-battle service
	Shopping = AchievementTypeEnum.BuyServerTimes,
	// fusing a magic
	MergeMagicGem = AchievementTypeEnum.MagicCount,
}
