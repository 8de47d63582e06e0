/*
 * Holds player state whose values are kept as strings from AES.Encrypt and turned back through
 * AES.Decrypt on every read, so each getter parses again. UserSkillData stores one skill's id this
 * way, derives general and level from it, and copies name, descriptions and costs from GameConfig
 * tables when Type is set. UserData is a static store of money, counters, achievement and magic
 * dictionaries and choices; init must run before those dictionaries are read, and KillOne and
 * EnterCritical bump a counter then call UserManager.SaveBaseData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用一描述：技能数据
/// </summary>
public class UserSkillData
{
	/// <summary>
	/// Holds only the AES.Encrypt form of the id; the skillID property is the way to read or write
	/// it.
	/// </summary>
	private String _skillID;
	public String skillID
	{
		get { return AES.Decrypt(_skillID); }
		set { _skillID = AES.Encrypt(value); }
	}
	public int GeneralID
	{
		// Takes the first two characters of the id and subtracts 10, so an id starting "13" gives
		// 3; an id shorter than two characters or not numeric there makes Substring or int.Parse
		// throw.
		get { return int.Parse(skillID.Substring(0, 2)) - 10; }
	}
	public int Level
	{
		// Characters 3 and 4 are the level, so "13x07" gives 7; character 2 is skipped.
		get { return int.Parse(skillID.Substring(3, 2)); }
	}
	private int generalID;
	private int level;
	private int type;
	public int Type {
        get { return type; }
        set { type = value; 
			// Type 4 looks the id up among passive skills, any other value among active skills;
			// when the id is absent the copied fields keep their previous values.
			if (type == 4)
            {
				//被动技能
				if (GameConfig.dicPassive.ContainsKey(skillID))
				{
					pmodel = GameConfig.dicPassive[skillID];
					name = pmodel.name;
					description = pmodel.description;
					description1 = pmodel.description1;
					upgradeCost1 = pmodel.lvcost1;
					upgradeCost2 = pmodel.lvcost2;
				}
			}
			else
            {
				if (GameConfig.dicSkill.ContainsKey(skillID))
				{
					smodel = GameConfig.dicSkill[skillID];
					name = smodel.name;
					description = smodel.description;
					description1 = smodel.description1;
					upgradeCost1 = smodel.upgradeCost1;
					upgradeCost2 = smodel.upgradeCost2;
				}
			}
		}
    }

	public SkillModel smodel;
	public PassiveSkillModel pmodel;
    
	public String name;
	public String description;
	public String description1;
	public int upgradeCost1;
	public int upgradeCost2;


    public String GetString()
    {
		// Written as "id|type", the form ParseString reads back.
		String[] ls = { skillID, Type.ToString() };
		return String.Join("|", ls);
    }

    public void ParseString(String value)
    {
		String[] ls = value.Split('|');
		// The id must be set before Type, because the Type setter looks the id up to fill the
		// model and text fields.
		skillID = ls[0];
		Type = int.Parse(ls[1]);
    }

    public void RefreshByLevel()
    {
		// Reassigning the same value reruns the setter's table lookup, refreshing the copied
		// fields after skillID has changed.
		Type = type;
    }
}

/// <summary>
/// 用一描述：游戏内用到的几个元素
/// 
/// MONEY
/// RMB
/// 主将编号
/// 副将编号
/// </summary>
public class UserData
{
	private static string str_Money;
    public static long Money 
	{
        get 
		{
			// Before any value is set the backing string is null and 0 is returned.
			if (str_Money != null)
				return long.Parse(AES.Decrypt(str_Money));
			return 0;
        }
        set { str_Money = AES.Encrypt(value.ToString()); }
    }
	private static string str_RMB;
	public static long RMB
	{
		get 
		{
			if (str_RMB != null)
				return long.Parse(AES.Decrypt(str_RMB));
			return 0;
		}
		set { str_RMB = AES.Encrypt(value.ToString()); }
	}

	public static float curPlayerMoveSpeed = 0f;

	private static string skillAmount;
	private static string killCount;
	private static string useSkillCount;
	private static string defendBreakCount;
	private static string criticalCount;
	private static string defendScore;
	private static string defendTime;
	private static string defendCoefficient;
	public static List<int> AchievementCompletedList;
	public static Dictionary<int, Dictionary<int, int>> dicUserAchievementData;
	public static List<int> AchievementGotRewardList;

	public static Dictionary<int, float> dicUseMagicByType;
	public static UserOptionModel userOptionData;

	/*
	 * 记录用户是否完成了唯一的充值要求
	 * 
	 * 	1:玩家已完成充值要求
	 * 	
	 */
	public static int uniqueRechargeDone = 0;


	public static Dictionary<int, int> dicResultCommon;
	public static Dictionary<int, int> dicResultGeneral;
	public static Dictionary<int, int> dicResultViceGeneral;



	//选择将领
	public static int curGeneralsID = -1;
	public static int CurViceGeneralID = 0;
	public static int maxPassChapterID = 0;

	public static UserEquipModel[] userEquips = new UserEquipModel[2];

	/// <summary>
	/// Creates the static dictionaries and lists; until it runs they are null, and GetMagicValue or
	/// UseTemporaryMagicValue would throw NullReferenceException.
	/// </summary>
	public static void init()
	{
		dicResultCommon = new Dictionary<int, int>();
		dicResultGeneral = new Dictionary<int, int>();
		dicResultViceGeneral = new Dictionary<int, int>();

		dicUseMagicByType = new Dictionary<int, float>();
		AchievementCompletedList = new List<int>();
		AchievementGotRewardList = new List<int>();
		dicUserAchievementData = new Dictionary<int, Dictionary<int, int>>();

		userOptionData = new UserOptionModel();

        curPlayerMoveSpeed = 20;

		UserManager.initUserData();
	}


	public static int SkillAmount
    {
		get { if (skillAmount != null) return int.Parse(AES.Decrypt(skillAmount)); return 0; }
		set { skillAmount = AES.Encrypt(value.ToString()); }
    }
    public static int KillCount
    {
		get { if (killCount != null) return int.Parse(AES.Decrypt(killCount)); return 0; }
		set { killCount = AES.Encrypt(value.ToString()); }
	}
	public static int UseSkillCount
	{
		get { if (useSkillCount != null) return int.Parse(AES.Decrypt(useSkillCount)); return 0; }
		set { useSkillCount = AES.Encrypt(value.ToString()); }
	}
	public static int DefendBreakCount
	{
		get { if (defendBreakCount != null) return int.Parse(AES.Decrypt(defendBreakCount)); return 0; }
		set { defendBreakCount = AES.Encrypt(value.ToString()); }
	}
	public static int CriticalCount
	{
		get { if (criticalCount != null) return int.Parse(AES.Decrypt(criticalCount)); return 0; }
		set { criticalCount = AES.Encrypt(value.ToString()); }
	}
	public static int DefendScore
	{
		get { if (defendScore != null) return int.Parse(AES.Decrypt(defendScore)); return 0; }
		set { defendScore = AES.Encrypt(value.ToString()); }
	}
	public static int DefendTime
	{
		get { if (defendTime != null) return int.Parse(AES.Decrypt(defendTime)); return 0; }
		set { defendTime = AES.Encrypt(value.ToString()); }
	}
	public static float DefendCoefficient
	{
		get { if (defendCoefficient != null) return float.Parse(AES.Decrypt(defendCoefficient)); return 0; }
		set { defendCoefficient = AES.Encrypt(value.ToString()); }
	}
	public static float GetMagicValue(MagicTypeEnum type)
	{
		if (dicUseMagicByType.ContainsKey((int)type))
		{
			return dicUseMagicByType[(int)(type)];
		}

		return 0;
	}
	//使用临时关联数值
	public static bool UseTemporaryMagicValue(MagicTypeEnum type)
	{
		if (dicUseMagicByType.ContainsKey((int)(type)))
		{
			var value = dicUseMagicByType[(int)(type)];
			// A stored value of at least 1 or exactly 0 counts as usable; anything between 0 and
			// 1, or negative, returns false, as does a type with no entry.
			if (value >= 1)
			{
				return true;
			}
			else if(value == 0)
            {
				return true;
            }
			else
			{
				return false;
			}
		}
		return false;
	}


	public static void  KillOne(string generalName, int viceGeneralID, bool show = true)
	{
		var count = KillCount;
		count++;
		KillCount = count;

		if (show)
		{
			// The largest milestone is tested first, since 10000 is also a multiple of 1000 and
			// 100: 20000 reports only KillTenThousand, 3000 only KillKilo, 300 only KillHundred.
			if (count % 10000 == 0)
			{
				InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 1);
				InformationManager.AddComment(InformationEnum.KillTenThousand, viceGeneralID);
				InformationManager.Add(InformationEnum.KillTenThousand, generalName, count.ToString());
			}
			else if (count % 1000 == 0)
			{
				InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 1);
				InformationManager.AddComment(InformationEnum.KillKilo, viceGeneralID);
				InformationManager.Add(InformationEnum.KillKilo, generalName, count.ToString());
			}
			else if (count % 100 == 0)
			{
				InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 1);
				InformationManager.AddComment(InformationEnum.KillHundred, viceGeneralID);
				InformationManager.Add(InformationEnum.KillHundred, generalName, count.ToString());
			}
		}

		// Saved whether or not a message was shown.
		UserManager.SaveBaseData();
	}

    public static void EnterCritical()
    {

		// Read, increment and write back, because the property decodes and re-encodes the string
		// on each access.
		var count = CriticalCount;
		count++;
		CriticalCount = count;
		
		UserManager.SaveBaseData();
	}
}
