/*
 * Checks that the boss-mode loader, ReadyToInstantiate, builds four boss events from the
 * registered boss prefabs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossModeTests : BattleTest
{
	[Fact]
	public void TheLoaderDrawsABigFinalBossAndThreeOthersThatAreNotHard()
	{
		BuildBattleScene(GameModeEnum.Boss, 0);
		UserData.maxPassChapterID = 11;
		foreach (BossModel model in GameConfig.dicBoss.Values)
		{
			// Ids below 110000 go to the big-boss folder and ids ending in 2 take the hard prefab;
			// for example 100012 is registered as boss/big boss/<bossimage>_hard.
			string folder = model.ID < 110000 ? "boss/big boss/" : "boss/middle boss/";
			string level = model.ID % 10 == 2 ? "_hard" : "_normal";
			Resources.Add(folder + model.bossimage + level, Prefab<BossAttribute>(model.bossimage).gameObject);
		}
		Screen<ReadyToInstantiate>(loader =>
		{
			Child<GUIText>(loader.transform.parent, "GUI Text");
			Child<GUIText>(loader.transform.parent, "Tips");
		});
		Run(3f);
		Assert.Empty(Engine.Errors);

		// The last of the four events holds the final boss, a big one of type Boss; all four ids
		// differ and the first three are not hard.
		List<MonsterEventControl> events = new List<MonsterEventControl>(GameObject.Find("EventBoss").GetComponentsInChildren<MonsterEventControl>(true));
		Assert.Equal(4, events.Count);
		List<int> ids = events.ConvertAll(e => e.GetComponentsInChildren<BossAttribute>(true)[0].ID);
		Assert.Equal(Globe.curFinalBossID, ids[3]);
		Assert.True(ids[3] < 110000);
		Assert.Equal(BattleEventType.Boss, events[3].eventType);
		Assert.Equal(4, new HashSet<int>(ids).Count);
		Assert.All(ids.GetRange(0, 3), id => Assert.NotEqual(2, id % 10));
		Assert.Equal(1, GameController.state);
	}
}
