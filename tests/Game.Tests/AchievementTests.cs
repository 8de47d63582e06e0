/*
 * Drives the achievement flow end to end. Progress is reported through AchievementManager.Do, and
 * its return values are checked. Then the achievement screen is opened, its rows are checked and
 * their reward buttons are clicked. Finally the claimed rewards are read back from user, general
 * and magic data.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	/// <summary>
	/// Finds the listed row whose name label matches; List.Find gives null when no row has that
	/// text.
	/// </summary>
	static AchievItem Item(AchievementController screen, string name)
	{
		return new List<AchievItem>(screen.contentTransform.GetComponentsInChildren<AchievItem>()).Find(i => i.lblName.text == name);
	}

	[Fact]
	public void ProgressCompletesAchievementsListedWithEachRewardClaimedOnce()
	{
		StartGame();
		Assert.Equal(-1, AchievementManager.Do(6, 99, true));
		Assert.Equal(5, AchievementManager.Do(6, 1, true));
		Assert.Equal(1, AchievementManager.Do(5, 1, false, 1));
		Assert.Equal(4, AchievementManager.Do(1, 1, false, 1));
		Assert.Equal(14, AchievementManager.Do(14, 1, true));
		// Read before any claim so the later check can require exactly one more.
		int magicRewards = MagicManager.dicMagicData[3].num;

		AchievementController screen = Screen<AchievementController>(c => c.itemPrefab = Prefab<AchievItem>("item").gameObject);
		Engine.Step();
		Assert.Equal(GameConfig.dicAchievementID.Count, screen.contentTransform.childCount);
		// Four of the calls above returned an achievement id, which is the 4 before the total.
		Assert.EndsWith("4/" + GameConfig.dicAchievementID.Count, screen.lblTotalProgress.text);
		AchievItem money = Item(screen, "初出茅庐");
		Assert.True(money.btnGetReward.activeSelf);
		Assert.True(Item(screen, "勤学苦练").btnUnDone.activeSelf);

		Click(money.btnGetReward);
		// The second click on the same row must not pay again, so the money still holds a single
		// reward.
		Click(money.btnGetReward);
		Click(Item(screen, "百人斩").btnGetReward);
		Click(Item(screen, "桃园之义").btnGetReward);
		Click(Item(screen, "绝技初现").btnGetReward);

		Assert.Equal(1000, UserData.Money);
		Assert.True(money.spriteDone.activeSelf);
		Assert.False(money.btnGetReward.activeSelf);
		Assert.True(GeneralManager.GetGenDataByGeneralID(2).canUse);
		Assert.Equal(magicRewards + 1, MagicManager.dicMagicData[3].num);
		Assert.Equal(Globe.Default_SkillAmount + 1, UserData.SkillAmount);
	}
}
