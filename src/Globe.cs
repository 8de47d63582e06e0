/*
 * Holds game-wide settings and session state as public static fields, so any script can read or
 * change them without a Globe instance. Because the fields are static, their values outlive scene
 * loads for as long as the static state is kept.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Globe : MonoBehaviour
{
    static public bool Chapter_Lock_Debug = false;
    static public bool General_Lock_Debug = false;
    static public bool LotteryDraw_UnLock = false;
    static public bool ADWindow_Lock = false;
    static public int General_Att_Max = 3000;
    static public int Default_Money = 0;
    static public int Default_SkillAmount = 3;
    static public int[] Magic_Tmp_Types = new int[]{  };
    static public int[] Chapter_Level_Section = { 7, 21, 45 };
    static public int Skill_Price = 25000;
    static public string Pay_Private_Key = "YOUR_PAY_PRIVATE_KEY";
    public static int rmbToMoney = 50000;
    public static bool NeedToUpgrade = false;
	public static string lastScene = string.Empty;
	
	
	public static string loadName;		// 加载需要加载的名字
	
	public static int CurrentMenu;		// 当前的Menu
	public static int CurrentGroup =  0;
	
	public static int CurChapterLevel = 0;								// 当前的关卡
	public static int CurChooseChapter = 0;
	
	public static int chapterStatus = 0;  //Star Count
	
	
	public static string CurMapName = string.Empty;
	public static string CurBattleID = string.Empty;
	
	public static float skillReadyTime = 0.7f;
	
	public static float criticalTime = 8;


	public static int curFinalBossID = 0;

    /// <summary>
    /// Starts empty, and nothing in this class clears it, so entries stay until some other code
    /// removes them.
    /// </summary>
    public static List<int[]> curBattleCompletedAchievement = new List<int[]>();	

	public static bool isLoadingGame = true;

	/// <summary>
	/// Read once, when Globe's static fields are first initialized, and not refreshed afterwards.
	/// </summary>
	public static string uid = SystemInfo.deviceUniqueIdentifier;

	public static bool allowSkillPrev = false;
	
	
	public static int CurShowGeneralID = 0;           //这个是用来记录最后显示的武将，以便显示添加erws的下一个武将
	
	public static string CurChooseSkillID;		  //保存当前的战法Id, 在替换战法界面使用
	
	public static GameModeEnum gamemode = GameModeEnum.Chapter;			//玩家当前的游戏模式，是章节（免费Act）还是Pvpact

	/// <summary>
	/// Starts at -1, unlike CurShowGeneralID and curFinalBossID, which start at 0.
	/// </summary>
	public static int Pass60GeneralID = -1;
	public static bool IsOpenedADWindow = false;
	/// <summary>
	/// Also starts at -1 rather than 0.
	/// </summary>
	public static int TodayRandomGeneral = -1;


}
