/*
 * Checks the data loader on an empty save and on saved data. Every config table's row count must
 * match its JSON file, money is stored encrypted and read back after a reload, and an older save
 * version resets progress. Each reload clears DataManager.Is_Loaded before it calls initData.
 */
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	static int Rows(string table)
	{
		// Counts the entries of the table's "list" array in its JSON file under Resources/Data1,
		// beside the test binaries.
		return JsonMapper.ToObject(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources/Data1", table + ".json")))["list"].Count;
	}

	[Fact]
	public void StartOnAnEmptySaveLoadsEveryTableAndAFreshUser()
	{
		StartGame();

		Assert.Equal(Rows("character"), GameConfig.dicGeneralsConf.Count);
		Assert.Equal(Rows("mission"), GameConfig.listChapterConf.Count);
		Assert.Equal(Rows("monster"), GameConfig.dicMonster.Count);
		Assert.Equal(Rows("boss"), GameConfig.dicBoss.Count);
		Assert.Equal(Rows("skill"), GameConfig.dicSkill.Count);
		Assert.Equal(Rows("pskill"), GameConfig.dicPassive.Count);
		Assert.Equal(Rows("buff"), GameConfig.dicBuff.Count);
		Assert.Equal(Rows("equipment"), GameConfig.dicEquipment.Count);
		Assert.Equal(Rows("talisman"), GameConfig.dicMagic.Count);
		Assert.Equal(Rows("attprice"), GameConfig.dicAttPrice.Count);
		Assert.Equal(Rows("achievement"), GameConfig.dicAchievementID.Count);
		Assert.Equal(Rows("bossFLT"), GameConfig.listBossAttrDyn.Count);
		Assert.Equal(Rows("bossLTR"), GameConfig.listBossRandomID.Count);
		// The store count is not read from a file; exactly two entries are expected.
		Assert.Equal(2, GameConfig.dicStore.Count);
		Assert.Equal(Globe.Default_Money, UserData.Money);
		Assert.Equal(Globe.Default_SkillAmount, UserData.SkillAmount);
		Assert.False(ChapterManager.GetChapterDataById(1).isLock);
		Assert.True(ChapterManager.GetChapterDataById(2).isLock);
		Assert.Equal(GameConfig.dicGeneralsConf.Count, SkillManager.dicSkillList.Count);
	}

	[Fact]
	public void MoneyIsSavedEncryptedAndReadBackAfterARestart()
	{
		StartGame();
		UserManager.SaveMoney(1234);

		string stored = PlayerPrefs.GetString("User_Base_Data");
		// The plain amount must not appear in the stored string, yet decrypting it yields the
		// amount followed by a bar.
		Assert.DoesNotContain("1234", stored);
		Assert.StartsWith("1234|", AES.Decrypt(stored));

		UserData.Money = 0;
		PlayerPrefs.Reload();
		DataManager.Is_Loaded = false;
		DataManager.initData();
		Assert.Equal(1234, UserData.Money);
	}

	[Fact]
	public void AnOlderSaveVersionWipesTheProgress()
	{
		StartGame();
		UserManager.SaveMoney(500);
		// Setting the saved version to 40 makes the next load reset money to the default and write
		// 41 back.
		PlayerPrefs.SetInt(DataManager.DATA_STRING, 40);
		PlayerPrefs.Save();

		DataManager.Is_Loaded = false;
		DataManager.initData();

		Assert.Equal(Globe.Default_Money, UserData.Money);
		Assert.Equal(41, PlayerPrefs.GetInt(DataManager.DATA_STRING));
	}
}
