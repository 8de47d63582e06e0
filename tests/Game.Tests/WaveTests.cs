/*
 * Covers boss and enemy behaviour in battle: attack timing, skill cycles and guard breaks,
 * multi-position bullets and pausing, enemy volleys, pooled hurt effects, boss beams on the hero,
 * boss part destruction and escape in defend mode, and clearing a stage after a pause.
 * CountedSkill lets the tests count how often a boss skill runs.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class WaveTests : BattleTest
{
	/// <summary>A boss skill that counts its casts and hands on to the next one.</summary>
	class CountedSkill : BossSkill
	{
		public int casts;
		/// <summary>
		/// Counts after the base call and finishes at once, so every cast completes within the same
		/// call.
		/// </summary>
		public override void Do(BossSkillManager m, bool NeedToNext)
		{
			base.Do(m, NeedToNext);
			casts++;
			Finish();
		}
	}

	[Fact]
	public void ABossAttacksOnceAnIntervalAndAGuardBreakHoldsItsSkillCycle()
	{
		StartBattle();
		BossAttribute boss = Boss();
		BossAnimTimeControl attacks = Make<BossAnimTimeControl>("attacks");
		attacks.bossAttr = boss;
		attacks.anim = attacks.gameObject.AddComponent<Animator>();
		// With a one-second interval, the check after 4.5 seconds expects exactly one cast.
		attacks.interval = 1f;
		attacks.lessThanPhase = 9;
		attacks.skill = new BossSkill[] { Make<CountedSkill>("swing") };
		attacks.gameObject.SetActive(true);
		Run(4.5f);
		Assert.Equal(1, ((CountedSkill)attacks.skill[0]).casts);
		attacks.gameObject.SetActive(false);

		CountedSkill cast = Make<CountedSkill>("cast");
		BossSkillManager skills = Make<BossSkillManager>("skills");
		skills.attr = boss;
		// A ready time of 0.5 puts the first cast inside the 0.6-second run, and spaceTime 2 is
		// the gap to the next cast.
		skills.readyTime = 0.5f;
		skills.randomIndex = new List<int>();
		skills.anim2d = skills.gameObject.AddComponent<SpriteMultiAnimation>();
		skills.skill = new[] { new SkillSpace { skills = new BossSkill[] { cast }, spaceTime = 2f, paraName = "", anim2DName = "" } };
		skills.gameObject.SetActive(true);
		Run(0.6f);
		Assert.Equal(1, cast.casts);
		// The guard is filled and flagged as broken for one step. After the flag is cleared, the
		// check expects exactly one more cast in the next 2.5 seconds.
		boss.curDB = boss.maxDB;
		boss.defendBreak = true;
		Engine.Step();
		boss.defendBreak = false;
		Run(2.5f);
		Assert.Equal(2, cast.casts);
	}

	[Fact]
	public void ABossSkillFiringItsPositionsInOrderStopsWhenPaused()
	{
		StartBattle();
		BossAttribute boss = Boss();
		BossMultiPositionBullets shots = Make<BossMultiPositionBullets>("shots");
		// Uses the first skill key in the config so the skill has data to read.
		shots.skillID = new List<string>(GameConfig.dicSkill.Keys)[0];
		shots.attr = boss;
		shots.bullet = Prefab<Bullet>("bullet").gameObject;
		shots.shootPosition = new[] { Child<Transform>(shots, "a"), Child<Transform>(shots, "b"), Child<Transform>(shots, "c") };
		shots.duration = 0.5f;
		shots.gameObject.SetActive(true);
		BossSkillManager skills = Make<BossSkillManager>("skills");
		// Started directly with a fresh manager. Pausing it after one step must leave only one
		// bullet after 1.5 seconds, not one per position.
		shots.Do(skills, false);
		Engine.Step();
		skills.pause = true;
		Run(1.5f);
		Assert.Single(Object.FindObjectsOfType<Bullet>());
	}

	[Fact]
	public void AShooterWithBurstsFiresOneVolleyAtATime()
	{
		StartBattle();
		MonsterAttr attr = Make<MonsterAttr>("monster");
		attr.bulletrate = 1f;
		EnemyShoot shooter = Make<EnemyShoot>("shooter");
		shooter.attr = attr;
		shooter.bullet = Prefab<Bullet>("bullet").gameObject;
		shooter.shootPosition = new[] { shooter.transform };
		// With a bullet rate of 1 and a 0.1-second duration, one second of running must leave
		// exactly one bullet.
		shooter.duration = 0.1f;
		shooter.gameObject.SetActive(true);
		Run(1f);
		Assert.Single(Object.FindObjectsOfType<Bullet>());
	}

	[Fact]
	public void AHurtEffectSpawnedAgainShowsItsFramesAgain()
	{
		StartBattle();
		// Frame texture for the hurt effect. The effect must hide itself after 0.2 seconds, and
		// spawning the prefab again must reuse that same instance and show it after one step.
		Resources.Add("Hurt2/0", new Texture2D());
		EnemyHurtEffect prefab = Prefab<EnemyHurtEffect>("hurt");
		prefab.gameObject.AddComponent<Renderer>();
		Transform first = PoolManager.Pools["Container"].Spawn(prefab.transform);
		Run(0.2f);
		Assert.False(first.gameObject.activeSelf);
		Transform again = PoolManager.Pools["Container"].Spawn(prefab.transform);
		Assert.Same(first, again);
		Engine.Step();
		Assert.True(again.gameObject.activeSelf);
	}

	[Fact]
	public void ABossBeamHurtsTheHeroAtItsRatePerSecond()
	{
		StartBattle();
		Boss();
		LaserBossToTargetBullet beam = Make<LaserBossToTargetBullet>("beam");
		beam.gameObject.AddComponent<LineRenderer>();
		beam.shootPosition = beam.transform;
		beam.init(10, 0, 1, 5, 0, 0, Vector3.zero);
		PlayerAttribute hero = control.curPlayerAttr;
		// The expected loss is the clamped amount max(10 × defence reduction, 1) over one second,
		// checked to whole units.
		float hp = hero.hp, perSecond = Mathf.Max(10 * hero.atkReduceByDef, 1);
		beam.gameObject.SetActive(true);
		Run(1f);
		Assert.Equal(hp - perSecond, hero.hp, 0);
	}

	[Fact]
	public void ABossPastItsLastPartGoesOnAndOneEscapingTheDefendLeavesTheEnemyList()
	{
		// Defend mode needs the UIDefend prefab registered before control.init, and 1.5 seconds
		// pass before the boss is made.
		BuildBattleScene(GameModeEnum.Defend, 1);
		Resources.Add("BattleUI/UIDefend", Prefab<DefendDataControl>("UIDefend").gameObject);
		control.init();
		Run(1.5f);
		BossAttribute boss = Boss();
		BossDestroyPartTrigger parts = Make<BossDestroyPartTrigger>("parts");
		parts.bossAttr = boss;
		parts.hpReach = new[] { 0.9f, 0.8f };
		parts.destroyPart = new[] { new GameObject("arm") };
		parts.bomePos = new[] { parts.transform };
		parts.bome = new GameObject("bome");
		parts.randomDestroy = true;
		parts.skills = new BossSkill[0];
		parts.gameObject.SetActive(true);
		Engine.Step();
		// At half of max hp both thresholds, 0.9 and 0.8, are passed, and each of the two Trigger
		// calls must advance the phase.
		boss.hp = boss.maxHP / 2;
		int phase = boss.phase;
		parts.Trigger(1);
		parts.Trigger(1);
		Assert.Equal(phase + 2, boss.phase);

		Assert.Contains(boss, control.listEnemy);
		// Moving the boss to x -6 must drop it from the enemy list within one step, without
		// errors.
		boss.transform.localPosition = new Vector3(-6, 0, 0);
		Engine.Step();
		Assert.Empty(Engine.Errors);
		Assert.DoesNotContain(boss, control.listEnemy);
	}

	[Fact]
	public void AStageWhoseLastMonstersDieDuringAPauseIsClearedOnResume()
	{
		StartBattle();
		EventControl stage = Make<EventControl>("events");
		stage.events = new List<TriggerEvent>();
		GameObject monster = new GameObject("monster");
		monster.transform.parent = stage.transform;
		stage.gameObject.SetActive(true);
		Run(5f);
		// Sets state 0 while the last child monster is destroyed. The load name is checked only
		// after state returns to 1 and two more seconds pass.
		GameController.state = 0;
		Object.Destroy(monster);
		Run(2f);
		GameController.state = 1;
		Run(2f);
		Assert.Equal("BattleOver", Globe.loadName);
	}
}
