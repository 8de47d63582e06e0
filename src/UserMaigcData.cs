/*
 * Stores one owned magic item as six '|' fields. ParseString also derives model, quality
 * (configured quality plus one) and isTmp from MagicManager, and none of these three is saved.
 */
using System;
using System.Linq;

public class UserMaigcData
{
    public int id = 0;
    public int type;
    public float value;
    public int quality;
    public int num;
    public bool isTmp;
    //魔法剩余数量
    public int amount;

    //是否装备或者放置于背包 0背包 1装备
    public int status;

    //临时数据
    public MagicModel model;

    public string GetString()
    { 
        string[] values = new string[] { id.ToString(), type.ToString(), value.ToString(), num.ToString(), amount.ToString(), status.ToString() };
        return string.Join("|", values);
    }

    public void ParseString(string stringValue)
    {
        string[] values = stringValue.Split('|');
        id = int.Parse(values[0]);
        type = int.Parse(values[1]);
        value = float.Parse(values[2]);
        num = int.Parse(values[3]);
        amount = int.Parse(values[4]);
        status = int.Parse(values[5]);

        model = MagicManager.GetMagicModelByID(id);
        quality = model.quality + 1;
        isTmp = MagicManager.CheckMagicIsTmp(id);
    }

    /// <summary>
    /// Requires model to be set, either by ParseString or directly.
    /// </summary>
    public void RandomValue()
    {
        if (model.accuracy == 0)
            value = MathHelper.GetRandom((int)model.min, (int)model.max);
        else
        {
            // For a nonzero accuracy, the range is scaled up to integers and the roll is scaled
            // back and rounded. For example, min 1.5, max 2.5 and accuracy 1 give GetRandom(15,
            // 25), and a roll of 18 becomes 1.8.
            float powFactor = UnityEngine.Mathf.Pow(10, model.accuracy);
            float scaledMin = model.min * powFactor;
            float scaledMax = model.max * powFactor;
            int result = MathHelper.GetRandom((int)scaledMin, (int)scaledMax);
            string str = (result / powFactor).ToString();
            value = (float)decimal.Round(decimal.Parse(str), model.accuracy);
        }
    }
}
