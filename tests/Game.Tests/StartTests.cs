/*
 * Runs the start scene and checks that game data loads, the audio and charge objects survive into
 * the menu, and the start object is gone. Loading the chapter must then route there without
 * duplicating those tagged objects.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheStartLoadsTheDataKeepsTheTaggedObjectsAndRoutesToTheLevel()
	{
		StartGame();
		Run(0.2f);

		Assert.Equal(10, GameConfig.dicGeneralsConf.Count);
		Assert.NotNull(GameObject.FindWithTag("AudioManager").GetComponent<LevelMusicManager>());
		Assert.NotNull(GameObject.FindWithTag("Charge").GetComponent<ChargeController>());
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Start"));

		Globe.loadName = "Chapter";
		new GameObject("Loading").AddComponent<GameLoader>();
		Run(0.2f);

		Assert.Equal("Chapter", Application.loadedLevelName);
		Assert.Single(GameObject.FindGameObjectsWithTag("AudioManager"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Charge"));
	}
}
