using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle's scene and prefabs are not part of the project, so each battle test builds them on
/// the stand-ins: the objects the battle scripts find by name or tag, and the two hero prefabs
/// that GameController.init loads; then GameController.init starts the battle of the pair 3 and
/// 6, as ReadyToInstantiate does.
/// </summary>
public abstract class BattleTest : GameTest
{
	protected GameController control;

	protected static T Tagged<T>(Transform scene, string name, string tag) where T : Component
	{
		T c = Wired(Child<T>(scene, name));
		c.tag = tag;
		return c;
	}

	static GUITexture Bar(Transform scene, string name)
	{
		GUIAttribute size = Child<GUIAttribute>(scene, name);
		size.width = 200;
		size.height = 20;
		GUITexture texture = size.gameObject.AddComponent<GUITexture>();
		texture.pixelInset = new Rect(0, 0, 200, 20);
		size.gameObject.AddComponent<ColorToWhite>();
		return texture;
	}

	static BgMoveManager Map(Transform scene, string name)
	{
		BgMoveManager map = Wired(Child<BgMoveManager>(scene, name));
		foreach (BgMove bg in map.bgList) bg.gameObject.AddComponent<Renderer>();
		return map;
	}

	static GameObject Hero(string name)
	{
		PlayerAttribute hero = Prefab<PlayerAttribute>(name);
		hero.gameObject.AddComponent<Rigidbody>();
		hero.gameObject.AddComponent<PlayerShoot>();
		hero.gameObject.AddComponent<PlayerShoot>().criticalMaxLevel = true;
		TriggerPlayer trigger = Wired(Child<TriggerPlayer>(hero, "trigger"), hero);
		trigger.gameObject.AddComponent<BoxCollider>();
		trigger.gameObject.AddComponent<SpriteRenderer>();
		MovePlayer move = hero.gameObject.AddComponent<MovePlayer>();
		move.triggerS = trigger;
		move.skill = Wired(hero.gameObject.AddComponent<SkillOnce>(), hero);
		Wired(move, hero);
		Wired(Child<TriggerPlayerItem>(hero, "itemTrigger"), hero).gameObject.AddComponent<BoxCollider>();
		return hero.gameObject;
	}

	protected GameController StartBattle(GameModeEnum mode = GameModeEnum.Chapter, int chapter = 1)
	{
		BuildBattleScene(mode, chapter);
		control.init();
		// The chapter's EventControl reports the level ready when its timeline starts.
		GameController.ready = true;
		Run(1.5f);
		Assert.Empty(Engine.Errors);
		return control;
	}

	/// <summary>The battle scene as it is before its loader runs.</summary>
	protected void BuildBattleScene(GameModeEnum mode, int chapter)
	{
		StartGame();
		// The Chapter screen loads the data again on the way to the battle.
		DataManager.initData();
		Globe.gamemode = mode;
		Globe.CurChooseChapter = chapter;
		UserData.curGeneralsID = 3;
		UserData.CurViceGeneralID = 6;
		Resources.Add("Effect/HurtEffect", Prefab<Transform>("HurtEffect").gameObject);
		Resources.Add("Prefab/generals/xiahoudun", Hero("xiahoudun"));
		Resources.Add("Prefab/generals/sunce", Hero("sunce"));
		control = Screen<GameController>(c =>
		{
			Transform scene = c.transform.parent;
			c.tag = "GameController";
			c.specialEffect = c.gameObject.AddComponent<SpecialAttrEffectControl>();
			Wired(c.gameObject.AddComponent<SkillBlackScreen>());
			c.gameOverControl = Wired(Child<GameOverUIControl>(scene, "GameOver"));
			c.gameOverControl.yuan = new GameObject[5];
			for (int i = 0; i < 5; i++) c.gameOverControl.yuan[i] = Child<Transform>(scene, "yuan").gameObject;
			Tagged<WakanControl>(c.transform, "wakan", "WakanUI");
			Tagged<Transform>(scene, "Bundary", "Bundary");
			MapControl maps = Tagged<MapControl>(scene, "MapManager", "MapManager");
			for (int i = 0; i < maps.maps.Length; i++) maps.maps[i] = Map(maps.transform, "map" + i).gameObject;
			Map(scene, "Map").tag = "Map";
			Tagged<PauseControl>(scene, "Pause", "Pause");
			Tagged<BattleUIControl>(scene, "UIControl", "UIControl");
			Wired(Child<Paypopconfirm>(scene, "PayConfirm"));
			foreach (string bar in new[] { "characterHp", "characterRedHp", "characterHpVice", "characterRedHpVice", "characterMP" }) Bar(scene, bar);
			// The ten HUD parts that shrink and grow when the heroes swap.
			foreach (System.Reflection.FieldInfo f in typeof(GameController).GetFields())
			{
				if (f.FieldType != typeof(GuiScaleControl)) continue;
				GuiScaleControl part = Child<GuiScaleControl>(scene, f.Name);
				part.texture = Bar(part.transform, "texture");
				f.SetValue(c, part);
			}
			foreach (string ui in new[] { "PlayerUI", "PlayerViceUI", "btnSkill", "btnCritical" }) Child<GUITexture>(scene, ui);
			Wired(Child<GUITexture>(scene, "btnChange").gameObject.AddComponent<ChangeGeneralControl>());
			c.uiNGUI = Child<Transform>(scene, "uiNGUI").gameObject;
			Child<Transform>(c.uiNGUI.transform, "Zhan");
			// The boss bars, and the drops with the pool they are spawned from.
			Child<Transform>(Child<Transform>(scene, "BossUI"), "podi");
			Tagged<GUIText>(scene, "BossName", "BossNameUI");
			Bar(scene, "bossHP");
			Bar(scene, "bossDB");
			Child<SpawnPool>(scene, "Container").poolName = "Container";
			DropItemControl drops = c.gameObject.AddComponent<DropItemControl>();
			drops.buffGo = new GameObject[18];
			for (int i = 0; i < 18; i++)
			{
				BuffMove item = Prefab<BuffMove>("item" + i);
				item.tag = "BuffItem";
				item.gameObject.AddComponent<BoxCollider>();
				item.gameObject.AddComponent<Rigidbody>();
				drops.buffGo[i] = item.gameObject;
			}
		});
	}

	/// <summary>Boss 100011 on the field, tagged as the battle's boss and started as an event shows it.</summary>
	protected static BossAttribute Boss()
	{
		BossAttribute boss = Make<BossAttribute>("boss");
		boss.ID = 100011;
		boss.tag = "Boss";
		Wired(boss);
		boss.gameObject.AddComponent<BossTrigger>().attr = boss;
		boss.gameObject.SetActive(true);
		Engine.Step();
		boss.init(BattleEventType.NoWarningBoss, BossShowType.NoMove);
		return boss;
	}

	/// <summary>A bullet with these damage values, as its collider reaches a trigger.</summary>
	protected static Collider Shot(string tag, float atkValue, float coefficient3, float atkMin, PlayerAttribute from = null, float defendbreak = 0)
	{
		Bullet bullet = Make<Bullet>("bullet");
		bullet.tag = tag;
		bullet.atkValue = atkValue;
		bullet.coefficient3 = coefficient3;
		bullet.atkMin = atkMin;
		bullet.playerAttr = from;
		bullet.defendbreak = defendbreak;
		return bullet.gameObject.AddComponent<BoxCollider>();
	}

	protected static void Hit(Component target, Collider other)
	{
		target.SendMessage("OnTriggerEnter", other);
	}
}
