/*
 * Claims the daily sign-in reward through a reward card and checks the money and skill amount
 * granted. A second claim on the same day must be refused, and moving the last claim back one day
 * must reopen it with the next sign day.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class SignRewardTests : GameTest
{
	[Fact]
	public void TheSignInRewardIsGrantedOnceADay()
	{
		StartGame();
		SignRewardItem card = Screen<SignRewardItem>(c => c.rewardString = new List<string> { "1,500", "4,2" });

		Assert.True(SignRewardManager.CheckCanGetReward());
		int day = SignRewardManager.GetSignDay();
		card.GetReward();
		SignRewardManager.GetSignReward(day);
		Assert.Equal(500, UserData.Money);
		Assert.Equal(Globe.Default_SkillAmount + 2, UserData.SkillAmount);
		Assert.True(card.gouObjs[0].activeSelf);

		Assert.False(SignRewardManager.CheckCanGetReward());
		SignRewardManager.lastGetRewardTicks = DateTime.Now.AddDays(-1).Ticks;
		Assert.True(SignRewardManager.CheckCanGetReward());
		Assert.Equal(day + 1, SignRewardManager.GetSignDay());
	}
}
