/*
 * Tracks a player's state for one general: whether it can be used, how many points items added to
 * each stat, and how many points were bought. ParseString restores these from a '|' string,
 * applies the bought points onto the general's configuration from GeneralManager and stores that
 * model in GameConfig.dicGeneralsConf. AddAttValue and BuyAttValue raise a stat up to
 * Globe.General_Att_Max, record the amount in the matching counter and write the model back to the
 * same dictionary. The two counting methods read whichever model the last of these calls left.
 */
using System;
using System.Linq;

public class UserGeneralData
{
    public int ID;
	
	//是否可用
	public bool canUse = false;

    //是否可用（成就处于LOCK状态）
    public bool lockByAchie = false;

    //加点次数记录
    public int atk = 0;
    public int def = 0;
    public int hp = 0;
    public int wakan = 0;
    public int spd = 0;
    public int brk = 0;

    //购买点数记录
    public int buyAtk = 0;
    public int buyDef = 0;
    public int buyHp = 0;
    public int buyWakan = 0;
    public int buySpd = 0;
    public int buyBrk = 0;

	public GeneralsModel model = null;
	
	/// <summary>
	/// Writes 14 fields in a fixed order that ParseString reads back by index. lockByAchie and
	/// model are not stored and are rebuilt on parse.
	/// </summary>
	public string GetString()
	{
		string[] values = new string[] { ID.ToString(), canUse.ToString(), atk.ToString(), def.ToString(), hp.ToString(), wakan.ToString(), spd.ToString(), brk.ToString(), buyAtk.ToString(), buyDef.ToString(), buyHp.ToString(), buyWakan.ToString(), buySpd.ToString(), buyBrk.ToString()};
		return string.Join("|", values);
	}
	
	public void ParseString(string strValue)
	{
		// A string with fewer than 14 fields throws when a missing index is read.
		string[] values = strValue.Split('|');
		ID = int.Parse(values[0]);
		canUse = bool.Parse(values[1]);
        atk = int.Parse(values[2]);
        def = int.Parse(values[3]);
        hp = int.Parse(values[4]);
        wakan = int.Parse(values[5]);
        spd = int.Parse(values[6]);
        brk = int.Parse(values[7]);
        buyAtk = int.Parse(values[8]);
        buyDef = int.Parse(values[9]);
        buyHp = int.Parse(values[10]);
        buyWakan = int.Parse(values[11]);
        buySpd = int.Parse(values[12]);
        buyBrk = int.Parse(values[13]);		
		model = GeneralManager.GetGeneralModel(ID);
        // Only the bought counters are added onto the model here. The item counters, atk to brk,
        // are restored as numbers without changing the model.
        model.attack += buyAtk;
        model.defend += buyDef;
        model.hp += buyHp;
        model.wakan += buyWakan;
        model.speed += buySpd;
        model.defendbreak += buyBrk;
        // lockByAchie is recomputed from GeneralManager on every parse rather than saved.
        lockByAchie = GeneralManager.IsGeneralUnlockAchiev(ID);

        GameConfig.dicGeneralsConf[ID] = model;
	}

    public void AddAttValue(int type, int value)
    {
        // Fetches the model again from GeneralManager before changing it, so this call does not
        // depend on model already being set.
        model = GeneralManager.GetGeneralModel(ID);
        // The four item tiers of each stat share one branch. A type outside these cases changes no
        // stat but still writes the model back.
        switch ((ItemIDType)(type))
        {
            case ItemIDType.Health1:
            case ItemIDType.Health2:
            case ItemIDType.Health3:
            case ItemIDType.Health4:
                // Clamps the stat at Globe.General_Att_Max. If the cap were 999, hp 990.5 and
                // value 20, the cast truncates to give value 999 - 990 = 9, and hp ends at 999.5.
                // A stat already above the cap gives a negative value that lowers it.
                if (model.hp + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.hp;
                }
                hp += value;
                model.hp += value;
                break;
            case ItemIDType.Attack1:
            case ItemIDType.Attack2:
            case ItemIDType.Attack3:
            case ItemIDType.Attack4:
                if (model.attack + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.attack;
                }
                atk += value;
                model.attack += value;
                break;
            case ItemIDType.Defend1:
            case ItemIDType.Defend2:
            case ItemIDType.Defend3:
            case ItemIDType.Defend4:
                if (model.defend + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.defend;
                }
                def += value;
                model.defend += value;
                break;
            case ItemIDType.Wakan1:
            case ItemIDType.Wakan2:
            case ItemIDType.Wakan3:
            case ItemIDType.Wakan4:
                if (model.wakan + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.wakan;
                }
                wakan += value;
                model.wakan += value;
                break;
            case ItemIDType.Speed1:
            case ItemIDType.Speed2:
            case ItemIDType.Speed3:
            case ItemIDType.Speed4:
                if (model.speed + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.speed;
                }
                spd += value;
                model.speed += value;
                break;

            case ItemIDType.DefendBreak1:
            case ItemIDType.DefendBreak2:
            case ItemIDType.DefendBreak3:
            case ItemIDType.DefendBreak4:
                if (model.defendbreak + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.defendbreak;
                }
                brk += value;
                model.defendbreak += value;
                break;
        }
        GameConfig.dicGeneralsConf[ID] = model;
    }

    /// <summary>
    /// Buying uses numeric codes: 1 hp, 2 wakan, 3 attack, 4 defend, 5 defendbreak and 6 speed. It
    /// applies the same clamp as AddAttValue and returns the amount actually added. An unknown code
    /// adds nothing and returns value unchanged.
    /// </summary>
    public int BuyAttValue(int type, int value)
    {
        model = GeneralManager.GetGeneralModel(ID);
        switch (type)
        {
            case 1:
                if (model.hp + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.hp;
                }
                this.buyHp += value;
                model.hp += value;
                break;
            case 2:
                if (model.wakan + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.wakan;
                }
                this.buyWakan += value;
                model.wakan += value;
                break;
            case 3:
                if (model.attack + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.attack;
                }
                this.buyAtk += value;
                model.attack += value;
                break;
            case 4:
                if (model.defend + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.defend;
                }
                this.buyDef += value;
                model.defend += value;
                break;
            case 5:
                if (model.defendbreak + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.defendbreak;
                }
                this.buyBrk += value;
                model.defendbreak += value;
                break;
            case 6:
                if (model.speed + value > Globe.General_Att_Max)
                {
                    value = Globe.General_Att_Max - (int)model.speed;
                }
                this.buySpd += value;
                model.speed += value;
                break;
        }
        GameConfig.dicGeneralsConf[ID] = model;
        return value;
    }

    /// <summary>
    /// Counts how many of hp, wakan, attack, defend and defendbreak have reached the cap, from 0 to
    /// 5; speed is not counted. It reads the current model field, so ParseString, AddAttValue or
    /// BuyAttValue must have set it first.
    /// </summary>
    public int GetTopLevelAttNum()
    {
        int i = 0;
        if (model.hp >= Globe.General_Att_Max)
            i++;
        if (model.wakan >= Globe.General_Att_Max)
            i++;
        if (model.attack >= Globe.General_Att_Max)
            i++;
        if (model.defend >= Globe.General_Att_Max)
            i++;
        if (model.defendbreak >= Globe.General_Att_Max)
            i++;
        return i;
    }

    /// <summary>
    /// Checks the same five stats as GetTopLevelAttNum, but against a fixed threshold of 1000.
    /// </summary>
    public int GetAttValuePass1000()
    {
        int i = 0;
        if (model.hp >= 1000)
            i++;
        if (model.wakan >= 1000)
            i++;
        if (model.attack >= 1000)
            i++;
        if (model.defend >= 1000)
            i++;
        if (model.defendbreak >= 1000)
            i++;
        return i;
    }
}
