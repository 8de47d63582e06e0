/*
 * Represents one owned equipment piece with up to four rolled random attributes. SetRandomValue
 * creates a new piece from its configuration, and ParseString restores a saved one from the '|'
 * string written by GetString. Both end in SumAttValues, which adds the rolled values into the
 * atk, def, wakan, hp and brk totals. The configuration is found through EquipManager by equipID,
 * and quality is the configured quality plus one.
 */
using System;
using System.Linq;

public class UserEquipModel
{
    public string uniqID;

    //装备id
    public int equipID;

    //武将id
    public int generalID;

    //装备槽位
    public int slot;

    //状态
    public int status;

    //攻击
    public int atk;

    //防御
    public int def;

    //生命
    public int hp;

    //魔法
    public int wakan;

    //速度
    public int spd;

    //破甲
    public int brk;

    //随机属性类型
    public int[] randomType = new int[4];

    //随机属性值
    public int[] randomAtt = new int[4];

    public int quality = 1;

    //装备信息
    public EquipmentModel model;

    public string GetString()
    {
        // There are five fixed fields plus a type and value pair for each random slot, so 13
        // entries in all. Pairs after the first zero type stay null and join as empty fields, so a
        // piece with two attributes ends in four empty fields.
        string[] values = new string[5 + randomType.Length * 2];
        values[0] = generalID.ToString();
        values[1] = equipID.ToString();
        values[2] = slot.ToString();
        values[3] = status.ToString();
        values[4] = uniqID;

        int k = 5;
        for (int i = 0; i < randomType.Length; ++i)
        {
            if (randomType[i] == 0)
            {
                break;
            }

            values[k] = randomType[i].ToString();
            k++;
            values[k] = randomAtt[i].ToString();
            k++;
        }
        return string.Join("|", values);
    }

    public void ParseString(string stringValue)
    {
        string[] values = stringValue.Split('|');
        generalID = int.Parse(values[0]);
        equipID = int.Parse(values[1]);
        slot = int.Parse(values[2]);
        status = int.Parse(values[3]);
        uniqID = values[4];

        int k = 5;
        for (int i = 0; i < randomType.Length; ++i)
        {
            // Stops when the fields run out. Empty fields written by GetString read back as 0.
            if (values.Length == k)
            {
                break;
            }
            string ss = values[k];
            randomType[i] = (ss == string.Empty) ? 0 : int.Parse(ss);
            k++;
            ss = values[k];
            randomAtt[i] = (ss == string.Empty) ? 0 : int.Parse(ss);
            k++;
        }
        model = EquipManager.getEquipByEquipID(equipID);
        // If no configuration is found, quality keeps its current value.
        if (model != null)
        {
            quality = model.quality + 1;
        }
        // SumAttValues adds onto the existing totals, so parsing into an instance whose totals are
        // already non-zero raises them further.
        SumAttValues();
    }

    public void SetRandomValue(EquipmentModel em, float attrMin, float attrMax)
    {
        uniqID = Guid.NewGuid().ToString();
        equipID = em.id;
        generalID = em.ascription;
        slot = -1;
        status = 0;
        model = EquipManager.getEquipByEquipID(equipID);
        // One attribute is rolled per quality level and written into arrays of length four, so
        // this needs a configured quality of at most 3.
        quality = model.quality + 1;
        for (int i = 0; i < quality; i++)
        {
            int att = MathHelper.GetRandom(1, 5);
            int val = 0;
            switch (att)
            {
                case 1:
                    // attrMin and attrMax select a fraction of each min-to-max range. With atkmin
                    // 10, atkmax 30, attrMin 0.5 and attrMax 1, the call is GetRandom(20, 30).
                    val = MathHelper.GetRandom((int)(em.atkmin + (em.atkmax - em.atkmin) * attrMin), (int)(em.atkmin + (em.atkmax - em.atkmin) * attrMax));
                    break;
                case 2:
                    val = MathHelper.GetRandom((int)(em.defmin + (em.defmax - em.defmin) * attrMin), (int)(em.defmin + (em.defmax - em.defmin) * attrMax));
                    break;
                case 3:
                    val = MathHelper.GetRandom((int)(em.sprmin + (em.sprmax - em.sprmin) * attrMin), (int)(em.sprmin + (em.sprmax - em.sprmin) * attrMax));
                    break;
                case 4:
                    val = MathHelper.GetRandom((int)(em.vitmin + (em.vitmax - em.vitmin) * attrMin), (int)(em.vitmin + (em.vitmax - em.vitmin) * attrMax));
                    break;
                case 5:
                    val = MathHelper.GetRandom((int)(em.brkmin + (em.brkmax - em.brkmin) * attrMin), (int)(em.brkmin + (em.brkmax - em.brkmin) * attrMax));
                    break;
            }

            randomType[i] = att;
            randomAtt[i] = val;
        }
        SumAttValues();
    }

    private void SumAttValues()
    {
        // Codes map 1 to atk, 2 to def, 3 to wakan, 4 to hp and 5 to brk. A 0 or any other code
        // adds nothing, and spd is never changed here.
        for (int i = 0; i < randomType.Length; ++i)
        {
            int type = randomType[i];
            switch (type)
            {
                case 1:
                    atk += randomAtt[i];
                    break;
                case 2:
                    def += randomAtt[i];
                    break;
                case 3:
                    wakan += randomAtt[i];
                    break;
                case 4:
                    hp += randomAtt[i];
                    break;
                case 5:
                    brk += randomAtt[i];
                    break;
            }
        }
    }

    /// <summary>
    /// Leaves slot, status, quality and both random attribute arrays unchanged.
    /// </summary>
    public void Clean()
    {
        uniqID = string.Empty;
        equipID = 0;
        generalID = 0;
        atk = 0;
        def = 0;
        hp = 0;
        spd = 0;
        wakan = 0;
        brk = 0;
        model = null;
    }

}
