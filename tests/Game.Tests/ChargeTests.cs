/*
 * Drives the money mall, the VIP reward screen and the pay confirm popup through button clicks,
 * first with billing off and then on, and checks coins, RMB, skill levels and the scene to load.
 * OpenMall and OpenVIPReward build each screen while it is inactive and set its widget fields.
 * They then activate it and step one frame so its setup runs before any click.
 */
using System;
using UnityEngine;
using Xunit;

public class ChargeTests : GameTest
{
	static MoneyMallController OpenMall()
	{
		MoneyMallController mall = Make<MoneyMallController>();
		// All price fields share one label and all cost fields share another, since nothing here
		// reads their text.
		mall.txtPrice1 = mall.txtPrice5 = mall.txtPrice10 = mall.txtPrice30 = new GameObject().AddComponent<UILabel>();
		mall.txtCost1 = mall.txtCost2 = mall.txtCost3 = mall.txtCost4 = mall.btnText = new GameObject().AddComponent<UILabel>();
		mall.btnFirstBuy = new GameObject("first").AddComponent<UISprite>();
		// The collider is needed because Click skips a button whose collider is off.
		mall.btnFirstBuy.gameObject.AddComponent<BoxCollider>();
		mall.btnBuy1 = new GameObject("1");
		mall.btnBuy5 = new GameObject("5");
		mall.btnBuy10 = new GameObject("10");
		mall.btnBuy30 = new GameObject("30");
		mall.btnQianggou = new GameObject("ad");
		mall.gameObject.SetActive(true);
		Engine.Step();
		return mall;
	}

	static VIPRewardController OpenVIPReward()
	{
		VIPRewardController vip = Make<VIPRewardController>();
		vip.btnGetReward = new GameObject("get");
		vip.btnReturn = new GameObject("return");
		vip.uieffect = vip.gameObject.AddComponent<VIPRewardEffect>();
		vip.uieffect.banner = new GameObject("banner");
		vip.uieffect.content = new GameObject("content");
		vip.uieffect.content.AddComponent<UIWidget>();
		vip.gameObject.SetActive(true);
		Engine.Step();
		return vip;
	}

	[Fact]
	public void OnlyAPaidMoneyPackGrantsCoinsRMBTheFirstChargeBonusAndTheVIPReward()
	{
		StartGame();
		MoneyMallController mall = OpenMall();

		// With billing off, a purchase and the first-charge button change neither coins nor RMB.
		Click(mall.btnBuy5);
		Assert.Equal(0, UserData.Money);
		Assert.Equal(0, UserData.RMB);
		Click(mall.btnFirstBuy.gameObject);
		Assert.Equal(0, UserData.Money);

		BillingService.SetPaysForTest(true);
		Click(mall.btnBuy5);
		Assert.Equal(275000, UserData.Money);
		Assert.Equal(500, UserData.RMB);
		Assert.Contains(TalkingDataGA.events, e => e.StartsWith("OnChargeSuccess"));

		Run(0.5f);
		// Two clicks after half a second add 500000 in all (275000 to 775000), so the first-charge
		// bonus pays once.
		Click(mall.btnFirstBuy.gameObject);
		Click(mall.btnFirstBuy.gameObject);
		Assert.Equal(775000, UserData.Money);

		VIPRewardController vip = OpenVIPReward();
		// The VIP reward adds 50000 coins (775000 to 825000) and two skill uses. After 1.5 s,
		// Loading is the loaded scene and Menu is the scene it goes to next.
		Click(vip.btnGetReward);
		Assert.Equal(825000, UserData.Money);
		Assert.Equal(Globe.Default_SkillAmount + 2, UserData.SkillAmount);
		Run(1.5f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Menu", Globe.loadName);

		// A second claim on the same day pays nothing. Moving the last claim back one day lets the
		// next claim pay 50000 again.
		Click(OpenVIPReward().btnGetReward);
		Assert.Equal(825000, UserData.Money);
		VIPRewardManager.lastGetRewardTicks = DateTime.Now.AddDays(-1).Ticks;
		Click(OpenVIPReward().btnGetReward);
		Assert.Equal(875000, UserData.Money);
	}

	[Fact]
	public void APaidSkillFullRaisesTheGeneralsFourSkillsToLevelTen()
	{
		StartGame();
		Paypopconfirm confirm = Make<Paypopconfirm>();
		confirm.lblPrice = confirm.lblTitle = new GameObject().AddComponent<UILabel>();
		confirm.btnConfirm = new GameObject("confirm");
		confirm.btnCancel = new GameObject("cancel");
		confirm.gameObject.SetActive(true);
		Engine.Step();
		Globe.CurShowGeneralID = 3;

		// With billing off, the confirm leaves general 3's skills at level 1. Once paid, every
		// skill reaches 10, the four skills sum to 40, and general 6 stays at level 1.
		confirm.Show(600, "", ChargeType.SkillFull);
		Click(confirm.btnConfirm);
		Assert.All(SkillManager.dicSkillList[3].listSkill, s => Assert.Equal(1, s.Level));

		BillingService.SetPaysForTest(true);
		confirm.Show(600, "", ChargeType.SkillFull);
		Click(confirm.btnConfirm);
		Assert.All(SkillManager.dicSkillList[3].listSkill, s => Assert.Equal(10, s.Level));
		Assert.Equal(40, SkillManager.dicSkillList[3].SkillSumLevel);
		Assert.Equal(1, SkillManager.dicSkillList[6].listSkill[0].Level);
	}
}
