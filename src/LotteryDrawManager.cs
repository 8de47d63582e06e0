/*
 * Builds a lottery-draw key from the device's unique identifier, the current UTC time in seconds
 * since 1970 and a running number. It Base64-encodes the key and appends it to a
 * semicolon-separated list that DataManager stores under "User_Lottery_Draw". CreateKey reads that
 * list through GetRecord before saving, so each key's number is one more than the count already
 * stored.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryDrawManager {

    public static void CreateKey()
    {
        //1.当前手机的deviceUniqueIdentifier
        string imsi = SystemInfo.deviceUniqueIdentifier;//唯一设备Identifier
        //2.当前时间（世界标准时间）距1970年1月1日的秒数
        string time = ((System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000d) / 10000000d).ToString();
        //3.当前记录个数
        int number = 0;
        List<string> data = GetRecord();
        if (data != null)
        {
            number = data.Count;
            // GetRecord always returns a list, never null, so two stored keys give number=3.
            number++;
        }
        //组合后码
        string lotterydrawKey = "imsi=" + imsi + "&time=" + time + "&number=" + number;
        byte[] bytes = System.Text.Encoding.Default.GetBytes(lotterydrawKey);
        // Base64 output contains only letters, digits, '+', '/' and '=', never ';', so the
        // separator SetRecord inserts cannot appear inside a key.
        string Str_Base64 = System.Convert.ToBase64String(bytes);
        SetRecord(Str_Base64);
    }

    public static List<string> GetRecord()
    {
        List<string> records = new List<string>();
        string storage = DataManager.GetString("User_Lottery_Draw");
        if(storage != null)
        {
            string[] contents= storage.Split(';');
            for(int i=0;i < contents.Length;i++)
            {
                records.Add(contents[i]);
            }
        }
        return records;
    }

    private static void SetRecord(string lotterydrawKey)
    {
        // Skipping the empty string keeps an empty segment out of the stored list.
        if(lotterydrawKey == string.Empty)
        {
            return;
        }
        string storage = DataManager.GetString("User_Lottery_Draw");
        if(storage == null)
        {
            storage = lotterydrawKey;
        }else
        {
            storage = storage + ";" + lotterydrawKey;
        }
        DataManager.SetString("User_Lottery_Draw", storage);
    }
}
