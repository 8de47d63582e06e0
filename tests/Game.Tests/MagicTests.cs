/*
 * Covers magics from pieces to use: fusing pieces for coins, the five equipped slots and slot
 * unlocking, a pre-battle service bought once, and the battle result screen paying coins and
 * pieces and selling a surplus piece. Magic maps an id to the user's record through the model's
 * type, so ids of one type share a record. OpenServices and OpenResult build the prepare and
 * result screens through Screen, with the rows and labels their code reads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MagicTests : GameTest
{
	static UserMaigcData Magic(int id)
	{
		return MagicManager.dicMagicData[MagicManager.GetMagicModelByID(id).type];
	}

	[Fact]
	public void PiecesAreFusedForCoinsAndAtMostFiveMagicsAreEquipped()
	{
		StartGame();
		int[] ids = { 101, 102, 103, 104, 107, 115 };
		// Fusing fails with no pieces, and also with three pieces of each but no coins; equipping
		// an unfused magic fails as well.
		Assert.False(MagicManager.FusionMagic(Magic(101)));
		foreach (int id in ids) MagicManager.SaveMagicPiece(MagicManager.GetMagicPieceData(id, 3));
		Assert.False(MagicManager.FusionMagic(Magic(101)));
		Assert.False(MagicManager.DoMagicEquipOn(Magic(101).type));

		UserManager.SaveMoney(60000);
		// The six fusions use the whole 60000, leaving 0, and set every status to 0.
		foreach (int id in ids) Assert.True(MagicManager.FusionMagic(Magic(id)));
		Assert.Equal(0, UserData.Money);
		Assert.All(ids, id => Assert.Equal(0, Magic(id).status));

		// Five magics can be equipped. The sixth goes on only after one is taken off, which still
		// leaves five in use.
		for (int i = 0; i < 5; i++) Assert.True(MagicManager.DoMagicEquipOn(Magic(ids[i]).type));
		Assert.False(MagicManager.DoMagicEquipOn(Magic(115).type));
		Assert.True(MagicManager.DoMagicEquipDown(Magic(101).type));
		Assert.True(MagicManager.DoMagicEquipOn(Magic(115).type));
		Assert.Equal(5, MagicManager.GetUserUsedMagicList().Count);

		int open = MagicManager.GetMagicSlotCount();
		// Unlocking the first slot whose status is -1 adds one open slot.
		MagicManager.UnLockMagicSlot(MagicManager.GetMagicSlotList().Find(s => s.status == -1).slot);
		Assert.Equal(open + 1, MagicManager.GetMagicSlotCount());
	}

	static BattlePrepareController OpenServices()
	{
		return Screen<BattlePrepareController>(c =>
		{
			c.itemList = new List<ServiceItem>();
			// Six rows go beside the screen, each with its own fields wired; each row is found
			// later by its model id.
			for (int i = 0; i < 6; i++) c.itemList.Add(Wired(Child<ServiceItem>(c.transform.parent, "service" + i)));
		});
	}

	[Fact]
	public void AServiceIsBoughtBeforeTheBattleAndUsedWhenItStarts()
	{
		StartGame();
		BattlePrepareController prepare = OpenServices();
		ServiceItem improveSkill = prepare.itemList.Find(item => item.model.id == 202);

		// With no coins, the click buys nothing.
		Click(improveSkill.buttonSprite);
		Assert.False(UserData.UseTemporaryMagicValue(MagicTypeEnum.ImproveSkill));

		UserManager.SaveMoney(improveSkill.model.price);
		Click(improveSkill.buttonSprite);
		Assert.Equal(0, UserData.Money);
		Assert.True(UserData.UseTemporaryMagicValue(MagicTypeEnum.ImproveSkill));
		// Buying 202 turns on ImproveSkill only. After a frame, its button is hidden and its
		// collider removed.
		Assert.False(UserData.UseTemporaryMagicValue(MagicTypeEnum.GetMoney));
		Engine.Step();
		Assert.False(improveSkill.buttonSprite.activeSelf);
		Assert.Null(improveSkill.buttonSprite.GetComponent<BoxCollider>());

		// Opened again, the bought boost's row shows as bought.
		prepare = OpenServices();
		Assert.True(prepare.itemList.Find(item => item.model.id == 202).buttonAlreadyBuy.activeSelf);

		// A row set up to add again still sells a boost once.
		ServiceItem again = prepare.itemList.Find(item => item.model.id != 202 && item.model.type != 100);
		// Two clicks with coins for two purchases charge only one price.
		again.SetData(again.model.id, true);
		UserManager.SaveMoney(2 * again.model.price);
		Click(again.buttonSprite);
		Click(again.buttonSprite);
		Assert.Equal(again.model.price, UserData.Money);

		MagicIcon icon = Wired(Make<MagicIcon>());
		icon.gameObject.SetActive(true);
		UserMaigcData owned = MagicManager.GetMagicList()[0];
		// A magic with status 1 shows its name object.
		owned.status = 1;
		icon.SetData(owned);
		Engine.Step();
		Assert.True(icon.nameObj.activeSelf);
	}

	/// <summary>The BattleOver screen after a battle of the pair 3 and 6.</summary>
	internal static RewardWinController OpenResult()
	{
		// The pair 3 and 6 must be set before Screen runs the result screen's first frame.
		UserData.curGeneralsID = 3;
		UserData.CurViceGeneralID = 6;
		return Screen<RewardWinController>(win =>
		{
			Transform scene = win.transform.parent;
			win.numPrefab = Prefab<NumSprite>("num").gameObject;
			win.txtMainForceValue = Child<UILabel>(scene, "main").gameObject.AddComponent<ScrollLabelValue>();
			win.txtViceForceValue = Child<UILabel>(scene, "vice").gameObject.AddComponent<ScrollLabelValue>();
			win.txtTotalReward = Child<UILabel>(scene, "total").gameObject.AddComponent<ScrollLabelValue>();
		});
	}

	[Fact]
	public void ABossWinPaysCoinsAndPiece107AndAPieceBeyondFusionIsSold()
	{
		StartGame();
		Screen<MapControl>().tag = "MapManager";
		Globe.gamemode = GameModeEnum.Boss;
		Globe.CurChooseChapter = 0;
		// Piece 102 starts at 3 and one more is won; general result 1000 is set too, and exactly
		// one equipment ends up in gettedEquips.
		MagicManager.SaveMagicPiece(MagicManager.GetMagicPieceData(102, 3));
		UserData.dicResultCommon[102] = 1;
		UserData.dicResultGeneral[1000] = 1;
		RewardWinController win = OpenResult();
		Assert.Empty(Engine.Errors);
		Assert.Single(BattleRewardManager.gettedEquips);

		// The win pays 1000 coins, and the fourth 102 piece can be sold. Selling it pays its model
		// price and leaves 3.
		Assert.Equal(1000, UserData.Money);
		Assert.Equal(4, Magic(102).amount);
		Assert.True(win.btnPieceSell.activeSelf);
		Click(win.btnPieceSell);
		Assert.Equal(1000 + Magic(102).model.price, UserData.Money);
		Assert.Equal(3, Magic(102).amount);

		// The win also gives one 107 piece, with nothing left to sell, and Continue loads Magic.
		Assert.Equal(1, Magic(107).amount);
		Assert.False(win.btnPieceSell.activeSelf);
		Click(win.btnContinue);
		Engine.Step();
		Assert.Equal("Magic", Globe.loadName);

		// When reopened with no results and 107 at status 0, the amount stays 1, and Continue sets
		// Magic at once, before any frame.
		UserData.dicResultCommon.Clear();
		Magic(107).status = 0;
		Globe.loadName = null;
		win = OpenResult();
		Assert.Equal(1, Magic(107).amount);
		Click(win.btnContinue);
		Assert.Equal("Magic", Globe.loadName);
	}
}
