/*
 * Moves equipment through three places: the equip window, the new-equipment screen after a battle,
 * and the battle start. It checks which item the general wears, what he holds and the coins paid
 * for sales. Won asks EquipManager for an item for a general, and Holds searches the general's
 * list by unique id.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EquipTests : BattleTest
{
	static UserEquipModel Won(int generalID)
	{
		return EquipManager.GetEquipIDByOwnerAndLevel(generalID, 0, 1);
	}

	// A sold item is cleaned in place, so tests keep its id and price from before.
	static bool Holds(int generalID, string uniqID)
	{
		return EquipManager.GetGeneralEquips(generalID).listEquip.Exists(e => e.uniqID == uniqID);
	}

	[Fact]
	public void AnItemIsEquippedUnequippedAndSoldButNotWhileEquipped()
	{
		StartGame();
		UserEquipModel sword = Won(3);
		string id = sword.uniqID;
		int price = sword.model.price;
		EquipManager.PickupEquip(sword);
		EquipWindow window = Screen<EquipWindow>();
		window.SetGeneral(3);

		Click(window.btnEquipOn);
		Assert.Equal(id, EquipManager.GetGeneralUseEquip(3).uniqID);
		// Selling a worn item leaves it held and pays nothing. After the item is taken off,
		// selling removes it and pays its price.
		Click(window.btnSell);
		Assert.True(Holds(3, id));
		Assert.Equal(0, UserData.Money);

		Click(window.btnEquipDown);
		Assert.Null(EquipManager.GetGeneralUseEquip(3));
		Click(window.btnSell);
		Assert.False(Holds(3, id));
		Assert.Equal(price, UserData.Money);
	}

	[Fact]
	public void EquipmentWonInBattleIsKeptSoldOrReplaced()
	{
		StartGame();
		Screen<MapControl>().tag = "MapManager";
		UserEquipModel kept = Won(3), sold = Won(3), replacing = Won(3);
		string keptID = kept.uniqID, soldID = sold.uniqID, replacingID = replacing.uniqID;
		int keptPrice = kept.model.price, soldPrice = sold.model.price;
		BattleRewardManager.gettedEquips = new List<UserEquipModel> { kept, sold, replacing };
		EquipNewController window = Screen<EquipNewController>();
		EquipButtonController buttons = window.btnController;

		// Save keeps the first won item and equips it; Sell then sells the second.
		Click(buttons.btnSave);
		Assert.True(Holds(3, keptID));
		Assert.Equal(keptID, EquipManager.GetGeneralUseEquip(3).uniqID);

		Click(buttons.btnSell);
		Assert.False(Holds(3, soldID));
		Assert.Equal(soldPrice, UserData.Money);

		// Three more items are picked up and the scroll is refreshed before Replace. Replace puts
		// the third won item on and sells the kept one, so coins reach soldPrice + keptPrice. The
		// next frame heads for Chapter through Loading.
		for (int i = 0; i < 3; i++) EquipManager.PickupEquip(Won(3));
		window.equipScroll.RefreshByNewEquip(3);
		Click(buttons.btnReplace);
		Assert.True(Holds(3, replacingID));
		Assert.False(Holds(3, keptID));
		Assert.Equal(replacingID, EquipManager.GetGeneralUseEquip(3).uniqID);
		Assert.Equal(soldPrice + keptPrice, UserData.Money);
		Engine.Step();
		Assert.Equal("Chapter", Globe.loadName);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void ARandomAttackRollAddsToAttackAndNotToArmourBreak()
	{
		StartGame();
		UserEquipModel item = new UserEquipModel();
		// The parsed atk must be 7 and brk 2, so the attack roll is not added to brk.
		item.ParseString("3|" + Won(3).equipID + "|-1|0|u|1|7|5|2||||");
		Assert.Equal(7, item.atk);
		Assert.Equal(2, item.brk);
	}

	[Fact]
	public void TheBattleStartGivesTheHeroTheWeaponWornNow()
	{
		BuildBattleScene(GameModeEnum.Chapter, 1);
		UserEquipModel first = Won(3), second = Won(3);
		EquipManager.PickupEquip(first);
		EquipManager.PickupEquip(second);
		EquipManager.EquipOn(3, first);
		Make<GeneraController>().ChoosePair(3, 6);
		EquipWindow window = Screen<EquipWindow>(w => w.txtForce = Child<UILabel>(w, "force").gameObject.AddComponent<ScrollLabelValue>());
		window.SetGeneral(3);

		// Select second and put it on, then select first, now worn by no one, and sell it, which
		// empties its model. After that, init must give the hero second and leave slot 1 empty,
		// with no errors.
		window.ClickNotify(window.iconList.Find(i => i.equipData == second));
		Click(window.btnEquipOn);
		window.ClickNotify(window.iconList.Find(i => i.equipData == first));
		Click(window.btnSell);
		Assert.Null(first.model);

		control.init();
		Assert.Empty(Engine.Errors);
		Assert.Equal(second.uniqID, UserData.userEquips[0].uniqID);
		Assert.Null(UserData.userEquips[1]);
	}
}
