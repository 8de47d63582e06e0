/*
 * Passes two chapters, creates a lottery key and follows it from the chapter screen to the lottery
 * list. There, a won row shows the code shortened, opens a popup with it in full, and sends it
 * escaped when the reward is claimed; a row not won shows the placeholder. The list screen is
 * built by hand from an item prefab and its popup before one frame lays out the rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LotteryDrawTests : GameTest
{
	[Fact]
	public void AWonChapterListsItsCodeForThePopupAndOneNotWonShowsThePlaceholder()
	{
		StartGame();
		ChapterManager.SaveChapterPassData(0, 1, "chapter_01");
		ChapterManager.SaveChapterPassData(0, 2, "chapter_02");
		LotteryDrawManager.CreateKey();
		// The first record is the code that the first row is expected to show.
		string code = LotteryDrawManager.GetRecord()[0];
		ChapterController chapters = ChapterTests.OpenChapterScreen();
		// Dragging the slider to 1 and clicking the info object loads LotteryDraw through Loading
		// within 0.6 s.
		chapters.DragSliderEvent(1);
		Click(chapters.chapterInfoClickObj);
		Run(0.6f);
		Assert.Equal("LotteryDraw", Globe.loadName);
		Assert.Equal("Loading", Application.loadedLevelName);

		LotteryDrawController screen = Make<LotteryDrawController>();
		LotteryDrawItem item = Prefab<LotteryDrawItem>("item");
		item.lblNo = Child<UILabel>(item, "no");
		item.lblDesc = Child<UILabel>(item, "desc");
		item.lblJHM = Child<UILabel>(item, "code");
		item.btnGetReward = new GameObject("get");
		item.btnGetReward.transform.parent = item.transform;
		item.btnUnDone = new GameObject("undone");
		item.btnUnDone.transform.parent = item.transform;
		item.notice = new GameObject("notice");
		item.notice.transform.parent = item.transform;
		screen.itemPrefab = item.gameObject;
		screen.grid = new GameObject("grid").AddComponent<UIGrid>();
		screen.popWin = Make<LotteryDrawPopWinControl>("popup");
		screen.popWin.lblSign = new GameObject("sign").AddComponent<UILabel>();
		screen.popWin.btnGotoPage = new GameObject("goto");
		screen.btnReturn = new GameObject("return");
		screen.gameObject.SetActive(true);
		Engine.Step();

		List<Transform> items = screen.grid.GetChildList();
		Assert.Equal(GameConfig.listChapterLotteryDraw.Count, items.Count);
		LotteryDrawItem won = items[0].GetComponent<LotteryDrawItem>();
		// A code shows its first ten characters and an ellipsis; an empty code shows the ellipsis
		// alone.
		Assert.Equal(code.Substring(0, 10) + "...", won.lblJHM.text);
		Click(won.lblJHM.gameObject);
		Assert.True(screen.popWin.gameObject.activeSelf);
		Assert.Equal(code, screen.popWin.sign);
		won.SetData(ChapterManager.GetChapterModel(2), 1, "", null);
		Assert.Equal("...", won.lblJHM.text);
		won.SetData(ChapterManager.GetChapterModel(2), 1, "ab+c/d=efgh", null);
		Engine.Step();
		Click(won.btnGetReward);
		// The sign in the opened address is percent-escaped: +, / and = become %2B, %2F and %3D.
		Assert.Equal("http://lottery.example/cj/?sign=ab%2Bc%2Fd%3Defgh", Application.openedURLs[Application.openedURLs.Count - 1]);

		LotteryDrawItem notWon = items[1].GetComponent<LotteryDrawItem>();
		Assert.True(notWon.btnUnDone.activeSelf);
		Assert.False(notWon.btnGetReward.activeSelf);
		// The code label of a row not won gets no click listener, so it opens no popup.
		Assert.Null(notWon.lblJHM.GetComponent<UIEventListener>());
	}
}
