/*
 * Exercises the running battle that BattleTest.StartBattle builds: the special skill and its
 * purchase, swapping, criticals, pausing, revival, a win record, the gauge, dragging and giving
 * up. Each test advances time with Run or Engine.Step and acts on the GameController in control.
 */
using UnityEngine;
using Xunit;

public class BattleControlTests : BattleTest
{
	[Fact]
	public void TheSpecialUsesOneSkillUseAndWithNoneLeftAsksToBuy()
	{
		StartBattle();
		SkillControl skill = control.playerAttr.GetComponent<MovePlayer>().skill;

		skill.Cast();
		Assert.Equal(Globe.Default_SkillAmount - 1, UserData.SkillAmount);
		Assert.Equal(1, UserData.UseSkillCount);

		// Passing the negated count leaves no uses, so the next cast has to ask for a purchase.
		UserManager.SaveSkillAmount(-UserData.SkillAmount);
		Run(1.2f);
		skill.Cast();
		Paypopconfirm confirm = GameObject.Find("PayConfirm").GetComponent<Paypopconfirm>();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("2元", confirm.lblPrice.text);
		// Without this the purchase does not go through, as the first revival click below shows.
		BillingService.SetPaysForTest(true);
		Click(confirm.btnConfirm);
		Assert.Equal(5, UserData.SkillAmount);
	}

	[Fact]
	public void TheSwitchButtonSwapsTheHeroesAndCriticalAndPauseToggle()
	{
		StartBattle();
		ChangeGeneralControl change = GameObject.Find("btnChange").GetComponent<ChangeGeneralControl>();
		// A swap right after the start leaves the lead unchanged; only after three more seconds
		// does a click hand the lead and trigger transform to the partner.
		change.Click();
		Assert.Same(control.playerAttr, control.curPlayerAttr);
		Run(3f);
		change.Click();
		Assert.Same(control.viceplayerAttr, control.curPlayerAttr);
		Assert.Equal(control.viceplayerAttr.triggerScript.transform, control.curPlayerTriggerTransform);

		TriggerPlayer trigger = control.curPlayerAttr.triggerScript;
		// With no stored energy the critical is refused; one stored unit turns it on, is spent and
		// counted, and the buff lapses after criticalTime.
		trigger.CriticalGet();
		Assert.False(control.criticalBuff);
		control.wakanControl.curWakanCount = 1;
		trigger.CriticalGet();
		Assert.True(control.criticalBuff);
		Assert.Equal(0, control.wakanControl.curWakanCount);
		Assert.Equal(1, UserData.CriticalCount);
		Run(Globe.criticalTime + 1);
		Assert.False(control.criticalBuff);

		PauseControl pause = GameObject.FindWithTag("Pause").GetComponent<PauseControl>();
		pause.StartOrPause();
		Assert.True(pause.CheckPausing());
		Assert.Equal(0f, Time.timeScale);
		pause.StartOrPause();
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// Hits each hero's trigger with an enemy bullet of 1e7 damage, stepping after each so that
	/// death is handled before the next hit.
	/// </summary>
	void KillBothHeroes()
	{
		Hit(control.playerAttr.triggerScript, Shot("EnemyBullet", 1e7f, 0, 0));
		Engine.Step();
		Hit(control.viceplayerAttr.triggerScript, Shot("EnemyBullet", 1e7f, 0, 0));
		Engine.Step();
	}

	[Fact]
	public void APaidRevivalRestoresBothHeroes()
	{
		StartBattle();
		control.canReborn = true;
		KillBothHeroes();
		// With canReborn set, losing both heroes sets state 0 and shows the revival screen.
		Assert.Equal(0, GameController.state);
		Assert.True(control.rebornUI.gameObject.activeSelf);
		Engine.Step();

		// Unpaid, the click leaves the lead dead; once billing succeeds both heroes return with
		// the partner at full HP, and state is 1 again after three seconds.
		Click(control.rebornUI.clickBuy);
		Assert.True(control.playerAttr.isDead);
		BillingService.SetPaysForTest(true);
		Click(control.rebornUI.clickBuy);
		Assert.False(control.playerAttr.isDead);
		Assert.Equal(control.viceplayerAttr.maxHP, control.viceplayerAttr.hp);
		Assert.Equal(2, control.playerAmount);
		Assert.Same(control.playerAttr, control.curPlayerAttr);
		Run(3f);
		Assert.Equal(1, GameController.state);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABattleWithoutAPartnerStartsAndItsHeroRevives()
	{
		BuildBattleScene(GameModeEnum.Chapter, 1);
		// Set between building and init, which StartBattle runs back to back, so the battle starts
		// with one hero.
		UserData.CurViceGeneralID = -1;
		control.init();
		GameController.ready = true;
		Run(1.5f);
		Assert.Empty(Engine.Errors);
		Assert.Equal(1, control.playerAmount);
		Hit(control.playerAttr.triggerScript, Shot("EnemyBullet", 1e7f, 0, 0));
		Engine.Step();
		control.ToReborn();
		Assert.False(control.playerAttr.isDead);
		Run(3f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABossWinWhileThePartnerLeadsRecordsTheLowerHPShareOfBoth()
	{
		StartBattle();
		Globe.curFinalBossID = 401;
		// With the lead at half HP and the full partner leading after the swap, state 4 against
		// boss 401 stores record 12 with the lower share, 50.
		control.playerAttr.hp = control.playerAttr.maxHP / 2;
		control.ChangePlayer();
		Assert.Same(control.viceplayerAttr, control.curPlayerAttr);
		GameController.state = 4;
		Run(2f);
		int[] record = Globe.curBattleCompletedAchievement.Find(a => a[0] == 12);
		Assert.Equal(50, record[1]);
	}

	[Fact]
	public void TheEnergyGaugeHiddenBeforeItIsReadyStillFillsAndACancelledTouchEndsTheDrag()
	{
		StartBattle();
		WakanControl gauge = control.wakanControl;
		// Toggling the gauge off and on must not stop it filling over six seconds.
		gauge.gameObject.SetActive(false);
		gauge.gameObject.SetActive(true);
		float wakan = gauge.wakan;
		Run(6f);
		Assert.True(gauge.wakan > wakan || gauge.curWakanCount > 0);

		new GameObject("camera").AddComponent<Camera>().tag = "MainCamera";
		MovePlayer move = control.playerAttr.GetComponent<MovePlayer>();
		Input.Touches(new Touch { phase = TouchPhase.Began, position = new Vector2(100, 100) });
		Engine.Step();
		Assert.True(move.isMouseDown);
		// A cancelled touch has to clear both the hero's and the GameController's drag flags.
		Input.Touches(new Touch { phase = TouchPhase.Canceled, position = new Vector2(100, 100) });
		Engine.Step();
		Assert.False(move.isMouseDown);
		Assert.False(GameController.isMouseDown);
	}

	[Fact]
	public void GivingUpGoesBackToTheScreenOfTheMode()
	{
		StartBattle();
		// Without canReborn, losing both heroes loads the Chapter scene within five seconds.
		KillBothHeroes();
		Run(5f);
		Assert.Equal("Chapter", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}
}
