/*
 * Holds the game's message text as compile-time constants: integer ids for each kind of notice,
 * and the strings shown to the player. The templates are string.Format patterns whose {0}, {1} and
 * {2} slots the caller fills. Inside each string, a bracketed six-hex-digit tag opens each styled
 * span and [-] closes it. Further groups hold fixed achievement condition texts and three lines
 * per named character. A static array holds twenty boss remarks, so its valid indices are 0 to 19.
 */
using UnityEngine;

/// <summary>
/// Only const and static members are declared, so every value is read through the type name, for
/// example InformationEnum.GetMoney, without creating an instance.
/// </summary>
public class InformationEnum
{
	/// <summary>
	/// The ids run from 0 through 30 with no gaps and no repeats, so they suit a switch or an array
	/// of length 31; a new id needs an unused value to stay distinct.
	/// </summary>
	public const int KillHundred=0; //击杀一百
	public const int KillKilo=1;//击杀一千
	public const int KillTenThousand=2;//击杀一万
	public const int DefeatMiddleBoss=3;//击败中boss
	public const int DefeatBoss=4;//击败超级boss
	public const int HpWarning=5;//血量过低
	public const int GeneralDie=6;//武将阵亡
	public const int GetAchievement=7;//领取成就
	public const int GetAchievementReward=8;//获取成就奖励
	public const int GetMoney=9;//获取金钱
	public const int UnlockGeneral=10;//解锁武将
	public const int GetMagicByAchievement=11;//通过成就获取法宝
	public const int GetSkillByAchievement=12;//通过成就获取绝技
	public const int UpgradeSkill=13;//升级技能
	public const int BuyAttribute=14;//购买属性
	public const int Other=15;//其他描述 参数：【描述】
	public const int NoMoney=16;//金钱不足
	public const int LockedGen=17;//武将锁定
	public const int ChooseChapter=18;//选关限制
	public const int LockedHuntMode=19;//讨伐模式限制
	public const int LockedDefendMode=20;//守卫模式限制
	/// <summary>
	/// The entry descriptions are not consecutive: 1 is 21, but 2 through 5 are 25 through 28,
	/// because the score ids 22 to 24 sit between them, so EnterDefendMode1 + 1 gives
	/// ScoreThousand, not EnterDefendMode2.
	/// </summary>
	public const int EnterDefendMode1=21;//进入守卫模式描述1
	public const int ScoreThousand=22;//获得1000分
	public const int ScoreTenThousand=23;//获得10000分
	public const int ScoreHundredThousand=24;//获得100000分
	public const int EnterDefendMode2=25;//进入守卫模式描述2
	public const int EnterDefendMode3=26;//进入守卫模式描述3
	public const int EnterDefendMode4=27;//进入守卫模式描述4
	public const int EnterDefendMode5=28;//进入守卫模式描述5
	public const int DefendScoreDouble=29;//积分*2
	public const int DefendAttactkUp=30;//全体武将攻击力提高50%
	//字符串
	//成就
	public const string KillHundredDes="[0071f1]{0}[-][e5ddbf]已击破[-][0071f1]{1}[-][e5ddbf]人，实乃锐不可当！[-]";//击杀一百
	/// <summary>
	/// The kill templates take two arguments: {0} comes before "has defeated" and {1} is the count.
	/// Passing fewer arguments than the highest placeholder makes string.Format throw
	/// FormatException.
	/// </summary>
	public const string KillKiloDes="[0071f1]{0}[-][e5ddbf]已击破[-][0071f1]{1}[-][e5ddbf]人，实乃盖世英豪！[-]";//击杀一千
	public const string KillTenThousandDes="[0071f1]{0}[-][e5ddbf]已击破[-][0071f1]{1}[-][e5ddbf]人，实乃天下无敌！[-]";//击杀一万
	/// <summary>
	/// {1} sits inside the already open span with no tag of its own, so the defeated name takes the
	/// surrounding span's style rather than {0}'s.
	/// </summary>
	public const string DefeatMiddleBossDes="[0071f1]{0}[-][e5ddbf]已击破敌将{1}！[-]";//击败中boss
	public const string DefeatBossDes="[0071f1]{0}[-][e5ddbf]已击破总大将{1}！[-]";//击败超级boss
	public const string HpWarningDes="[0071f1]{0}[-][e5ddbf]生命危急！[-]";//血量过低
	public const string GeneralDieDes="[0071f1]{0}[-][e5ddbf]阵亡！[-]";//武将阵亡
	public const string GetAchievementDes="[e5ddbf]获得成就[-][0071f1]{0}[-][e5ddbf]！[-]";//领取成就
	public const string GetAchievementRewardDes="[e5ddbf]获得成就[-][0071f1]{0}[-][e5ddbf]！快去成就界面领取奖励吧！[-]";//获取成就奖励
	public const string GetMoneyDes="[e5ddbf]获得[-][1aa800]{0}[-][e5ddbf]铜钱！[-]";//获取金钱
	public const string UnlockGeneralDes="[e5ddbf]武将[-][0071f1]{0}[-][e5ddbf]已解锁！[-]";//解锁武将
	public const string GetMagicByAchievementDes="[e5ddbf]获得法宝[-][e48b00]{0}[-][e5ddbf]！[-]";//通过成就获取法宝
	/// <summary>
	/// {0} here is a number of skill uses gained, not a name.
	/// </summary>
	public const string GetSkillByAchievementDes="[e5ddbf]获得[-][1aa800]{0}[-][e5ddbf]次[-][e48b00]绝技使用次数[-][e5ddbf]！[-]";//通过成就获取绝技
	/// <summary>
	/// Needs three arguments: {0} the owner, {1} the skill and {2} the new level. For example, a
	/// level of 3 ends the text with "has been raised to level 3!".
	/// </summary>
	public const string UpgradeSkillDes="[0071f1]{0}[-][e5ddbf]的技能[-][0071f1]{1}[-][e5ddbf]已升到了[-][0071f1]{2}[-][e5ddbf]级！[-]";//升级技能
	/// <summary>
	/// {0} is the attribute's name and {1} the points added to all generals.
	/// </summary>
	public const string BuyAttributeDes="[0071f1]全体武将[-][e5ddbf]的[-][0071f1]{0}[-][e5ddbf]提高了[-][1aa800]{1}[-][e5ddbf]点！[-]";//购买属性
	/// <summary>
	/// The whole template is {0}, so formatting returns the caller's text unchanged, markup
	/// included.
	/// </summary>
	public const string OtherDes="{0}";//其他描述 参数：【描述】
	/// <summary>
	/// Most texts from here to the end of this group take no arguments and can be shown without
	/// string.Format. The exceptions are LockedGenDesc, whose {0} is the achievement to finish, and
	/// ScoreInfoDesc, which takes a name and a score.
	/// </summary>
	public const string NoMoneyDes="[e5ddbf]铜钱不足。[-]";//金钱不足
	public const string LockedGenDesc = "[e5ddbf]完成成就[-][0071f1]{0}[-][e5ddbf]后可解锁。[-]";//武将未解锁
	public const string ChooseChapterDesc = "[e5ddbf]通过上一关后可解锁。[-]";//选关锁定
	/// <summary>
	/// The chapter numbers 11 and 5 are written into the text, not filled in, so they do not follow
	/// any other setting.
	/// </summary>
	public const string LockedHuntModeDesc = "[e5ddbf]在通关模式通过第11关[-][0071f1]“奸臣讨伐战”[-][e5ddbf]后可解锁。[-]";//讨伐模式锁定
	public const string LockedDefendModeDesc = "[e5ddbf]在通关模式通过第5关[-][0071f1]“妖术破解战”[-][e5ddbf]后可解锁。[-]";//守卫模式锁定
	public const string EnterDefendModeDesc1 = "[e5ddbf]长安危急！不要让魔物突破警戒线！[-]";//守卫模式描述
	public const string EnterDefendModeDesc2 = "[e5ddbf]坚守时间越长获得赏金越多[-]";//守卫模式描述
	/// <summary>
	/// The 5% and 50% figures are literal text; as constants these strings only describe the rule
	/// and set nothing.
	/// </summary>
	public const string EnterDefendModeDesc3 = "[e5ddbf]每个普通怪物通过警戒线，当前主将都会损失[e48b00]5%[-][e5ddbf]生命值！[-]";//守卫模式描述
	public const string EnterDefendModeDesc4 = "[e5ddbf]每个敌将通过警戒线，全体武将都会损失[e48b00]50%[-][e5ddbf]生命值！[-]";//守卫模式描述
	public const string EnterDefendModeDesc5 = "[e5ddbf]誓死保卫长安！战吧骚年！[-]";//守卫模式描述
	public const string DefendScoreDoubleDesc = "[67f45f]15[-][e5ddbf]秒内消灭怪物和敌将可获得[-][67f45f]双倍积分[-][e5ddbf]！[-]";//守卫模式描述
	/// <summary>
	/// {0} is who scored and {1} the points, so arguments "A" and 1000 read as "A has gained 1000
	/// points!".
	/// </summary>
	public const string ScoreInfoDesc = "[0071f1]{0}[-][e5ddbf]已获得[-][1aa800]{1}[-][e5ddbf]积分！[-]";//获得积分
	public const string DefendAttactkUpDesc = "[67f45f]15[-][e5ddbf]秒内全体武将攻击力提高[-][67f45f]50%[-][e5ddbf]！[-]";//守卫模式描述
	//成就描述
	public const string AchievementDefeatChapter0="[e5ddbf]在[-][67f45f]主副将均存活[-][e5ddbf]的情况下通关可获得成就！[-]";
	/// <summary>
	/// Condition texts have no placeholders. The suffixes 30 and 100 match the health thresholds
	/// stated in the text: above 30% and full.
	/// </summary>
	public const string AchievementDefeatChapter30="[e5ddbf]在[-][67f45f]主副将生命值高于30%[-][e5ddbf]的情况下通关可获得成就！[-]";
	public const string AchievementDefeatChapter100="[e5ddbf]在[-][67f45f]主副将生命值满[-][e5ddbf]的情况下通关可获得成就！[-]";
	public const string AchievementBoss602="[e5ddbf]在[-][67f45f]至少使用1次绝技[-][e5ddbf]的情况下击败张角可获得成就！[-]";
	public const string AchievementBoss701="[e5ddbf]在[-][67f45f]10秒内[-][e5ddbf]击败张角可获得成就！[-]";
	public const string AchievementBoss2103="[e5ddbf]在[-][67f45f]不使用怒气爆发[-][e5ddbf]的情况下击败吕布可获得成就！[-]";
	public const string AchievementBoss2403="[e5ddbf]在[-][67f45f]不使用怒气爆发[-][e5ddbf]的情况下击败曹操可获得成就！[-]";
	public const string AchievementBoss2603="[e5ddbf]在[-][67f45f]至少使用3次绝技[-][e5ddbf]的情况下击败刘备可获得成就！[-]";
	public const string AchievementBoss3203="[e5ddbf]在[-][67f45f]30秒内[-][e5ddbf]击败吕布可获得成就！[-]";
	public const string AchievementBoss3604="[e5ddbf]在[-][67f45f]至少使用3次绝技[-][e5ddbf]的情况下击败张郃可获得成就！[-]";
	public const string AchievementBoss3803="[e5ddbf]在[-][67f45f]不使用怒气爆发[-][e5ddbf]的情况下击败刘备可获得成就！[-]";
	public const string AchievementBoss4904="[e5ddbf]在[-][67f45f]至少造成3次破防[-][e5ddbf]的情况下击败吕布可获得成就！[-]";
	public const string AchievementBoss5304="[e5ddbf]在[-][67f45f]不使用怒气爆发[-][e5ddbf]的情况下击败甘宁可获得成就！[-]";
	public const string AchievementBoss5404="[e5ddbf]在[-][67f45f]30秒内[-][e5ddbf]击败张郃可获得成就！[-]";
	public const string AchievementBoss5703="[e5ddbf]在[-][67f45f]30秒内[-][e5ddbf]击败曹操可获得成就！[-]";
	public const string AchievementBoss5904="[e5ddbf]在[-][67f45f]不使用怒气爆发[-][e5ddbf]的情况下击败孙权可获得成就！[-]";
	//武将技能
	public const string Zhaoyun0="好，看来我也要加把劲了！";
	/// <summary>
	/// Each character's three lines, suffixed 0, 1 and 2, rise in praise from the first to the
	/// third.
	/// </summary>
	public const string Zhaoyun1="阁下技冠群雄，果然名不虚传！";
	public const string Zhaoyun2="当今世上，再无人能与阁下相提并论！";
	
	public const string Zhangfei0="看不出来你还是挺厉害的嘛！";
	public const string Zhangfei1="几乎快赶上我啦，哈哈哈！";
	public const string Zhangfei2="卧槽这个碉堡了！";
	
	public const string Zhugeliang0="将军的勇武，实在令在下佩服。";
	public const string Zhugeliang1="经此一役，将军之名必将流芳百世。";
	public const string Zhugeliang2="将军的境界，绝非吾等凡俗之辈所能企及。";
	
	public const string Sunce0="连我也跟着热血沸腾起来了啊！";
	public const string Sunce1="确实厉害，不愧是我孙伯符看上的人！";
	public const string Sunce2="你我二人联手，定能横扫群雄，让这乱世结束！";
	
	public const string Zhouyu0="什么，莫非我小看你了？";
	public const string Zhouyu1="岂有此理，竟然还有比我更强的人吗？";
	public const string Zhouyu2="可恶……这一脸轻松的样子，你还远未达到极限吗？";
	
	public const string Sunshangxiang0="唔……也是蛮拼的。";
	public const string Sunshangxiang1="喂，好歹留一些给我啊！";
	public const string Sunshangxiang2="不知道为什么，和你一起战斗，竟然会有幸福的感觉……";
	
	public const string Xiahoudun0="哦？";
	public const string Xiahoudun1="哼，还凑合吧。";
	public const string Xiahoudun2="喂，要不要一起去喝个酒。";
	
	public const string Xiahouyuan0="YO，你很强啊！";
	public const string Xiahouyuan1="YO，我最喜欢跟像你这么强的人在一起了！";
	public const string Xiahouyuan2="我好像根本就是个打酱油的啊！YO！";
	
	public const string Zhenji0="那么就让我也稍微认真一点吧。";
	public const string Zhenji1="放眼天下，能做到这种程度的人，也是屈指可数。";
	public const string Zhenji2="臣妾何其有幸，能与这么强的人相遇相知。";
	
	public const string Zhangjiao0="这才是能成大事的样子！";
	public const string Zhangjiao1="你这样的人才，不皈依我教，实在浪费！";
	public const string Zhangjiao2="真神降临，莫过如此。";
	//boss点评
	public static string[] bossComment = new string[]
	{
	"休要猖狂，一会就让你们死无葬身之地！",
    "什么？可恶！",
    "竟然让我损兵折将，等死吧！",
    "哼，笑到最后的才是赢家！",
    "要是以为这样就能逼我撤兵可就大错特错了！",
    "你们唯一的下场，就是一会死在我手上。",
    "哈哈哈，这仇我报定了！",
    "你们得意不了太久了！",
    "无妨……你们终究难逃一死。",
    "萤虫之火，也敢与日月争辉？",
    "呵呵……且看你们有多少能耐。",
    "竟敢在我的地盘撒野，真是放肆！",
    "一将功成万骨枯……你们懂什么！",
    "为何要与我作对？这对你们有什么好处？",
    "天堂有路你不走，地狱无门闯进来！",
    "既然一心寻死，我一会就发发慈悲，成全你们。",
    "若是效忠于我，过去的恩怨，我既往不咎。",
    "我发怒的样子……你们很快就会见到了。",
    "不要再执迷不悟了！你们是赢不了的！",
    "真是天真……这什么也改变不了。",
    };


}
