using UnityEngine;
using Xunit;

public class ChapterTests : GameTest
{
	static ChapterController OpenChapterScreen()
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
		Run(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotEqual(Vector3.zero, screen.chapterEffect.banner.transform.localPosition);
		Run(0.4f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Character", Globe.loadName);
	}
}
