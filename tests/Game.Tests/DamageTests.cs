/*
 * Exercises hit handling in a started battle. Shots are fed to a target's trigger through Hit, and
 * hp, death and the swap of the lead hero are checked against values read from the target and from
 * GameConfig.
 */
using UnityEngine;
using Xunit;

public class DamageTests : BattleTest
{
	[Fact]
	public void AnEnemyBulletHurtsTheHeroAndAHeroDeathHandsTheLeadToThePartner()
	{
		StartBattle();
		PlayerAttribute hero = control.playerAttr;
		float hp = hero.hp;
		Assert.Equal(Formula.CalAtkReduceByDefend(hero.defend, 0), hero.atkReduceByDef);

		// The expected loss is 100 scaled by atkReduceByDef plus 10, floored at 5. With a
		// reduction of 0.8, that is max(90, 5) = 90.
		Collider shot = Shot("EnemyBullet", 100, 10, 5);
		Hit(hero.triggerScript, shot);
		Assert.Equal(hp - Mathf.Max(100 * hero.atkReduceByDef + 10, 5), hero.hp, 3);
		// After this frame the bullet is destroyed, so Unity's null check on it is true.
		Engine.Step();
		Assert.Empty(Engine.Errors);
		Assert.True(shot == null);

		// A death-dodge chance that cannot roll (no spare wakan point) still lets the hero die.
		hero.InvincibleRandom = 0.5f;
		Hit(hero.triggerScript, Shot("EnemyBullet", 1e7f, 0, 0));
		Assert.True(hero.isDead);
		// Death sets state 5 at once. One frame later the partner is the current hero, one player
		// is left and state is 2.
		Assert.Equal(5, GameController.state);
		Engine.Step();
		Assert.Same(control.viceplayerAttr, control.curPlayerAttr);
		Assert.Equal(1, control.playerAmount);
		Assert.Equal(2, GameController.state);
	}

	[Fact]
	public void APlayerBulletHurtsAMonsterOnScreen()
	{
		StartBattle();
		MonsterAttr monster = Make<MonsterAttr>("monster");
		monster.ID = 1001;
		Wired(monster);
		monster.gameObject.AddComponent<EnemyTrigger>();
		monster.gameObject.SetActive(true);
		float hp = monster.hp;
		Assert.Equal(GameConfig.dicMonster[1001].hp[0], hp);

		Hit(monster, Shot("Bullet", 50, 5, 1, control.playerAttr));
		// Before OnWillRenderObject is sent, a hit leaves the monster's hp unchanged.
		Assert.Equal(hp, monster.hp);

		monster.SendMessage("OnWillRenderObject");
		Engine.Step();
		Hit(monster, Shot("Bullet", 50, 0, 1, control.playerAttr));
		// Damage is 50 times one minus the config defend value, with no added term for this shot.
		// The last check requires that more than 1 hp was lost.
		Assert.Equal(hp - 50 * (1 - GameConfig.dicMonster[1001].defend[0]), monster.hp, 3);
		Assert.True(hp - monster.hp > 1);
	}

	[Fact]
	public void ABossTakesReducedDamageUntilItsDefenceBreaksThenMore()
	{
		StartBattle();
		BossAttribute boss = Boss();
		float hp = boss.hp;

		// Each shot carries half of maxDB, so the first shot leaves the defence whole and the
		// second breaks it. After the break, damage scales by 1 + effectDB instead of
		// atkReduceByDef.
		Hit(boss, Shot("Bullet", 100, 10, 1, control.playerAttr, boss.maxDB / 2));
		float reduced = Mathf.Max(100 * boss.atkReduceByDef + 10, 1);
		Assert.Equal(100 * (1 - GameConfig.dicBoss[100011].defend[0]) + 10, reduced, 3);
		Assert.Equal(hp - reduced, boss.hp, 2);
		Assert.False(boss.defendBreak);

		Hit(boss, Shot("Bullet", 100, 10, 1, control.playerAttr, boss.maxDB / 2));
		Assert.True(boss.defendBreak);
		Hit(boss, Shot("Bullet", 100, 10, 1, control.playerAttr));
		Assert.Equal(hp - 2 * reduced - Mathf.Max(100 * (1 + boss.effectDB) + 10, 1), boss.hp, 2);
	}
}
