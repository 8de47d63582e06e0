/*
 * Exercises hero projectiles in battle: beams that hurt per second, a laser that hits only the
 * nearest enemy, bullets that slow or curve, skill hit boxes, and shooters that spawn pooled
 * bullets. Monster builds targets that receive the render callback every frame, so they count as
 * seen enemies. PerSecond gives the expected damage from the monster's defence factor, with a
 * floor of 1.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

public class ShotTests : BattleTest
{
	/// <summary>Stands for the camera: the object is drawn every frame, as an enemy on screen is.</summary>
	class OnScreen : MonoBehaviour
	{
		/// <summary>
		/// Sends the render callback on each late update, so code that reacts to being drawn runs
		/// without a camera.
		/// </summary>
		void LateUpdate() { SendMessage("OnWillRenderObject"); }
	}

	/// <summary>A monster of row 1001 on screen at x, listed as an enemy once seen.</summary>
	static MonsterAttr Monster(float x = 0)
	{
		MonsterAttr monster = Make<MonsterAttr>("monster");
		monster.ID = 1001;
		monster.tag = "Enemy";
		monster.transform.position = new Vector3(x, 0, 0);
		Wired(monster);
		monster.gameObject.AddComponent<EnemyTrigger>();
		monster.gameObject.AddComponent<BoxCollider>();
		monster.gameObject.AddComponent<OnScreen>();
		monster.gameObject.SetActive(true);
		// Two steps give the on-screen callback and the trigger set-up time to run before any shot
		// targets the monster.
		Engine.Step();
		Engine.Step();
		return monster;
	}

	static Bullet[] Shots(string prefab)
	{
		// Matches by name prefix, so names that have something added when spawned still count.
		return System.Array.FindAll(Object.FindObjectsOfType<Bullet>(), b => b.name.StartsWith(prefab));
	}

	static float PerSecond(float atk, MonsterAttr target)
	{
		// For atk 10 and a reduction of 0.3 this gives 3. For a reduction of 0.05 it gives the
		// floor of 1.
		return Mathf.Max(atk * target.atkReduceByDef, 1);
	}

	[Fact]
	public void HeroBeamsHurtTheirTargetAtTheirRatePerSecondAndAShowBeamWithoutTargetIdles()
	{
		StartBattle();
		MonsterAttr first = Monster(), second = Monster();
		float hp = first.hp;
		LaserToTargetBullet beam = Make<LaserToTargetBullet>("beam");
		beam.playerAttr = control.playerAttr;
		Wired(beam).gameObject.AddComponent<LineRenderer>();
		// The first init argument, 10, is the rate the assertions expect the beam to deal per
		// second.
		beam.init(10, 0, 1, 0, 0, 0, Vector3.zero);
		beam.Attach(beam.transform, first, Make<PlayerShoot>());
		beam.gameObject.SetActive(true);
		LaserLineRender line = Make<LaserLineRender>("line");
		line.playerAttr = control.playerAttr;
		Wired(line).gameObject.AddComponent<LineRenderer>();
		line.isPlayer = true;
		line.init(10, 0, 1, 0, 0, 0, Vector3.zero);
		line.Attach(line.transform);
		line.gameObject.SetActive(true);
		// The line beam has no target of its own. Only this trigger stay with the second monster's
		// collider makes it hurt that monster.
		line.SendMessage("OnTriggerStay", second.GetComponent<Collider>());
		Run(1f);
		// Precision 0 compares whole units, which absorbs frame timing over the one-second run.
		Assert.Equal(hp - PerSecond(10, first), first.hp, 0);
		Assert.Equal(hp - PerSecond(10, second), second.hp, 0);

		LaserToTargetBullet show = Make<LaserToTargetBullet>("show");
		show.playerAttr = control.playerAttr;
		Wired(show).gameObject.AddComponent<LineRenderer>();
		// A show beam with a null target must simply idle: one step with no logged errors is the
		// whole check.
		show.show = true;
		show.AttachShow(show.transform, null);
		show.gameObject.SetActive(true);
		Engine.Step();
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALaserHurtsOnlyTheNearestEnemyItTouchesOncePerContact()
	{
		StartBattle();
		MonsterAttr near = Monster(2), far = Monster(5);
		float hp = near.hp;
		Lasercontrol laser = Make<Lasercontrol>("laser");
		laser.playerAttr = control.playerAttr;
		// The fifth init argument, 100, is the damage rate. One trigger stay should take one fixed
		// step's share, 100 × fixedDeltaTime, from the near monster.
		Wired(laser).init(0, 0, 0, 0, 100, 0, Vector3.zero);
		laser.gameObject.SetActive(true);
		Engine.Step();
		laser.SendMessage("OnTriggerStay", near.GetComponent<Collider>());
		// The far monster at x 5 is touched after the near one at x 2, yet it must keep full hp.
		laser.SendMessage("OnTriggerStay", far.GetComponent<Collider>());
		Assert.Equal(hp - 100 * Time.fixedDeltaTime, near.hp, 3);
		Assert.Equal(hp, far.hp);
	}

	[Fact]
	public void ASlowedShotAlongAnAxisSlowsGraduallyAndACurvedShotKeepsItsSpeed()
	{
		StartBattle();
		SlowDownBullet slow = Make<SlowDownBullet>("slow");
		slow.gameObject.AddComponent<Rigidbody>();
		slow.slowDownCoefficient = 10;
		slow.minSpeed = 1;
		slow.gameObject.SetActive(true);
		// Speed 10 along +x. After one step the x velocity must lie between 9 and 9.9, trimmed a
		// little rather than dropped straight to minSpeed 1.
		slow.init(0, 0, 0, 10, 0, 0, new Vector3(1, 0, 0));
		Engine.Step();
		Assert.InRange(slow.rigidbody.velocity.x, 9f, 9.9f);

		CurveBullet curve = Make<CurveBullet>("curve");
		curve.gameObject.AddComponent<Rigidbody>();
		curve.Coefficient = 0.5f;
		curve.needChange = true;
		curve.gameObject.SetActive(true);
		// A curving shot at speed 4 runs for five seconds, and its speed must stay within 20
		// percent of 4.
		curve.init(0, 0, 0, 4, 0, 0, new Vector3(1, 0, 0));
		Run(5f);
		Assert.InRange(curve.rigidbody.velocity.magnitude, 3.2f, 4.8f);
	}

	[Fact]
	public void SkillsHitAnEnemyOnceAnEntryAndOnlyInTheirWindow()
	{
		StartBattle();
		SkillControl skill = control.playerAttr.GetComponent<MovePlayer>().skill;
		PlayerAttribute hero = control.curPlayerAttr;
		// An attack of 10, an added coefficient of 0 and a minimum of 1 make the expected hit
		// max(10 × defence reduction + 0, 1).
		hero.atkValue3 = 10;
		hero.coefficient3_3 = 0;
		hero.atkMin3 = 1;
		MonsterAttr rammed = Monster(), swept = Monster();
		float hp = rammed.hp;
		XiahoudunSkill ram = Make<XiahoudunSkill>("ram");
		ram.gameObject.AddComponent<Rigidbody>();
		ram.gameObject.SetActive(true);
		Engine.Step();
		ram.SendMessage("OnTriggerEnter", rammed.GetComponent<Collider>());
		// The ram enters only once, so 0.2 seconds of running must cost exactly one hit.
		Run(0.2f);
		Assert.Equal(hp - Mathf.Max(hero.atkValue3 * rammed.atkReduceByDef + hero.coefficient3_3, hero.atkMin3), rammed.hp, 2);

		SunceSkill sweep = Make<SunceSkill>("sweep");
		sweep.gameObject.AddComponent<Rigidbody>();
		sweep.bCollider = sweep.gameObject.AddComponent<BoxCollider>();
		sweep.gameObject.SetActive(true);
		Engine.Step();
		// Cast starts the sweep and contact comes one second in. The hp checked two seconds later
		// must then hold for a further 0.8 seconds.
		sweep.Cast(skill);
		Run(1f);
		sweep.SendMessage("OnTriggerStay", swept.GetComponent<Collider>());
		Run(2f);
		float after = swept.hp;
		Assert.True(after < hp);
		Run(0.8f);
		Assert.Equal(after, swept.hp);
	}

	[Fact]
	public void ShootersSkipGoneEnemiesKeepTheirCriticalSizeAndWingmenUseTheirOwnSkillLevel()
	{
		StartBattle();
		// Seeds a null entry in the enemy list. The shooter must run a second without errors, and
		// the null must be gone afterwards.
		control.listEnemy.Add(null);
		StopAndFollowBullet follow = Make<StopAndFollowBullet>("zhenji3");
		follow.gameObject.AddComponent<Rigidbody>();
		// Registered under the path the shooter loads its bullet from.
		Resources.Add("Bullet/Prefab/zhenji/zhenji3", follow.gameObject);
		ZhenjiShoot2 zhenji = Make<ZhenjiShoot2>("zhenji");
		zhenji.attr = control.playerAttr;
		zhenji.shootPosition = new[] { zhenji.transform };
		zhenji.gameObject.SetActive(true);
		zhenji.init();
		Run(1f);
		Assert.Empty(Engine.Errors);
		Assert.DoesNotContain(null, control.listEnemy);

		Resources.Add("Bullet/Prefab/zhouyu/zhouyu", Make<Bullet>("zhouyu").gameObject);
		ZhouyuShoot zhouyu = Make<ZhouyuShoot>("zhouyu");
		zhouyu.attr = control.playerAttr;
		zhouyu.criticalMaxLevel = true;
		zhouyu.shootPosition = new[] { zhouyu.transform, zhouyu.transform };
		zhouyu.gameObject.SetActive(true);
		zhouyu.init();
		// Despawning every shot each half second leaves only the latest volley in view. With
		// criticalMaxLevel set, each shot must still have x scale 1.2.
		for (int i = 0; i < 3; i++)
		{
			Run(0.5f);
			foreach (Bullet b in Shots("zhouyu")) PoolManager.Pools["Container"].Despawn(b.transform);
		}
		Run(0.5f);
		Assert.NotEmpty(Shots("zhouyu"));
		Assert.All(Shots("zhouyu"), b => Assert.Equal(1.2f, b.transform.localScale.x, 3));

		foreach (string size in new[] { "S", "M" })
		{
			// Registers storm prefabs of sizes S and M under the paths the wingman loads from.
			LaserToTargetBullet storm = Make<LaserToTargetBullet>("storm" + size);
			storm.gameObject.AddComponent<LineRenderer>();
			storm.gameObject.AddComponent<FrameAnimation2>();
			Resources.Add("Bullet/Prefab/zhugeliang/stormZhugeliang" + size, storm.gameObject);
		}
		PlayerAttribute hero = control.playerAttr;
		// Replaces the last two characters of each skill ID, giving skill 1 the ending 01 and
		// skill 2 the ending 10. The check then expects three LaserToTargetBullet children,
		// counting inactive ones.
		hero.skillID1 = hero.skillID1.Substring(0, hero.skillID1.Length - 2) + "01";
		hero.skillID2 = hero.skillID2.Substring(0, hero.skillID2.Length - 2) + "10";
		WingmanZhugeliangShoot zhugeliang = Make<WingmanZhugeliangShoot>("zhugeliang");
		zhugeliang.attr = hero;
		Wired(zhugeliang);
		zhugeliang.gameObject.SetActive(true);
		zhugeliang.init();
		Assert.Equal(3, zhugeliang.GetComponentsInChildren<LaserToTargetBullet>(true).Length);
	}
}
