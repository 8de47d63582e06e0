/*
 * Drives the main menu's seven items by clicks and held keys, and checks the game mode, the scene
 * to load and quit requests. OpenMenu builds the centre-on-child and scroll view objects, then
 * items 0 to 6, each with its menu index and sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static MenuController OpenMenu()
	{
		return Screen<MenuController>(menu =>
		{
			Transform scene = menu.transform.parent;
			menu.centerOnChild = Child<UICenterOnChild>(scene, "ItemContent");
			Child<UIScrollView>(scene, "MenuScrollView");
			menu.itemList = new List<MainMenuItem>();
			for (int i = 0; i <= 6; i++)
			{
				MainMenuItem item = Child<MainMenuItem>(menu.centerOnChild.transform, "item" + i);
				item.menu = i;
				item.sprite = Child<UISprite>(item, "sprite");
				menu.itemList.Add(item);
			}
		});
	}

	[Fact]
	public void ChoosingAModeSetsItAndLoadsTheCharacterScreenUnlessItIsLocked()
	{
		StartGame();
		MenuController menu = OpenMenu();
		Run(0.5f);

		// While maxPassChapterID keeps its start value, clicks on item 1 load nothing and keep
		// Chapter mode. Once it is 5, one click sets Defend and Character.
		Click(menu.itemList[1].gameObject);
		Run(0.3f);
		Click(menu.itemList[1].gameObject);
		Run(1.5f);
		Assert.Null(Globe.loadName);
		Assert.Equal(GameModeEnum.Chapter, Globe.gamemode);
		Assert.Equal("Menu", Application.loadedLevelName);

		UserData.maxPassChapterID = 5;
		Click(menu.itemList[1].gameObject);
		Assert.Equal(GameModeEnum.Defend, Globe.gamemode);
		Assert.Equal("Character", Globe.loadName);
		Run(1.5f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheLastMenuItemExitsTheGameWhileTheLotteryIsLocked()
	{
		StartGame();
		MenuController menu = OpenMenu();
		// The first click on item 6 does not quit; a second click does.
		Click(menu.itemList[6].gameObject);
		Run(0.3f);
		Assert.False(Application.quitRequested);

		Click(menu.itemList[6].gameObject);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void EscapeHeldOnTheMenuExitsTheGame()
	{
		StartGame();
		OpenMenu();
		Run(2f);
		Assert.False(Application.quitRequested);

		// With no key held, two seconds pass without a quit; holding Escape for half a second
		// quits.
		Input.Hold(KeyCode.Escape, true);
		Run(0.5f);
		Assert.True(Application.quitRequested);
	}
}
