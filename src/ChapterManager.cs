/*
 * Holds the player's clear state per chapter in a dictionary keyed by chapter id, saved as
 * '*'-joined records under User_Chapter_Data, and merges it with the chapter config.
 * initChapterData loads it or, on a first run, creates and saves an unlocked chapter 1. Clearing a
 * battle records the battle id in the chapter's group slot, saves, unlocks the next configured
 * chapter and raises UserData.maxPassChapterID. Chapters with no saved record are returned as new
 * default objects that are not stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine; 
using LitJson;

public class ChapterManager 
{
	private static Dictionary<int, UserChapterData> dicChapterData = new Dictionary<int,UserChapterData>();
	
	// 初始化用户章节通关信息
	public static void initChapterData()
	{
		// Cleared first so a repeated call does not hit duplicate keys on Add.
		dicChapterData.Clear();
		
		if (DataManager.HasKey("User_Chapter_Data"))
		{
			string strData = DataManager.GetString("User_Chapter_Data");
			string[] ChapterData = strData.Split(new char[]{'*'});
			foreach (string oneStr in ChapterData)
			{
				if (oneStr == string.Empty)
				{
					continue;
				}
				UserChapterData data = new UserChapterData();
				data.ParseString(oneStr);
				dicChapterData.Add(data.ID, data);
			}
		}
		else  // 没有章节数据时，创建第一章并解锁
		{
			UserChapterData data = new UserChapterData();
			data.ID = 1;
			data.model = GetChapterModel(1);
			data.isLock = false;
			// One slot per group, indexed by the group value passed to SaveChapterPassData.
			data.passBattleIDs = new string[]{string.Empty,string.Empty,string.Empty,string.Empty};
			data.isPass = false;
			dicChapterData.Add(1, data);
			DataManager.SetString("User_Chapter_Data", data.GetString());
		}
		UserData.maxPassChapterID = GetPassChapter();
	}
	
	// 根据组获取这一组的章节用户数据
	public static List<UserChapterData> GetChapterByGroup(int group = 0)
	{
		List<UserChapterData> listUserChapter = new List<UserChapterData>();
		
		List<ChapterModel> groupChapters = GetChapterModels(group);
		
		foreach (ChapterModel data in groupChapters)
		{
			UserChapterData chapterData = null;
			if (dicChapterData.ContainsKey(data.ID))
			{
				chapterData = dicChapterData[data.ID];
			}
			else	// 如果通关数据没有，用默认值构建章节数据
			{
				chapterData = new UserChapterData();
				chapterData.ID = data.ID;
				chapterData.model = data;
				chapterData.passBattleIDs = new string[]{string.Empty,string.Empty,string.Empty,string.Empty};
			}
			listUserChapter.Add(chapterData);
		}
				
		return listUserChapter;
	}
	
	public static UserChapterData GetChapterDataById(int chapterID)
	{
		if (dicChapterData.ContainsKey(chapterID))
		{
			return dicChapterData[chapterID];
		}
		else	// 如果通关数据没有，用默认值构建章节数据
		{
			return new UserChapterData()
			{
				ID = chapterID,				
				model = GetChapterModel(chapterID),
				passBattleIDs = new string[]{string.Empty,string.Empty,string.Empty,string.Empty}
			};
		}
	}
	
	// 保存用户章节通关信息
	public static void SaveChapterPassData(int group, int chapterID, string battleID)
	{
		UserChapterData data = null;
		if (dicChapterData.ContainsKey(chapterID))
		{
			data = dicChapterData[chapterID];
		}
		else
		{
			data = new UserChapterData();
			data.ID = chapterID;
			data.model = GetChapterModel(chapterID);
			data.passBattleIDs = new string[]{string.Empty,string.Empty,string.Empty,string.Empty};
		}
		// The group's slot is written; a battleID of "-1" stores the result without marking the
		// chapter passed.
		data.passBattleIDs[group] = battleID;
		
		if (data.passBattleIDs[group] != "-1")
		{
			data.isPass = true;
		}// 章节完成
		
		dicChapterData[chapterID] = data;
		SaveChapterData();
		
		// Runs after every save, passed or not, so storing a result also opens the following
		// chapter.
		UnLockChapter(chapterID);
		
		int maxPassID = GetPassChapter();
		if (UserData.maxPassChapterID < maxPassID)
		{
			UserData.maxPassChapterID = maxPassID;
		}
	}	
	
	// 解锁下一个章节
	private static void UnLockChapter(int chapterID)
	{
		// Finds the index just past chapterID in group 0's list. Example: ids [1,2,3] and
		// chapterID 2 give nextIndex 2, unlocking chapter 3; an id not in the list leaves
		// nextIndex equal to the count, so nothing is unlocked.
		List<ChapterModel> allChapter = GetChapterModels(0);
		int nextIndex = 0;
		foreach (ChapterModel chapter in allChapter)
		{
			if (chapter.ID == chapterID)
			{
				nextIndex++;
				break;
			}
			nextIndex++;
		}
		if (allChapter.Count > nextIndex)
		{
			ChapterModel nextChapter = allChapter[nextIndex];
		
			UserChapterData nextData = null;
			// An existing record is left as it is, keeping its lock and pass state.
			if (!dicChapterData.ContainsKey(nextChapter.ID))
			{
				nextData = new UserChapterData();
				nextData.ID = nextChapter.ID;
				nextData.model = nextChapter;
				nextData.isLock = false;
				nextData.passBattleIDs = new string[]{string.Empty,string.Empty,string.Empty,string.Empty};
				dicChapterData.Add(nextChapter.ID, nextData);
				SaveChapterData();
			}
		}
	}
		
	private static void SaveChapterData()
	{
		string[] allStrData = new string[dicChapterData.Count];
		int i = 0;
		foreach (KeyValuePair<int, UserChapterData> kvp in dicChapterData)
		{
			allStrData[i] = kvp.Value.GetString();
			i++;
		}
		DataManager.SetString("User_Chapter_Data", string.Join("*", allStrData) );		
	}
	
	// 获取当前通过的最大的关卡
	private static int GetPassChapter()
	{
		// Stays 0 when no chapter is passed.
		int maxChapterID = 0;
		foreach (UserChapterData data in dicChapterData.Values)
		{
			if (data.isPass && maxChapterID < data.ID)
			{
				maxChapterID = data.ID;
			}
		}
		return maxChapterID;
	}
	
	// 根据章节ID获取章节模型
	public static ChapterModel GetChapterModel(int chapterID)
	{
		if (GameConfig.listChapterConf == null)
		{
			return null;
		}
		foreach (ChapterModel data in GameConfig.listChapterConf)
		{
			if (data.ID == chapterID)
			{
				return data;
			}
		}
			
		return null;		
	}
	
	// 返回章节模型
	public static List<ChapterModel> GetChapterModels(int group)
	{
		List<ChapterModel> chapterModels = new List<ChapterModel>();
		if (group < 0)
		{
			return chapterModels;
		}
		if (GameConfig.listChapterConf == null)
		{
			return chapterModels;
		}
			
		for (int i =0; i< GameConfig.listChapterConf.Count; i++)
		{
			ChapterModel data = GameConfig.listChapterConf[i];
			// A battle id of "-1" in the group's slot means the chapter is not part of that group.
			if (data.battleIDs[group] != "-1")
			{
				chapterModels.Add(data);
			}
		}
		return chapterModels;
	}


	public static string GetChapterBattleID(int chapterID, int group)
	{
		ChapterModel model = GetChapterModel(chapterID);
		if (model == null)
		{
			return null;
		}
		return model.battleIDs[group];
	}
}
