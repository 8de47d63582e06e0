/*
 * Holds the game's display strings in one static table keyed by integer id, and gives two static
 * readers over it. `init` builds and fills the table; `GetText` looks up an id and fills numbered
 * `{n}` placeholders from its arguments; `GetTips` picks one id at random from a fixed block and
 * passes it to `GetText`. `init` must run before either reader, because the table is null until
 * then. Calling `init` again builds a fresh table and drops the old one.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextManager{

	/// <summary>
	/// Shared by every caller because it is static. It stays null until `init` runs, so a lookup
	/// before then throws a `NullReferenceException` instead of returning text.
	/// </summary>
	private static Dictionary<int,string> _textDic = null;

	/// <summary>
	/// Every member is static, so an instance carries no state and nothing is needed here.
	/// </summary>
	public TextManager(){}

	/// <summary>
	/// Builds a new dictionary on each call and adds every entry with `Add`. `Add` throws
	/// `ArgumentException` on a key that is already present, so each id in this method must be
	/// unique. Two ids may still hold identical text, as 100094 and 200112 do. The order of the
	/// `Add` calls does not matter, because lookup is by key. That is why ids such as
	/// 110006–110008, or 100205 placed after 100208, can sit out of numeric order.
	/// </summary>
	public static void init(){
		_textDic = new Dictionary<int, string> ();
		_textDic.Add (100001, "对音量、预加载和游戏操作等进行设置。");
		_textDic.Add (100002, "选用三国名将，以华丽的弹幕和绝技挑战各种关卡。");
		_textDic.Add (100003, "查看成就进度和领取成就奖励。");
		_textDic.Add (100004, "接连击败强敌搜集碎片，并合成各种珍贵法宝。");
		_textDic.Add (100005, "游戏的开发人员名单。");
		_textDic.Add (110006, "长安危急！凡击退入侵妖魔者皆可领取大量赏金！");
		_textDic.Add (110007, "在通关模式完成指定关卡获得抽奖码，可参加官网抽奖活动哦！");
		_textDic.Add (110008, "退出游戏。");
		_textDic.Add (100006, "生命");
		_textDic.Add (100007, "怒气");
		_textDic.Add (100008, "攻击");
		_textDic.Add (100009, "防御");
		_textDic.Add (100010, "破防");
		_textDic.Add (100011, "速度");
		_textDic.Add (100012, "主弹");
		_textDic.Add (100013, "僚弹");
		_textDic.Add (100014, "绝技");
		_textDic.Add (100015, "被动");
		_textDic.Add (100016, "生命值");
		_textDic.Add (100017, "怒气值");
		_textDic.Add (100018, "攻击力");
		_textDic.Add (100019, "防御力");
		_textDic.Add (100020, "破防值");
		_textDic.Add (100021, "影响武将的生命上限。生命上限越高，生存能力也越强，能承受更多的敌方弹幕。");
		_textDic.Add (100022, "影响武将积累怒气的速度。怒气值越高，就能越快蓄满怒气槽，进入怒气爆发状态后，主副将弹幕均变为满级10级，并且弹幕速度显著提高。");
		_textDic.Add (100023, "影响武将弹幕和绝技的伤害。攻击力越高，武将弹幕和绝技造成的伤害就越高，能更快地击败敌方。");
		_textDic.Add (100024, "影响武将受到的伤害。防御力越高，武将被敌方弹幕击中时损失的生命值就越少，能有效提高生存能力。");
		_textDic.Add (100025, "影响主将对敌将和总大将的破防计量积累速度。破防值越高，主将攻击敌将和总大将时，能令其更快地进入破防状态，破防状态下，敌将和总大将无法进行任何动作，并且受到的伤害显著提高。");
		_textDic.Add (100026, "已装备同类型的法宝");
		_textDic.Add (100027, "没有空余的法宝栏位");
		_textDic.Add (100028, "法宝数量不足");
		_textDic.Add (100029, "购买价格");
		_textDic.Add (100030, "出售价格");
		_textDic.Add (100031, "魏");
		_textDic.Add (100032, "蜀");
		_textDic.Add (100033, "吴");
		_textDic.Add (100034, "群");
		_textDic.Add (100035, "进度  ");
		_textDic.Add (100036, "武将准备中...");

		// Bracketed six-digit hex codes and `[-]` are color markup stored as part of the text.
		// `GetText` passes them through untouched and only rewrites `{n}` placeholders.
		_textDic.Add (100037, "[e5ddbf]现在可以在战斗中使用[-][67f45f]怒气爆发[e5ddbf]功能了！[-]");
		_textDic.Add (100038, "[e5ddbf]现在可以在战斗中使用[-][67f45f]武将切换[e5ddbf]功能了！[-]");

		_textDic.Add (100039, "[67f45f]武将弹幕升级[-][e5ddbf]功能已解锁！[-]");
		_textDic.Add (100040, "[67f45f]怒气爆发[-][e5ddbf]功能已解锁！[-]");
		_textDic.Add (100041, "[67f45f]武将切换[-][e5ddbf]功能已解锁！[-]");
		_textDic.Add (100042, "[67f45f]武将属性提升[-][e5ddbf]功能已解锁！[-]");
		_textDic.Add (100043, "[67f45f]武将绝技升级[-][e5ddbf]功能已解锁！[-]");
		_textDic.Add (100044, "[67f45f]战斗准备[-][e5ddbf]功能已解锁！[-]");
		_textDic.Add (100045, "[67f45f]武器系统[-][e5ddbf]已解锁！[-]");
		_textDic.Add (100046, "[67f45f]武将被动技升级[-][e5ddbf]功能已解锁！[-]");
		_textDic.Add (110047, "[67f45f]寻宝模式[-][e5ddbf]已解锁！[-]");
		_textDic.Add (110048, "[67f45f]赏金模式[-][e5ddbf]功能已解锁！[-]");

		_textDic.Add (111000, "[e5ddbf]累计消费达到[-][0071f1]30[-][e5ddbf]元可解锁。[-]");
		_textDic.Add (111001, "[e5ddbf]第[-][0071f1]2[-][e5ddbf]天登录游戏可解锁。[-]");
		_textDic.Add (111002, "[e5ddbf]解锁[-][0071f1]张飞[-][e5ddbf]需要[-][0071f1]100000[-][e5ddbf]铜钱，确定要解锁吗？[-]");

		// Ids 100048 through 100067 are the twenty tips that `GetTips` draws from. The block must
		// stay contiguous and complete, because a gap would make `GetTips` throw
		// `KeyNotFoundException` when its random id hits the gap. Adding a tip means extending
		// this range and raising the bound in `GetTips` together.
		_textDic.Add (100048, "怒气蓄满后进入怒气爆发状态，立即HIGH爆！");
		_textDic.Add (100049, "攒够了铜钱就赶紧购买属性吧，所有武将都受益哒！");
		_textDic.Add (100050, "主将血少，那就把副将换上来顶着嘛！");
		_textDic.Add (100051, "绝大多数成就都会奖励铜钱，前期就靠这个了。");
		_textDic.Add (100052, "只要武将面前那个转动的小球不被打到，武将就不会受伤。");
		_textDic.Add (100053, "副将不会受到任何攻击的事我会说出来？");
		_textDic.Add (100054, "武器什么的，当然是谁捡到就归谁啦！");
		_textDic.Add (100055, "完成所有成就没有特殊奖励，但会让您有非常幸福的感觉。（真的吗）");
		_textDic.Add (100056, "您可以把在寻宝模式下获得的碎片合成为强大的法宝！");
		_textDic.Add (100057, "某些武将的弹幕具有穿透性质，可以对弹道上所有的敌方目标造成伤害！");
		_textDic.Add (100058, "甄姬是拥有回血能力的武将。");
		_textDic.Add (100059, "越往后的关卡就越难。（废话）");
		_textDic.Add (100060, "敌将被破防后，一定要记得火力全开啊！");
		_textDic.Add (100061, "同一把武器上可能会出现几个相同的随机属性，比如生命或攻击。");
		_textDic.Add (100062, "武将的怒气值越高，在战斗中积累怒气的速度就越快。");
		_textDic.Add (100063, "武将的破防值越高，在战斗中让敌将破防的速度就越快。");
		_textDic.Add (100064, "通常大家都会选择先提升武将的生命值和攻击力。");
		_textDic.Add (100065, "放绝技的时候武将是无敌的。");
		_textDic.Add (100066, "怒气爆发时，武将的弹幕会立即变成顶级状态，而且发射速度更快！");
		_textDic.Add (100067, "顾名思义，赏金模式可以赚铜钱，但能赚多少就看您的本事啦。");

		_textDic.Add (100090, "[e5ddbf]获得[-][1aa800]1[-][e5ddbf]次[-][e48b00]绝技使用次数[-][e5ddbf]！[-]");

		_textDic.Add (100091, "总大将来袭");
		_textDic.Add (100092, "敌将来袭");

		_textDic.Add (100101, "弹幕升级");
		_textDic.Add (100102, "怒气爆发");
		_textDic.Add (100103, "武将切换");
		_textDic.Add (100104, "武将属性提升");
		_textDic.Add (100105, "绝技升级");
		_textDic.Add (100106, "武器系统");
		_textDic.Add (100107, "被动技升级");
		_textDic.Add (100108, "寻宝模式");
		_textDic.Add (100109, "赏金模式");

		_textDic.Add (100110, "您可以花费铜钱升级武将的弹幕，弹幕等级越高，伤害和攻击范围就越大.");
		_textDic.Add (100111, "当怒气槽蓄满时，您可以点击暴怒按钮以进入怒气爆发状态，在该状态下主副将会临时获得10级弹幕，且弹幕发射频率显著提高。");
		_textDic.Add (100112, "您可以在战斗中点击武将切换按钮来更替当前主将，主副将交换位置后弹幕也会随之切换。");
		_textDic.Add (100113, "您可以用铜钱为武将提升属性，属性越高，武将就越强，所有武将共享相同的属性。");
		_textDic.Add (100114, "您可以花费铜钱升级武将的绝技，绝技等级越高，造成的伤害就越大，如果绝技附带特殊效果，也会随之变强。");
		_textDic.Add (100115, "特殊BOSS（刘备、曹操、吕布等）会掉落武器，拾取时当前主将是谁，武器就归谁。");
		_textDic.Add (100116, "武器的附加属性是随机的，如果运气好，附加属性能组合出更强的效果。");
		_textDic.Add (100117, "武器的品质从低到高为蓝色、紫色、橙色，武器的品质越好，基本攻击力就越高，附加属性数量越多，更难的关卡掉落更好的武器。");
		_textDic.Add (100118, "您可以花费铜钱升级武将的被动技，被动技等级越高，被动技所带来的效果就越强。");
		_textDic.Add (100119, "在寻宝模式下，依次击败4个随机产生的敌将后，可获得法宝碎片。不同的法宝对应不同的碎片");
		_textDic.Add (100120, "搜集到足够的法宝碎片后，可以合成得到永久有效的法宝。不同的法宝具有不同的能力。");
		_textDic.Add (100121, "您最多可同时选择5个出战法宝（前提是您已经合成了它们）。不同的法宝组合能让您应对各种不同的挑战。");
		_textDic.Add (100122, "在赏金模式中，您需要竭尽全力防止怪物和敌将突破警戒线。");
		_textDic.Add (100123, "最终系统会把您获得积分和坚守时间转算为铜钱奖励。");

		_textDic.Add (100093, "出战法宝  ");
		_textDic.Add (100094, "已领取");
		_textDic.Add (100096, "抽奖码 ");

		// Uses two placeholders, so callers pass two strings. For example, `GetText(100097, "3",
		// "x")` puts `3` in place of `{0}` and `x` in place of `{1}`, keeping the color tags
		// around them.
		_textDic.Add (100097, "[e5ddbf]通过第[e48b00]{0}[-]关[-] [e48b00]{1}[-] [e5ddbf]获得[-]");

		_textDic.Add (100098, "?????????????");
		
		_textDic.Add (100201, "[000000]射速最高的[-][0071f1]主弹幕[-][000000]。[-]");
		_textDic.Add (100202, "[000000]攻击覆盖面最大、且射速最高的[-][0071f1]僚弹幕[-][000000]。[-]");
		_textDic.Add (100203, "[000000]全屏攻击，且施放后能让出战武将[-][0071f1]10[-][000000]秒内攻击力最高提升[-][0071f1]50%[-][000000]。[-]");
		_textDic.Add (100204, "[000000]能同时提升出战武将攻防最高[-][0071f1]10%[-][000000]。[-]");

		_textDic.Add (100206, "[000000]攻击覆盖面最大的[-][0071f1]主弹幕[-][000000]。[-]");
		_textDic.Add (100207, "[000000]具有穿透性能、且能对同一目标重复造成伤害的[-][0071f1]僚弹幕[-][000000]。[-]");
		_textDic.Add (100208, "[000000]能令出战武将受到的伤害降低最多[-][0071f1]20%[-][000000]。[-]");
		_textDic.Add (100205, "[000000]天生就有较高的[-][0071f1]攻击力[-][000000]加成。[-]");

		_textDic.Add (100209, "[000000]具有穿透性能的[-][0071f1]主弹幕[-][000000]和[-][0071f1]僚弹幕[-][000000]。[-]");
		_textDic.Add (100210, "[000000]全屏攻击、且施放后可为出战武将在[-][0071f1]10[-][000000]秒内最多回复[-][0071f1]50%[-][000000]生命值的绝技。[-]");
		_textDic.Add (100211, "[000000]每次消灭敌方单位都能让出战武将回复一定数量的[-][0071f1]生命值[-][000000]。[-]");
		// 100226–100229 sit among the 1002xx entries out of numeric order. Position is irrelevant
		// to lookup, and duplicate text under different ids is allowed.
		_textDic.Add (100226, "[000000]天生就有较高的[-][0071f1]攻击力[-][000000]加成。[-]");

		_textDic.Add (100212, "[000000]具有穿透性能的[-][0071f1]主弹幕[-][000000]。[-]");
		_textDic.Add (100213, "[000000]持续（无敌）时间为[-][0071f1]3[-][000000]秒的绝技（大部分武将的绝技只持续2秒）。[-]");
		_textDic.Add (100214, "[000000]能令出战武将的生命上限提高最多[-][0071f1]20%[-][000000]。[-]");
		_textDic.Add (100227, "[000000]天生就有较高的[-][0071f1]攻击力[-][000000]加成。[-]");

		_textDic.Add (100215, "[000000]射速最高、火力最集中的[-][0071f1]主弹幕[-][000000]。[-]");
		_textDic.Add (100216, "[000000]具有穿透性能，且能消除敌方常规攻击的[-][0071f1]僚弹幕[-][000000]。[-]");
		_textDic.Add (100217, "[000000]全屏攻击、且施放后能让敌将和总大将更容易被破防的[-][0071f1]绝技[-][000000]。[-]");
		_textDic.Add (100218, "[000000]能令敌将和总大将的破防时间最多延长[-][0071f1]5[-][000000]秒。[-]");

		_textDic.Add (100228, "[000000]能令敌将和总大将的破防时间最多延长[-][0071f1]5[-][000000]秒。[-]");
		_textDic.Add (100219, "[000000]攻击覆盖面最大、且射速最高的[-][0071f1]主弹幕[-][000000]。[-]");
		_textDic.Add (100220, "[000000]具有穿透性能的[-][0071f1]僚弹幕[-][000000]。[-]");
		_textDic.Add (100221, "[000000]能令出战武将的怒气获得速度最多提高[-][0071f1]30%[-][000000]。[-]");

		_textDic.Add (100229, "[000000]天生就有较高的[-][0071f1]攻击力[-][000000]加成。[-]");
		_textDic.Add (100222, "[000000]具有穿透性能、且能对同一目标重复造成伤害的[-][0071f1]主弹幕[-][000000]。[-]");
		_textDic.Add (100223, "[000000]全屏范围内周期性消除敌方攻击的[-][0071f1]僚弹幕[-][000000]。[-]");
		_textDic.Add (100224, "[000000]无敌时间最多长达[-][0071f1]10[-][000000]秒的[-][0071f1]绝技[-][000000]。[-]");
		_textDic.Add (100225, "[000000]当出战武将生命值低于[-][0071f1]50%[-][000000]时，受到的伤害最多降低[-][0071f1]30%[-][000000]。[-]");

		_textDic.Add (200001, "寻宝模式关卡");
		_textDic.Add (200002, "赏金模式关卡");

		// Unlike the surrounding entries, these two ids hold plain English words.
		_textDic.Add (200003, "quit");
		_textDic.Add (200004, "dead");

		_textDic.Add (200100, "[e5ddbf]在指定天数登录游戏领取，可为武将[-][0071f1]购买属性[-][e5ddbf]和[-][0071f1]升级技能[-][e5ddbf]。[-]");
		_textDic.Add (200101, "[e5ddbf]在指定天数登录游戏领取，令所有武将获得[-][0071f1]绝技使用次数[-][e5ddbf]。[-]");
		_textDic.Add (200102, "[e5ddbf]在指定天数登录游戏领取，令所有武将[-][0071f1]5项属性[-][e5ddbf]提到提升。[-]");
		_textDic.Add (200103, "[e5ddbf]在指定天数登录游戏领取，可合成[-][0071f1]在战斗中持续回血功能[-][e5ddbf]的强大法宝。[-]");
		_textDic.Add (200104, "[e5ddbf]在指定天数登录游戏领取，可解锁武将[-][0071f1]赵云[-][e5ddbf]。[-]");

		_textDic.Add (200105, "铜钱");
		_textDic.Add (200106, "解锁赵云");
		_textDic.Add (200107, "蟠桃碎片x");
		_textDic.Add (200108, "绝技次数x");
		_textDic.Add (200109, "全属性");

		// Expects one argument for `{0}`. For example, `GetText(200110, "5")` yields the text
		// ending in `x5`.
		_textDic.Add (200110, "获得蟠桃碎片x{0}");
		_textDic.Add (200111, "领取");
		_textDic.Add (200112, "已领取");

		_textDic.Add (200113, "推荐战力   ");
		_textDic.Add (200114, "当前战力   ");
		_textDic.Add (200115, "战斗力");

		_textDic.Add (200116, "[e5ddbf]获得[-][0071f1]抽奖码[-][e5ddbf]，现在就去官网抽取幸运大奖吧！[-]");
		
		_textDic.Add (200117, "花费100000铜钱解锁");
		_textDic.Add (200118, "累计消费达到30元解锁");
		_textDic.Add (200119, "第2天登录游戏解锁");
		_textDic.Add (200120, "不能出售已装备武器");
		_textDic.Add (200121, "[e5ddbf]需要凑齐足够的碎片才能合成该法宝。[-]");

		_textDic.Add (200220, "[000000]点击武将头像可升级[-][2a6805]弹幕[-]");
		_textDic.Add (200222, "[000000]点击武将头像可升级弹幕和[-][2a6805]属性[-]");
		_textDic.Add (200223, "[000000]点击武将头像可升级弹幕和属性并装配[-][2a6805]武器[-]");
		_textDic.Add (200224, "[000000]点击可升级弹幕、属性和[-][2a6805]绝技[-][000000]并装配武器[-]");
		_textDic.Add (200225, "[000000]点击可升级弹幕、属性、绝技和[-][2a6805]被动技[-][000000]并装配武器[-]");

		_textDic.Add (200226, "支付失败");

		_textDic.Add (200310, "孤胆之豪侠");
		_textDic.Add (200311, "张飞，字益德，幽州涿郡（今河北保定）人，三国时期蜀汉名将。黄巾之乱时以和刘备、关羽“桃园结义”而闻名天下，五虎将之一。因在盖世君主战中接连击败了被妖魔蛊惑的曹操、刘备和孙权三帝，而被视为天下第一，世人称其为“孤胆之豪侠”。");
		_textDic.Add (200312, "独眼之悍将");
		_textDic.Add (200313, "夏侯惇   ，字元让，沛国谯（今安徽亳州）人，曹魏开国元勋，西汉开国元勋夏侯婴的后代。自黄巾之乱便追随曹操的将领之一，功勋卓绝。因在盖世君主战中接连击败了被妖魔蛊惑的曹操、刘备和孙权三帝，而被视为天下第一，世人称其为“独眼之悍将”。");
		_textDic.Add (200314, "真龙之义士");
		_textDic.Add (200315, "赵云，字子龙，常山真定（今河北正定）人，三国时期蜀汉名将。起初加入白马公孙瓒，随后追随刘备，身经百战，名扬天下。因在盖世君主战中接连击败了被妖魔蛊惑的曹操、刘备和孙权三帝，而被视为天下第一，世人称其为“真龙之义士”。");
		_textDic.Add (200316, "夺魂之乐姬");
		_textDic.Add (200317, "甄姬，中山无极（今河北无极）人，上蔡令甄逸之女，起初为袁绍之子袁熙之妻，后改嫁曹丕，生下魏明帝曹叡，才色双全，精通音律。因在盖世君主战中接连击败了被妖魔蛊惑的曹操、刘备和孙权三帝，而被视为天下第一，世人称其为“夺魂之乐姬”。");
		_textDic.Add (200318, "热血之猛虎");
		_textDic.Add (200319, "孙策，字伯符，吴郡富春（今浙江富阳）人，孙坚长子，孙权长兄，汉末群雄之一，因统一江东而声名大噪，有“小霸王”之称。因在盖世君主战中接连击败了被妖魔蛊惑的曹操、刘备和孙权三帝，而被视为天下第一，世人称其为“热血之猛虎”。");


	}

	/// <summary>
	/// Returns a random tip string. `Random` here resolves to `UnityEngine.Random`, since only
	/// `UnityEngine` and `System.Collections.Generic` are imported. Its integer `Range` excludes
	/// the upper bound, so `index` runs 0–19 and `textId` runs 100048–100067. For example, index 0
	/// gives 100048 and index 19 gives 100067.
	/// </summary>
	public static string GetTips(){
		int index = Random.Range(0, 20);
		int textId = 100048 + index; 
		// Called with no replacement arguments, so `replaceString` is an empty array and the
		// substitution loop in `GetText` does not run.
		return GetText (textId);
	}

	/// <summary>
	/// Looks up the id and then fills placeholders from the variadic arguments, with argument i
	/// replacing every occurrence of `{i}`. An unknown id makes the indexer throw
	/// `KeyNotFoundException`. Calling before `init` throws `NullReferenceException`. Passing an
	/// explicit null array also throws, at `.Length`.
	/// </summary>
	public static string GetText(int id,params string[] replaceString){
		string txt = _textDic[id];
		// Substitutes in argument order on the already-updated string. An argument whose own text
		// contains `{2}` would therefore be rewritten again when i reaches 2. Arguments with no
		// matching placeholder change nothing, and placeholders with no argument stay in the text
		// as literal `{n}`.
		for(int i = 0,len = replaceString.Length;i<len;i++){
			// `String.Replace` returns a new string rather than changing `txt`, so the result is
			// assigned back each pass. The key is built by concatenation: for i = 1 it is `"{1}"`.
			txt = txt.Replace("{"+i+"}",replaceString[i]);
		}
		return txt;
	}
}
