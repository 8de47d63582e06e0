/*
 * Opens the battle result screen after a chapter win and after a defend run, then checks the
 * money, saved progress, rewards and rank rows that follow. Both tests reach the screen through
 * MagicTests.OpenResult.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
	[Fact]
	public void AChapterWinSavesThePassPaysAndTurnsWonItemsIntoRewards()
	{
		StartGame();
		Screen<MapControl>().tag = "MapManager";
		Globe.CurChooseChapter = 1;
		Globe.CurChapterLevel = 0;
		Globe.CurBattleID = ChapterManager.GetChapterBattleID(1, Globe.CurrentGroup);
		// The 300 under common key 1 is expected back as money on top of the chapter's first
		// award. General keys 1000 and 4 are expected to give one equipment for general 3 and add
		// 10 to that general's hp.
		UserData.dicResultCommon[1] = 300;
		UserData.dicResultCommon[102] = 2;
		UserData.dicResultGeneral[1000] = 1;
		UserData.dicResultGeneral[4] = 10;
		float hp = GeneralManager.GetGeneralModel(3).hp;

		RewardWinController win = MagicTests.OpenResult();
		Assert.Empty(Engine.Errors);
		Assert.Equal(1, UserData.maxPassChapterID);
		Assert.True(ChapterManager.GetChapterDataById(1).isPass);
		Assert.False(ChapterManager.GetChapterDataById(2).isLock);
		Assert.Equal(int.Parse(ChapterManager.GetChapterModel(1).award1[0]) + 300, UserData.Money);
		Assert.Single(BattleRewardManager.gettedEquips);
		Assert.Equal(3, BattleRewardManager.gettedEquips[0].generalID);
		Assert.Equal(2, BattleRewardManager.gettedMagics.Count);
		Assert.Equal(hp + 10, GeneralManager.GetGeneralModel(3).hp);
		// The award is drawn as one NumSprite per digit. Sorting the children by x reads them left
		// to right, so the joined digits must spell the first award value.
		List<Transform> digits = win.ctxChapterReward.GetChildList();
		digits.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		Assert.Equal(ChapterManager.GetChapterModel(1).award1[0], string.Concat(digits.ConvertAll(d => d.GetComponent<NumSprite>().Num)));

		// Continuing from the win screen must show the equipment panel, since an equipment was
		// won.
		Click(win.btnContinue);
		Assert.True(win.equipWinObj.activeSelf);
	}

	[Fact]
	public void ADefendScoreIsPaidRecordedAndRankedByMoney()
	{
		StartGame();
		Globe.gamemode = GameModeEnum.Defend;
		UserData.DefendScore = 1000;
		UserData.DefendCoefficient = 1.5f;
		UserData.DefendTime = 95;
		MagicTests.OpenResult();
		Assert.Equal(525, UserData.Money);

		// Adds a second saved run that is expected to rank with total money 140. Clearing
		// Is_Loaded forces initData to reload, so the rank list comes from stored data and is
		// ordered 525 then 140.
		DefenderManager.SaveReward(400, 30, 1, 140, 5, 6);
		DataManager.Is_Loaded = false;
		DataManager.initData();
		List<UserDefendReward> ranks = DefenderManager.GetListRewardData();
		Assert.Equal(new[] { 525, 140 }, ranks.ConvertAll(r => r.totalmoney));

		// The rank is set before SetData, so the row picks the bang1 sprite for first place.
		RankItem first = Make<RankItem>();
		first.Rank = 1;
		Wired(first).gameObject.SetActive(true);
		first.SetData(ranks[0]);
		Assert.Equal("bang1", first.spriteRankLevel.spriteName);
		Assert.Equal(GeneralManager.GetGeneralModel(3).name, first.txtMainGen.text);
		Assert.Equal("525", first.txtMoney.text);
		Assert.Equal(Formula.IntToMinus_Second(95), first.txtTime.text);
	}
}
