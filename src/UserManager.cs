/*
 * Loads, saves and derives the player's persistent data. initUserData starts each subsystem in
 * turn, including the base record (a pipe-joined string under "User_Base_Data") and option data
 * under "User_Option_Data", both copied into static UserData fields. The Save methods write those
 * fields back, and the base record is always rewritten whole. The force methods turn a general's
 * stats, equipped item and skill levels into a power score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserManager
{
	public static void initUserData ()
	{
		AchievementManager.initUserAchievement ();
		InitBaseData ();
		GeneralManager.initGeneralsData ();
		ChapterManager.initChapterData ();
		SkillManager.initUserSkillData ();
		MagicManager.initMaigcData ();
		EquipManager.initEquipData ();
		InitOptionData ();
		DefenderManager.initData ();
		SignRewardManager.InitData ();
		VIPRewardManager.InitData ();
		AdManager.InitData ();
	}
	
//	获取基本数据，初始化判断＝》设置默认值
	private static void InitBaseData ()
	{
		string[] arrBaseData = null;
		//判断不含初始化自身数据key
		if (!DataManager.HasKey ("User_Base_Data")) {
			// The default record has eight fields (money, skill amount, then six zeros), matching
			// the eight that SaveBaseData writes. It is stored at once, so the read below always
			// finds the key.
			arrBaseData = new string[] {Globe.Default_Money.ToString (),
				Globe.Default_SkillAmount.ToString (),
				"0",
				"0",
				"0",
				"0",
                "0",
				"0"};
			DataManager.SetString ("User_Base_Data", String.Join ("|", arrBaseData));
		}
		string strBaseData = DataManager.GetString ("User_Base_Data");
		// Shorter records are accepted, and missing trailing fields fall back to 0. For example,
		// "100|5|3|2" has length 4, so UseSkillCount and DefendBreakCount are both set to 0.
		arrBaseData = strBaseData.Split (new char[]{'|'});
		UserData.Money = long.Parse (arrBaseData [0]);
		UserData.SkillAmount = Int32.Parse (arrBaseData [1]);
		UserData.KillCount = Int32.Parse (arrBaseData [2]);
		UserData.CriticalCount = Int32.Parse (arrBaseData [3]);
		if (arrBaseData.Length > 4) {
			UserData.UseSkillCount = Int32.Parse (arrBaseData [4]);
			UserData.DefendBreakCount = Int32.Parse (arrBaseData [5]);
		} else {
			UserData.UseSkillCount = 0;
			UserData.DefendBreakCount = 0;
		}
		
		if (arrBaseData.Length > 6) {
			//是否已经做了首冲
			UserData.uniqueRechargeDone = Int32.Parse (arrBaseData [6]);
		} else {
			UserData.uniqueRechargeDone = 0;
		}
        if (arrBaseData.Length > 7)
        {
            //充值人民币数量
            UserData.RMB = Int32.Parse(arrBaseData[7]);
        }
        else
        {
            UserData.RMB = 0;
        }
	}
//	保存基本信息
	public static void SaveBaseData ()
	{
		// Field order must match the indexes read in InitBaseData.
		string[] arrBaseData = new string[] {UserData.Money.ToString (),
		UserData.SkillAmount.ToString (),
		UserData.KillCount.ToString (),
		UserData.CriticalCount.ToString (),
		UserData.UseSkillCount.ToString (),
		UserData.DefendBreakCount.ToString (),
		UserData.uniqueRechargeDone.ToString (),UserData.RMB.ToString()};
		DataManager.SetString ("User_Base_Data", String.Join ("|", arrBaseData));
	}
	
	
//	获取设置相关数据及初始化
	public static void InitOptionData ()
	{
		// A stored string is parsed into the existing options object. Otherwise that object's
		// current values are stored as the first record.
		if (DataManager.HasKey ("User_Option_Data")) {
			UserData.userOptionData.ParseString (DataManager.GetString ("User_Option_Data"));
		} else {
			DataManager.SetString ("User_Option_Data", UserData.userOptionData.GetString ());
		}
		UserData.curPlayerMoveSpeed = UserData.userOptionData.GetMoveSpeedEnumValue ();
		// Only a flag of 1 enables skill preview.
		Globe.allowSkillPrev = UserData.userOptionData.skillPrevFlag == 1 ? true : false;
		
		GameController.GetMusic ().musicVolume = UserData.userOptionData.musicVolume;
		GameController.GetMusic ().soundVolume = UserData.userOptionData.soundVolume;
	
	
	}
	
//	保存设置
	public static void SaveOptionData ()
	{
		// This applies the same derived settings as InitOptionData before storing, so the live
		// state matches what is saved.
		UserData.curPlayerMoveSpeed = UserData.userOptionData.GetMoveSpeedEnumValue ();
		Globe.allowSkillPrev = UserData.userOptionData.skillPrevFlag == 1 ? true : false;
		
		GameController.GetMusic ().musicVolume = UserData.userOptionData.musicVolume;
		GameController.GetMusic ().soundVolume = UserData.userOptionData.soundVolume;
		
		DataManager.SetString ("User_Option_Data", UserData.userOptionData.GetString ());
	}
	
	
//	保存金币的方法，同时做检测
	public static void SaveMoney (int money)
	{
		// A negative amount spends money. Only positive amounts are passed to the money
		// achievement check.
		UserData.Money += money;
        MoneyNotifyManager.RefreshMoneySprite();
		if (money > 0) {
            int achievementID = AchievementManager.Do(AchievementTypeEnum.Money, money, true, -1);
			
			
			// A result of -1 means no achievement was reached.
			if (achievementID != -1) {
				AchievementModel achievementModel = GameConfig.dicAchievementID [achievementID];
				InformationManager.SetSoundType(SoundLayerIndexEnum.Info,0);
				#region 通知信息管理器，有新的提醒出现
				// RewardType -1 gives a plain achievement notice, and any other value gives a
				// reward notice.
				switch (achievementModel.RewardType) {
				case -1:
					InformationManager.Add (InformationEnum.GetAchievement, new string[]{
						achievementModel.name
					});
					break;
				default:
					InformationManager.Add (InformationEnum.GetAchievementReward, new string[]{
						achievementModel.name
					});
					break;
				}
				#endregion
				
			}
		}
		// The money sound plays for gains and spending alike, and the whole base record is then
		// saved.
		LevelMusicManager manager = GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<LevelMusicManager> ();
		manager.PlayLayerSound (SoundLayerIndexEnum.AboutMoney, 2);
		SaveBaseData ();
	}
	
	public static void SaveSkillAmount (int count)
	{
		// The count is added with no bounds check before the full base record is saved.
		UserData.SkillAmount += count;
		
		SaveBaseData ();
	}
	public static int CalculateForce (int mainGen, int viceGen)
	{
		float force = 0;
		force += CalculateGeneralForce (mainGen);
		force += CalculateGeneralForce (viceGen);
		// Each general's force is already a rounded int, so this sums the two.
		return (int)Mathf.Round (force);
	}
 
	public static int CalculateGeneralForce (int generalID)
	{
		float force = 0;
		UserGeneralData ugd = GeneralManager.GetGenDataByGeneralID (generalID);
		List<UserSkillData> skillList = SkillManager.getSkillByGeneral (generalID);
		UserEquipModel uem = EquipManager.GetGeneralUseEquip (generalID);
		
		float basicForce = ugd.model.hp + ugd.model.attack + ugd.model.wakan + ugd.model.defend+ugd.model.defendbreak;
		float equipForce = uem == null ? 0 : uem.model.atk;
		float equipRandomForce = 0;
		if (uem != null) {
			// Random slots whose type is 0 are skipped, and every other slot adds its randomAtt
			// value.
			for (int i = 0; i < uem.randomType.Length; i++) {
				if (uem.randomType [i] == 0) {
					continue;
				}
				equipRandomForce += uem.randomAtt [i];
			}
		}
		
		float basicRate = 100;
		float baseData = 495f;
		// A baseline of 495 is subtracted before scaling by 100. For example, basic 500 plus equip
		// 10 gives (510 - 495) * 100 = 1500. Totals below the baseline give negative force.
		force = ((basicForce + equipForce + equipRandomForce - baseData) * basicRate);

		float skillForce = 0;
		foreach (UserSkillData usd in skillList) {
			// Each skill adds 100 * level^3.6: level 1 adds 100, and level 2 adds about 1212.6.
			skillForce += 100 * Mathf.Pow (usd.Level, 3.6f);
		}
		// The skill total is rounded to the nearest hundred. For example, 1312.6 becomes 13.126,
		// then 13, then 1300.
		skillForce = (int)Mathf.Round (skillForce / 100) * 100;
		
		force = force + skillForce;
		
		return (int)Mathf.Round (force);
	}
	/// <summary>
	/// This is the equipment part of CalculateGeneralForce without the 495 baseline. A null item
	/// scores 0, and atk 12 with random 3 scores 1500.
	/// </summary>
	public static int CalculateEquipForce (UserEquipModel uem)
	{
		
		float equipForce = uem == null ? 0 : uem.model.atk;
		float equipRandomForce = 0;
		if (uem != null) {
			for (int i = 0; i < uem.randomType.Length; i++) {
				if (uem.randomType [i] == 0) {
					continue;
				}
				equipRandomForce += uem.randomAtt [i];
			}
		}
		return (int)Mathf.Round ((equipForce + equipRandomForce) * 100);
	}
	
	public static void ExitGame ()
	{
		// Application.Quit has no effect in the Unity editor.
		Application.Quit ();
	}
	public static void MoreGame ()
	{
		
	}
}
