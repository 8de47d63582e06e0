/// <summary>
/// Achievement types counted by GeneralManager (see AchievementTypeEnum).
/// </summary>
public enum AchievementType
{
	BuyGeneral = AchievementTypeEnum.UnlockGeneral,
	BuyGeneralAtt = AchievementTypeEnum.BuyAttribute,
	BuyGeneralMaxAtt = AchievementTypeEnum.UpgradeAttribute,
}
