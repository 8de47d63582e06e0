using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: no objects, the clock at zero and an empty save folder of
/// its own; Start runs the game's start class as the first scene does.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveDir);
		UnityEngine.Debug.quiet = true;
		Engine.Reset();
		PlayerPrefs.Reload();
		DataManager.Is_Loaded = false;
		Globe.loadName = null;
		Globe.gamemode = GameModeEnum.Chapter;
		UserData.curGeneralsID = -1;
		UserData.CurViceGeneralID = 0;
		BillingService.SetPaysForTest(false);
	}

	/// <summary>Runs the start class for one frame: the data is loaded and "Menu" (or Globe.loadName) is loaded.</summary>
	protected static void StartGame()
	{
		new GameObject("Start").AddComponent<GameLoader>();
		Engine.Step();
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Advances the frames of the given number of seconds.</summary>
	protected static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 1f / 30f) Engine.Step();
	}

	/// <summary>A GameObject with the component T, made while the object is inactive so that fields can be set before Awake.</summary>
	protected static T Make<T>(string name = null) where T : Component
	{
		GameObject go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	/// <summary>A child object with the component T.</summary>
	protected static T Child<T>(Component parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>A template object that is not in the scene, as a prefab is: it sits under an inactive holder.</summary>
	protected static T Prefab<T>(string name) where T : Component
	{
		GameObject holder = new GameObject("prefabs");
		holder.SetActive(false);
		GameObject go = new GameObject(name);
		go.transform.parent = holder.transform;
		return go.AddComponent<T>();
	}

	/// <summary>Clicks a button: calls the onClick delegate that the screen set on it, unless its collider is off.</summary>
	protected static void Click(GameObject button)
	{
		Collider collider = button.GetComponent<Collider>();
		if (collider == null || collider.enabled) UIEventListener.Get(button).onClick(button);
	}

	public void Dispose()
	{
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
	}
}
