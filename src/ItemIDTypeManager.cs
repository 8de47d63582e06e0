/// <summary>
/// Maps an item type to an index into a buff icon set with a fixed switch, so the four tiers of
/// each attribute item share one icon, and any type not listed gets 10.
/// </summary>
public class ItemIDTypeManager
{
	public static int GetBuffIconIndex(ItemIDType type){
		int result = 0;
		switch(type){
		case ItemIDType.Money:
			result = 14;
			break;
		case ItemIDType.Bean:
			result = 11;
			break;
		case ItemIDType.WakanValue:
			result = 12;
			break;
		// Health1 to Health4 all give 3; likewise the Attack tiers give 0, Defend 1, DefendBreak
		// 2, Speed 4 and Wakan 5, so the tier never changes the icon.
		case ItemIDType.Health1:
			result = 3;
			break;
		case ItemIDType.Attack1:
			result = 0;
			break;
		case ItemIDType.Defend1:
			result = 1;
			break;
		case ItemIDType.Wakan1:
			result = 5;
			break;
		case ItemIDType.Speed1:
			result = 4;
			break;
		case ItemIDType.DefendBreak1:
			result = 2;
			break;
		case ItemIDType.Health2:
			result = 3;
			break;
		case ItemIDType.Attack2:
			result = 0;
			break;
		case ItemIDType.Defend2:
			result = 1;
			break;
		case ItemIDType.Wakan2:
			result = 5;
			break;
		case ItemIDType.Speed2:
			result = 4;
			break;
		case ItemIDType.DefendBreak2:
			result = 2;
			break;
		case ItemIDType.Health3:
			result = 3;
			break;
		case ItemIDType.Attack3:
			result = 0;
			break;
		case ItemIDType.Defend3:
			result = 1;
			break;
		case ItemIDType.Wakan3:
			result = 5;
			break;
		case ItemIDType.Speed3:
			result = 4;
			break;
		case ItemIDType.DefendBreak3:
			result = 2;
			break;
		case ItemIDType.Health4:
			result = 3;
			break;
		case ItemIDType.Attack4:
			result = 0;
			break;
		case ItemIDType.Defend4:
			result = 1;
			break;
		case ItemIDType.Wakan4:
			result = 5;
			break;
		case ItemIDType.Speed4:
			result = 4;
			break;
		case ItemIDType.DefendBreak4:
			result = 2;
			break;
		// Timed buffs use 6 to 9, apart from the attribute item icons 0 to 5.
		case ItemIDType.HpBuff:
			result = 9;
			break;
		case ItemIDType.AtkBuff:
			result = 6;
			break;
		case ItemIDType.DefBuff:
			result = 7;
			break;
		case ItemIDType.SpeedBuff:
			result = 8;
			break;
		case ItemIDType.Weapon:
			result = 13;
			break;
		case ItemIDType.WakanSmall:
			result = 15;
			break;
		case ItemIDType.HPWakanFull:
			result = 17;
			break;
		// Unlisted values get 10, an index no listed case returns.
		default:
			result = 10;
			break;
		}
		return result;
	}
}
