/*
 * Feeds drop keys to the battle's DropItemControl and picks up what it spawns. It checks which
 * items appear, where they appear, and what they add to the battle results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DropTests : BattleTest
{
	[Fact]
	public void ABossDropRollsItsLotteryAndPickedItemsGoIntoTheResults()
	{
		StartBattle();
		DropItemControl drops = control.GetComponent<DropItemControl>();
		// This key spawns no BuffMove item.
		drops.GetItem("9999_0", Vector3.zero, BattleEventType.MonsterWave);
		Assert.Empty(Object.FindObjectsOfType<BuffMove>());

		drops.GetItem("100011_1", new Vector3(1, 1, 0), BattleEventType.Boss);
		BuffMove[] items = Object.FindObjectsOfType<BuffMove>();
		Assert.All(items, i => Assert.Contains(i.itemID, new[] { 1, 1000, 107 }));
		Assert.All(items, i => Assert.Equal(-3f, i.transform.position.z));
		int coins = items.Count(i => i.itemID == 1);
		// Coins come in groups of five, and the groups plus the other items number three. For
		// example, 10 coins and one piece give 2 + 1 = 3.
		Assert.Equal(0, coins % 5);
		Assert.Equal(3, coins / 5 + items.Count(i => i.itemID != 1));

		foreach (BuffMove item in items) Hit(control.playerAttr.triggerItemScript, item.GetComponent<Collider>());
		// Each coin adds 500 to common result 1, each 1000 item adds one to general result 1000,
		// and each 107 item adds one to common result 107.
		Assert.Equal(coins * 500, UserData.dicResultCommon.ContainsKey(1) ? UserData.dicResultCommon[1] : 0);
		Assert.Equal(items.Count(i => i.itemID == 1000), UserData.dicResultGeneral.ContainsKey(1000) ? UserData.dicResultGeneral[1000] : 0);
		Assert.Equal(items.Count(i => i.itemID == 107), UserData.dicResultCommon.ContainsKey(107) ? UserData.dicResultCommon[107] : 0);

		// A store of -1 drops nothing at this difficulty, also while a bonus drop is active.
		UserData.dicUseMagicByType[(int)MagicTypeEnum.GetAttItem] = 1;
		foreach (DropRateModel rate in GameConfig.dicDrop["100011_1"].listRate) rate.store = new[] { -1, -1, -1, -1 };
		// This call has no assertion, so the test passes only if it runs without throwing.
		drops.GetItem("100011_1", Vector3.zero, BattleEventType.Boss);
	}
}
