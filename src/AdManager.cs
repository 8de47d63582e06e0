/*
 * Keeps a once-per-day random pick of a general whose skills can still be raised, saved with the
 * time of the pick as ticks&generalId under User_AD_Data. InitData reloads it and picks again when
 * the saved pick falls on a different calendar day, and PayBack grants the reward tied to the
 * current pick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class AdManager 
{
	public static long LastCreateRandomGenTime;

	public static string DATA_STRING = "User_AD_Data";

	public static int RandomGeneral = -1;

	public static void InitData()
	{
		string dataStr = DataManager.GetString(DATA_STRING);
		if (dataStr == null || dataStr == string.Empty)
		{
			LastCreateRandomGenTime = DateTime.Now.Ticks;
			RandomGeneral = RandomPromotionGeneral();
			SaveData();
		}
		else
		{
			string[] strs = dataStr.Split('&');
			LastCreateRandomGenTime = long.Parse(strs[0]);
			RandomGeneral = int.Parse(strs[1]);
			
			DateTime preTime = new DateTime(LastCreateRandomGenTime);
			DateTime curTime = new DateTime(DateTime.Now.Ticks);
			// Compares dates only, so a new pick happens at the first load on a later day, not 24
			// hours after the last one.
			if (preTime.Date != curTime.Date)
			{
				LastCreateRandomGenTime = DateTime.Now.Ticks;
				RandomGeneral = RandomPromotionGeneral();
				SaveData();
			}
		}
	}
	
	public static void PayBack()
	{
		// -1 means no eligible general, so a fixed 30 skill amount is granted instead of a skill
		// upgrade.
		if (RandomGeneral < 0)
		{
			UserManager.SaveSkillAmount(30);
			InformationManager.AddImediatly(InformationEnum.GetSkillByAchievement, new string[]{"30"});			
		}
		else
		{
			SkillManager.UpgradeSkillToMax(RandomGeneral);
			InformationManager.AddImediatly(InformationEnum.Other, new string[]{"购买成功"});
		}
	}
	
	private static void SaveData()
	{
		string[] strs = new string[]{LastCreateRandomGenTime.ToString(),RandomGeneral.ToString()};
		DataManager.SetString(DATA_STRING, string.Join("&", strs));
	}
	
	public static int RandomPromotionGeneral()
	{
		List<UserGeneralData> avaliableGenerals = GeneralManager.GetGeneralList().FindAll(
			(t) =>
			{
				return t.canUse;
			}
		);
		int[] generalIDs = new int[avaliableGenerals.Count];
		int canUpSkillCount = 0;
		foreach(UserGeneralData genData in avaliableGenerals)
		{
			UserSkillList genSkillList = SkillManager.dicSkillList[genData.ID];
			// Only generals whose summed skill level is below 40 qualify; generalIDs is sized for
			// all usable generals and canUpSkillCount counts the filled slots.
			if (genSkillList.SkillSumLevel < 40)
			{
				generalIDs[canUpSkillCount] = genData.ID;
				canUpSkillCount++;
			}
		}

		if (canUpSkillCount != 0)
		{
			System.Random ran = new System.Random();
			// Next excludes its upper bound, so index stays within the filled slots.
			int index = ran.Next(0,canUpSkillCount);
			return generalIDs[index];
		}
		
		return -1;
	}
}
