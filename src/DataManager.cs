/*
 * Wraps PlayerPrefs storage for save data and runs the game's startup initialisation once.
 * initData wipes all saved data when the version key is missing or older than the class's version,
 * stamps the current version, then initialises text, information, money notification, config and
 * user data in that order. String values pass through AES.Encrypt on write and AES.Decrypt on
 * read.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataManager 
{
	public static string DATA_STRING = "Game_Version";
	
	public static string bundleVersion = "1.2.0";
	
	private static int version = 41;
	
	public static bool Is_Loaded = false;
	
	public static bool Is_FirstLoad = false;
	
	private static List<string> keys = new List<string>();
	
	public static void initData()
	{
		// Is_Loaded makes repeated calls do nothing until DeleteAll resets it.
		if (Is_Loaded)
		{
			return;
		}
		Is_Loaded = true;
		
		//如果这个key都不存在，可能是第一次进游戏 
		if (!HasKey(DATA_STRING))
		{
			DeleteAll();
		}
		else
		{
			int localVersion = PlayerPrefs.GetInt(DATA_STRING);
			if (localVersion < version)
			{
				DeleteAll();	
			}
		}
		// Written after any wipe, since DeleteAll removes this key as well.
		PlayerPrefs.SetInt(DATA_STRING, version);
		PlayerPrefs.Save();
		
		TextManager.init();
		InformationManager.init();
		MoneyNotifyManager.init();
		GameConfig.init();
		UserData.init();
	}
	
	public static void SetString(string key, string value)
	{
		if (keys.IndexOf(key) == -1)
		{
			keys.Add(key);
		}
		
		PlayerPrefs.SetString(key,AES.Encrypt( value) );		
		PlayerPrefs.Save();
	}
	
	public static string GetString(string key)
	{
		if (HasKey(key))
		{
			return AES.Decrypt( PlayerPrefs.GetString(key) );	
		}
		// A missing key gives null, which callers such as AdManager.InitData test for.
		return null;
	}
	
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}
	
	public static void DeleteAll()
	{
		Is_Loaded = false;
		
		PlayerPrefs.DeleteKey("User_Base_Data");
		PlayerPrefs.DeleteKey("User_General_Data");
		PlayerPrefs.DeleteKey("User_Chapter_Data");
		PlayerPrefs.DeleteKey("User_Equip_Data");
		PlayerPrefs.DeleteKey("User_Skill_Data");
		PlayerPrefs.DeleteKey("User_Magic_Data");
		PlayerPrefs.DeleteKey("User_Magic_Slot_Data");
		PlayerPrefs.DeleteKey("User_Tmp_Magic_Data");
		PlayerPrefs.DeleteKey("User_Achievement_CompleteList");
		PlayerPrefs.DeleteKey("User_Achievement_Data");
		PlayerPrefs.DeleteKey("User_Achievement_GotRewardList");
		PlayerPrefs.DeleteKey("User_Option_Data");
		PlayerPrefs.DeleteKey("User_Defend_Reward_Data");
		PlayerPrefs.DeleteKey("User_Sign_Reward_Data");
		PlayerPrefs.DeleteKey("User_VIP_Reward_Data");
		PlayerPrefs.DeleteKey("User_Lottery_Draw");
		PlayerPrefs.DeleteKey(ChargeController.DATA_STRING);
		PlayerPrefs.DeleteKey(AdManager.DATA_STRING);
		
		// Removes every PlayerPrefs key, including any not named above.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}
