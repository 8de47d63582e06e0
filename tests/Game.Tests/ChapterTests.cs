/*
 * Covers the chapter screen: leaving it, the chapter-60 end content and guides, opening the
 * lottery from the rebate chapter, and picking and saving a battle per group.
 */
using UnityEngine;
using Xunit;

public class ChapterTests : GameTest
{
	internal static ChapterController OpenChapterScreen()
	{
		return Screen<ChapterController>(screen =>
		{
			screen.chapterItemPrefab = Prefab<ChapterItem>("item").gameObject;
		});
	}

	[Fact]
	public void LeavingTheChapterScreenPlaysItsOutEffectThenLoadsTheScreen()
	{
		StartGame();
		ChapterController screen = OpenChapterScreen();

		Assert.Empty(Engine.Errors);
		Click(screen.btnReturn);
		// At 0.2 s the out effect has moved the banner and the scene is still Menu; by 0.6 s the
		// Loading scene is up with Character as its target.
		Run(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotEqual(Vector3.zero, screen.chapterEffect.banner.transform.localPosition);
		Run(0.4f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Character", Globe.loadName);
	}

	[Fact]
	public void AMilestoneChapterShowsItsGuideAndChapterSixtyTheBiography()
	{
		StartGame();
		Globe.Pass60GeneralID = 3;
		ChapterController screen = OpenChapterScreen();
		Assert.True(screen.gameEndContent.gameObject.activeSelf);
		Assert.Equal(TextManager.GetText(200312), screen.gameEndContent.txtTitle.text);
		// Opening the screen consumes Pass60GeneralID, resetting it to -1.
		Assert.Equal(-1, Globe.Pass60GeneralID);

		GuidePanel guide = screen.chapterInfo.guidePanel;
		guide.gameObject.SetActive(false);
		// Guide 2 leaves the panel hidden, while guide 7 shows it with its left button and a name.
		guide.ShowGuide(2);
		Assert.False(guide.gameObject.activeSelf);
		guide.ShowGuide(7);
		Assert.True(guide.gameObject.activeSelf);
		Assert.True(guide.btnLeft.activeSelf);
		Assert.NotEqual("", guide.txtGuideName.text);
	}

	[Fact]
	public void TheRebateChapterOpensTheLotteryAfterAChapterWithRewardsWasShown()
	{
		StartGame();
		// Chapters 1 to 10 are passed in group 0 before the slider visits chapter 9 and then
		// chapter 1.
		for (int id = 1; id <= 10; id++) ChapterManager.SaveChapterPassData(0, id, "chapter");
		ChapterController screen = OpenChapterScreen();
		screen.chapterInfo.chapterInfoClickObj = screen.chapterInfoClickObj;
		screen.DragSliderEvent(9);
		screen.DragSliderEvent(1);
		Click(screen.chapterInfoClickObj);
		Run(0.6f);
		Assert.Equal("LotteryDraw", Globe.loadName);

		ChapterSlider bar = Make<ChapterSlider>();
		bar.slider = Make<UISlider>();
		// A slider for a single chapter set to position 0 has to give 0.
		bar.SetChapterCount(1);
		bar.SetValue(0);
		Assert.Equal(0f, bar.slider.value);
	}

	[Fact]
	public void AChapterGivesAndSavesTheBattleOfTheChosenGroup()
	{
		StartGame();
		ChapterManager.GetChapterModel(1).battleIDs = new[] { "chapter_01", "chapter_01b", "-1", "-1" };
		// Group index 1 picks the second battle id, and saving it fills only that slot, leaving
		// the other three empty.
		Assert.Equal("chapter_01b", ChapterManager.GetChapterBattleID(1, 1));
		ChapterManager.SaveChapterPassData(1, 1, "chapter_01b");
		Assert.Equal(new[] { "", "chapter_01b", "", "" }, ChapterManager.GetChapterDataById(1).passBattleIDs);
	}
}
