/*
 * Tracks the player's achievement progress and sorts each configured achievement into one of three
 * display lists: completed with reward pending, completed and rewarded, or in progress.
 * initUserAchievement must run first: it loads the saved completed ids, reward-taken ids and
 * per-type counters from DataManager into UserData, then builds the three static lists. Do updates
 * a type's counters, moves achievements whose targets are met into the right list, puts the next
 * group member in progress, and saves everything back. GetReward moves a pending achievement to
 * rewarded and grants its payout, and the progress queries read the same UserData counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
public class AchievementManager 
{
	/// <summary>
	/// Ids completed and rewarded, kept in ascending sortID order; rebuilt by initUserAchievement
	/// and appended to by Do and GetAchievementReward.
	/// </summary>
	public static List<int> showCompletedList;
	/// <summary>
	/// Ids shown as in progress: each unfinished group-less achievement plus, per type, at most one
	/// unfinished group member.
	/// </summary>
	public static List<int> showDoingList;
	/// <summary>
	/// Ids completed whose reward has not been collected; GetReward acts only on ids found here.
	/// </summary>
	public static List<int> showNoGetRewardList;
	
	/// <summary>
	/// Creates fresh lists on each call, so it must run before Do, GetReward or
	/// IsAchievementComplete, which use the lists without null checks.
	/// </summary>
	public static void initUserAchievement()
	{
		showCompletedList = new List<int>();
		showDoingList = new List<int>();
		showNoGetRewardList = new List<int>();
	
		// Runs first because the classification below reads AchievementCompletedList and
		// AchievementGotRewardList, which initData fills.
		initData();
	
		
		// hasGroup is never reset between types, so once one type had a group it stays true; the
		// sortID and id checks below still keep group-less types from adding anything.
		bool hasGroup = false;
		foreach (KeyValuePair<int,List<AchievementModel>> item in GameConfig.dicAchievementType)
		{
			// Per type, sortID and id track the unfinished group member with the smallest sortID;
			// 9999 and -1 mean none has been seen yet.
			int sortID = 9999;
			int id = -1;
			foreach (AchievementModel  model in item.Value)
			{
				//如果成就已经完成包括已领取奖励与没有领取奖励放在已完成列表与没有领取奖励列表
				if (UserData.AchievementCompletedList.IndexOf(model.id) >=0)
				{
					showNoGetRewardList.Add(model.id);
				}
				else if (UserData.AchievementGotRewardList.IndexOf(model.id) >=0)
				{
					showCompletedList.Add(model.id);
				}
				else if (model.group == -1)
				{//如果不是组的话加到正在完成的列表中，因为正在完成前几条永远显示
					showDoingList.Add(model.id);
				}
				else
				{//如果是组，标记有组，将组编号sortID最小的并且没有完成的ID放到正在完成的组中（效果如一般游戏中的正在完成中的成就，只有完成前面一个的成就后面一个的成就才会显示）
					hasGroup = true;
					// Strict greater-than keeps the first member on a tie. Example: unfinished
					// members with sortIDs 5, 3, 3 leave sortID 3 and the id of the first model
					// with 3.
					if( sortID > model.sortID)
					{
						sortID = model.sortID;
						id = model.id;
					}
				}
				
			}

			// 组里面 正在完成的ID添加到正在完成ID列表中（组内只有一个显示要求）
			if (hasGroup && sortID !=9999 && id !=-1)
			{
				showDoingList.Add(id);
			}
		}
		//没有领取奖励的按照sortID排序
		showNoGetRewardList.Sort(new AchievementSortComparer());
		//已完成的按照sortID排序
		showCompletedList.Sort(new AchievementSortComparer());
		//正在完成的按照sortID 排序
		showDoingList.Sort(new AchievementSortComparer());
	}
	
	/// <summary>
	/// Returns the achievements of a type that are neither completed nor rewarded and whose para
	/// array contains the given para, or null rather than an empty list when none match.
	/// </summary>
	public static List<AchievementModel> CheckAchivement(int type, int para=-1)
	{
		List<AchievementModel> ret = new List<AchievementModel>();
		List<AchievementModel> achievementList = GameConfig.dicAchievementType[type];
		int count;
		bool matches = false;
		foreach (AchievementModel model in achievementList )
		{
			// Reset for each model so a match from the previous model does not carry over.
			matches = false;
			if(UserData.AchievementCompletedList.IndexOf(model.id) == -1 && UserData.AchievementGotRewardList.IndexOf(model.id) == -1)
			{
				count = model.para.Length;
				for (int i =0; i<count; i++)
				{
					if (model.para[i] == para)
					{
						matches = true;
						break;
					}
				}
			}
			if (matches)
			{
				ret.Add(model);
			}
		}
		if (ret.Count>0)
		{
			return ret;
		}
		return null;
	}
	
	/// <summary>
	/// Parses three saved strings: completed and reward-taken ids as '|'-separated numbers, and
	/// counters as '|'-separated records of type&amp;para:value&amp;para:value. Example:
	/// '3&amp;10:5&amp;11:2' gives type 3 the dictionary {10:5, 11:2}. Results are appended to the
	/// UserData collections.
	/// </summary>
	private static void initData()
	{
		if (DataManager.HasKey("User_Achievement_CompleteList"))
		{
			string strCompleteList = DataManager.GetString("User_Achievement_CompleteList");
			string[] idSplit = strCompleteList.Split( new char[]{'|'});
			foreach(string aID in idSplit)
			{
				// Splitting an empty saved string yields one empty element; this skip keeps it
				// from reaching int.Parse.
				if ((aID == null) || (aID == string.Empty))
				{
					continue;
				}
				UserData.AchievementCompletedList.Add(int.Parse(aID));
			}
		}
		
		if (DataManager.HasKey("User_Achievement_Data"))
		{
			string dataStr = DataManager.GetString("User_Achievement_Data");
			if (dataStr != string.Empty)
			{
				string[] dataSplit = dataStr.Split( new char[]{'|'});
				foreach(string strValue in dataSplit)
				{
					// Skips empty pieces, such as the one produced by a trailing '|'.
					if (strValue == string.Empty)
					{
						continue;
					}
					
					string[] aDataSplit = strValue.Split( new char[]{'&'});
					int key = int.Parse(aDataSplit[0]);
					Dictionary<int, int> aDic = new Dictionary<int, int>();
					for (int i=1; i<aDataSplit.Length; i++)
					{
						string oneDataStr = aDataSplit[i];
						string[] oneDataList = oneDataStr.Split(new char[]{':'});
						int tmpKey = int.Parse(oneDataList[0]);
						int tmpValue = int.Parse(oneDataList[1]);
						// Dictionary.Add throws if the same para appears twice in one record.
						aDic.Add(tmpKey, tmpValue);
					}
					UserData.dicUserAchievementData.Add(key, aDic);
				}
			}
		}
		
		if (DataManager.HasKey("User_Achievement_GotRewardList"))
		{
			string strGotRewardList = DataManager.GetString("User_Achievement_GotRewardList");
			// An empty saved string is skipped as a whole; inside the loop every piece goes to
			// int.Parse.
			if (strGotRewardList != string.Empty)
			{
				string[] idSplit = strGotRewardList.Split(new char[]{'|'});
				foreach(string aID in idSplit)
				{
					UserData.AchievementGotRewardList.Add(int.Parse(aID));
				}
			}
		}
		
	}
	
	/// <summary>
	/// Writes the formats initData reads, rewriting all three keys on every call; an empty list or
	/// dictionary is saved as an empty string.
	/// </summary>
	private static void SaveData()
	{
		
		string[] saveValueCompleteList = new string[UserData.AchievementCompletedList.Count];
		int i = 0;
		foreach (int value in UserData.AchievementCompletedList)
		{
			saveValueCompleteList[i] = value.ToString();
			i++;
		}
		DataManager.SetString("User_Achievement_CompleteList", string.Join("|", saveValueCompleteList));
		
		
		string[] saveValueUserAchDataList = new string[UserData.dicUserAchievementData.Count];
		i=0;
		foreach (KeyValuePair<int, Dictionary<int, int> >  item in UserData.dicUserAchievementData)
		{
			// Slot 0 holds the type and each further slot one para:value pair, so the size is the
			// entry count plus one. Example: type 3 with {10:5} becomes '3&10:5'.
			string[] tmpSaveList = new string[item.Value.Keys.Count+1];
			tmpSaveList[0] = item.Key.ToString();
			int j=1;
			foreach (KeyValuePair<int, int> tmpItem in item.Value)
			{
				string[] tmpValueList = new string[]{tmpItem.Key.ToString(),tmpItem.Value.ToString()};
				tmpSaveList[j] = string.Join(":" , tmpValueList);
				j++;
			}
			saveValueUserAchDataList[i] = string.Join("&", tmpSaveList);
			i++;
		}
		DataManager.SetString("User_Achievement_Data", string.Join("|", saveValueUserAchDataList));
		
		
		string[] saveValueRewardList = new string[UserData.AchievementGotRewardList.Count];
		i=0;
		foreach (int value in UserData.AchievementGotRewardList)
		{
			saveValueRewardList[i] = value.ToString();
			i++;
		}
		DataManager.SetString("User_Achievement_GotRewardList", string.Join("|", saveValueRewardList));
	}
	
	/// <summary>
	/// Records a value for the given para under an achievement type and returns the id of a newly
	/// completed achievement, or -1; a type absent from config returns -1 without saving. With add
	/// true the value is summed onto the stored counter, otherwise it replaces it. Each unfinished
	/// achievement of the type then completes when every para has a counter meeting its target,
	/// with ACHIEVEMENT_ITEM_STRONG_LE_GEN_LEVEL needing exact equality instead of at least. If
	/// several complete in one call, the last one checked is returned.
	/// </summary>
	public static int Do(int type, int value, bool add, int para = -1)
	{
		int ret =-1;
		if (!GameConfig.dicAchievementType.ContainsKey(type))
		{
			return ret;
		}
		Dictionary<int, int> achievementData;
		if (UserData.dicUserAchievementData.ContainsKey(type))
		{
			achievementData = UserData.dicUserAchievementData[type];
		}
		else
		{
			// The type's counter dictionary is created on first use and stored, so SaveData
			// persists it even when no para matches.
			achievementData = new Dictionary<int, int>();
			UserData.dicUserAchievementData.Add(type, achievementData);
		}
		
		bool dataChange = false;
		List<AchievementModel> achievementList = GameConfig.dicAchievementType[type];
		int count, j;
		
		// 成就组中未达成的并且正在进行中的最前一项，因为List是按sortID 排序的，所以
		//当完成其中任何一个成就的时候，如果会有新的一项顶替需要标记.
		int nextAchievementSortID = 9999;
		int nextAchievementID = -1;
		
		// 如果成就组中获得最前一项的ID没有设置在正在进行中列表中，需要添加的正在进行中的列表中
		bool isNeedAddDoing = false;
		bool haveGroup = false;
		
		
		// 套操作数据，检查所有的成就找到可以成就的，修改数据
		foreach (AchievementModel model in achievementList)
		{
			if (model.group != -1)
			{
				haveGroup = true;
			}

			//如果成就没有达成
			if (!UserData.AchievementCompletedList.Contains(model.id) 
				&& !UserData.AchievementGotRewardList.Contains(model.id) 
			)
			{
				count = 0;
				int total = model.para.Length;
				for (int i=0; i<total; i++)
				{
					//只有参数为当前需要计数的参数才会进来（成就与参数相匹配）
					if ((model.para[i] == para) && !dataChange)
					{
						// dataChange limits the counter update to once per call even when several
						// achievements share the para; later models only read the new value.
						// Example: counter 4, value 2, add true gives 6 once, not 2 added per
						// matching model.
						if (achievementData.ContainsKey(model.para[i]))
						{
							if (add) // 是否是累计的数据
							{
								achievementData[para] += value;
							}
							else
							{
								achievementData[para] = value;
							}
						}
						else
						{
							achievementData.Add(para, value);
						}
						dataChange = true;
					}
					// Checked for every para, matched or not, so count reaches total only when
					// each of the model's counters meets its target.
					if (achievementData.ContainsKey(model.para[i]))
					{
						if (type == AchievementTypeEnum.ACHIEVEMENT_ITEM_STRONG_LE_GEN_LEVEL)
						{
							if (achievementData[model.para[i]] == model.value[i])
							{
								count++;
							}
						}
						else if (achievementData[model.para[i]] >= model.value[i])
						{
							count++;
						}
					}
				}
				// 成就达成
				if (count >= total )
				{
					if (model.RewardType == -1)
					{//如果没有奖励直接放到领取列表中
						UserData.AchievementGotRewardList.Add(model.id);
						showCompletedList.Add(model.id);
					}
					else
					{
						UserData.AchievementCompletedList.Add(model.id);
						showNoGetRewardList.Add(model.id);
					}
					
					ret = model.id;
					
					// 如果达成的成就在正在达成中出现，则需要在正在达成中列表删除这项成就
					int position = showDoingList.IndexOf(model.id);
					// Only removing a shown id sets isNeedAddDoing, so completing an achievement
					// that was not in progress never brings in a successor.
					if (position >=0)
					{
						showDoingList.RemoveAt(position);
						isNeedAddDoing = true;
					}
				}
			}
			// 记录当前没有达成的成就里面sortID最小的
			if (nextAchievementSortID > model.sortID 
				&& !UserData.AchievementCompletedList.Contains(model.id) 
				&& !UserData.AchievementGotRewardList.Contains(model.id) )
			{
				// Evaluated after this model's completion update, so an achievement completed in
				// this same call is never chosen as the successor.
				nextAchievementSortID = model.sortID;
				nextAchievementID = model.id;
			}
		}
		
		// 如果成就有组，满足需要添加组的其他条件，并且组所有的成就都达成的情况下，需要将组中其余没有达成的成就中sortID最小的
		//添加到成就的正在达成中列表
		if (haveGroup && isNeedAddDoing && nextAchievementSortID !=9999 && nextAchievementID !=-1 && showDoingList.IndexOf(nextAchievementID)==-1)
		{
			// The IndexOf check keeps the successor from being listed twice.
			showDoingList.Add(nextAchievementID);
		}
		
		//重新排序
		showNoGetRewardList.Sort(new AchievementSortComparer());
		showCompletedList.Sort(new AchievementSortComparer());
		showDoingList.Sort(new AchievementSortComparer());
		
		// Saves on every call past the type check, even when nothing completed.
		SaveData();
		
		
		// Sends a CompleteAchievement custom event carrying the achievement's configured name.
		if (ret !=-1)
		{
			Dictionary<string, object> tmpMap = new Dictionary<string, object>();
			tmpMap.Add("name", GameConfig.dicAchievementID[ret].name);
			TalkingGameSDK.getInstance().CustomEvent("CompleteAchievement",tmpMap);
		}
		return ret;
	}
	
	/// <summary>
	/// Ids not pending a reward are ignored, so a second call for the same id does nothing.
	/// Otherwise the id moves from completed to rewarded in UserData, GetAchievementReward moves it
	/// between display lists, the data is saved, and the payout is then granted by RewardType;
	/// types outside the four cases grant nothing.
	/// </summary>
	public static void GetReward(int id)
	{
		
		if (showNoGetRewardList.IndexOf(id)==-1)
		{
			return;
		}
		UserData.AchievementCompletedList.Remove(id);
		UserData.AchievementGotRewardList.Add(id);
		GetAchievementReward(id);
		SaveData();

		AchievementModel model = GameConfig.dicAchievementID[id];
		// Fetched by tag before the switch, so it is looked up even for the Money case, which
		// plays no sound.
		LevelMusicManager audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
		
		switch (model.RewardType)
		{
		case RewardTypeEnum.Money:
			UserManager.SaveMoney(model.RewardValue);
			InformationManager.AddImediatly(InformationEnum.GetMoney, new string[]{model.RewardValue.ToString()});
			break;
		case RewardTypeEnum.UnlockGeneral:
			audioManager.PlayLayerSound((int)MusicType.Effect, (int)SoundEffectType.LEVEL_MIAO);
			GeneralManager.DoUnlockGeneral(model.RewardValue);
			InformationManager.AddImediatly(InformationEnum.UnlockGeneral, new string[]{GeneralManager.GetGeneralModel(model.RewardValue).name});
			break;
		case RewardTypeEnum.Magic:
			audioManager.PlayLayerSound((int)MusicType.Effect, (int)SoundEffectType.LEVEL_MIAO);
			MagicManager.GetMagicReward(model.RewardValue);
			InformationManager.AddImediatly(InformationEnum.GetMagicByAchievement, new string[]{MagicManager.GetMagicModelByID(model.RewardValue).name});
			break;
		case RewardTypeEnum.SkillAmount:
			audioManager.PlayLayerSound((int)MusicType.Effect, (int)SoundEffectType.LEVEL_MIAO);
			UserManager.SaveSkillAmount(model.RewardValue);
			InformationManager.AddImediatly(InformationEnum.GetSkillByAchievement, new string[]{model.RewardValue.ToString()});
			break;
		}
	}
	
	/// <summary>
	/// Moves the id from the pending list to the rewarded list when present, then re-sorts both; it
	/// changes only display lists, not UserData or saved data.
	/// </summary>
	public static void GetAchievementReward(int modelid)
	{
		int result = showNoGetRewardList.IndexOf(modelid);
		if (result>=0)
		{
			showNoGetRewardList.RemoveAt(result);
			showCompletedList.Add(modelid);
		}
		showNoGetRewardList.Sort( new AchievementSortComparer());
		showCompletedList.Sort( new AchievementSortComparer());
	}
	
	/// <summary>
	/// For a multi-para achievement returns how many counters are stored for its type, otherwise
	/// the counter of its single para; 0 when nothing is stored. Example: counters {10:5, 11:2}
	/// give 2 for a multi-para model and 5 for a model with para [10].
	/// </summary>
	public static int GetDoingAchievementProgress(int id)
	{
		
		AchievementModel model = GameConfig.dicAchievementID[id];
		if (model.para.Length > 1)
		{
			if (UserData.dicUserAchievementData.ContainsKey(model.type))
			{
				return UserData.dicUserAchievementData[model.type].Count;
			}
			return 0;
		}
		else
		{
			if (UserData.dicUserAchievementData.ContainsKey(model.type)
				&& UserData.dicUserAchievementData[model.type].ContainsKey(model.para[0]))
			{
				return UserData.dicUserAchievementData[model.type][model.para[0]];
			}
			return 0;
		}
	}
	
	/// <summary>
	/// Treats pending and rewarded achievements alike as complete, reading only the display lists.
	/// </summary>
	public static bool IsAchievementComplete(int achievID)
	{
		if (showCompletedList.Contains(achievID) || showNoGetRewardList.Contains(achievID))
		{
			return true;
		}
		return false;
	}
}

/// <summary>
/// Achievement sort comparer.
/// </summary>
public class AchievementSortComparer : IComparer<int>
{
    /// <summary>
    /// Compares two achievement ids by their sortID, so that the sorted list is in ascending sortID order.
    /// </summary>
    public int Compare(int x, int y)
    {	
    	AchievementModel modelX = GameConfig.dicAchievementID[x];
		AchievementModel modelY = GameConfig.dicAchievementID[y];
        // The sign of the difference sets the order. Example: sortIDs 3 and 7 give -4, so x sorts
        // first.
        return modelX.sortID - modelY.sortID;
    }
}
