// Does the host's part for the game's scripts: puts the start class on a new GameObject, as the
// engine does for the first scene, and runs frames until the level has changed.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		new GameObject("Start").AddComponent<GameLoader>();
		for (int frame = 0; frame < 100 && Application.loadedLevelName == ""; frame++)
		{
			Engine.Step();
		}
		Console.WriteLine("Tables loaded: " + GameConfig.dicGeneralsConf.Count + " generals, " + ChapterManager.GetChapterModels(0).Count + " chapters, "
			+ GameConfig.dicSkill.Count + " skills, " + GameConfig.dicMagic.Count + " talismans");
		Console.WriteLine("Money: " + UserData.Money + ", skill uses: " + UserData.SkillAmount + ", chapters passed: " + UserData.maxPassChapterID);
		Console.WriteLine("Level loaded: " + Application.loadedLevelName);
	}
}
