/*
 * Tracks a seven-day sign-in reward in which each day index maps to 0 for unclaimed or 1 for
 * claimed. The days are saved with the last claim time as 'ticks&day,flag:day,flag'. InitData must
 * run first. GetSignDay picks the claimable day from the calendar-day gap since the last claim,
 * and GetSignReward marks that day and records the time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SignRewardManager {

    // 数据格式
    // 上次领取时间&签到数据
    // 领取时间DateTime.Ticks
    // 签到数据 天，是否领取 0，1
    // eg:0000,0
    // eg:2300,1
    public static Dictionary<int, int> dicData = null;
    public static long lastGetRewardTicks = 0;

    public static void InitData()
    {
        dicData = new Dictionary<int, int>();
        string s = DataManager.GetString("User_Sign_Reward_Data");
        if (s == null || s == string.Empty)
        {
            // On first run the claim time is set to now and days 0 to 6 start unclaimed.
            lastGetRewardTicks = DateTime.Now.Ticks;
            for (int i = 0; i < 7; i++)
            {
                dicData.Add(i, 0);
            }
            SaveData();
        }
        else
        {
            string[] sData = s.Split(new char[] { '&' });
            // long.Parse and int.Parse throw on a malformed string.
            lastGetRewardTicks = long.Parse(sData[0]);

            string[] sDatas = sData[1].Split(new char[] { ':' });
            foreach (string ssData in sDatas)
            {
                if (ssData == string.Empty || ssData == null)
                    continue;
                string[] sssData = ssData.Split(new char[] { ',' });

                dicData.Add(int.Parse(sssData[0]), int.Parse(sssData[1]));
            }
        }
    }

    public static int GetUnGettedDay()
    {
        // First unclaimed day in enumeration order, or -1 once all are claimed.
        int rtn = -1;
        foreach (KeyValuePair<int, int> kv in dicData)
        {
            if (kv.Value == 0)
            {
                rtn = kv.Key;
                break;
            }
        }

        return rtn;
    }

    public static void GetSignReward(int signDay)
    {
        dicData[signDay] = 1;
        lastGetRewardTicks = DateTime.Now.Ticks;
        SaveData();
    }

    /// <summary>
    /// 检查是否可领取签到奖励
    /// </summary>
    public static bool CheckCanGetReward()
    {
        int signDay = GetSignDay();
        if (dicData.ContainsKey(signDay))
            return dicData[signDay] == 0;
        return false;
    }

    /// <summary>
    /// 获取签到天数
    /// </summary>
    public static int GetSignDay()
    {
        DateTime dt1 = new DateTime(lastGetRewardTicks);
        DateTime dt2 = new DateTime(DateTime.Now.Ticks);

        int diff = DateDiff(dt1, dt2);

        // 如果没有领取过就返回-1 不能领取
        int day = -1;
        foreach (KeyValuePair<int, int> kv in dicData)
        {
            if (kv.Value == 0)
            {
                day = kv.Key;
                break;
            }
        }

        if (day == -1)
            return -1;

        // The first unclaimed day is offered only after at least one calendar day has passed since
        // the last claim, except day 0, which is available at once. Otherwise day - 1 is returned,
        // already claimed, so CheckCanGetReward gives false. Example: with days 0 and 1 claimed
        // today it returns 1, and tomorrow it returns 2.
        if (diff >= 1 || day == 0)
        {
            return day;
        }

        return day - 1;
    }

    private static void SaveData()
    {
        string[] sDatas = new string[dicData.Count];
        int i = 0;
        foreach (KeyValuePair<int, int> kv in dicData)
        {
            sDatas[i] = kv.Key + "," + kv.Value;
            i++;
        }

        string ss = string.Join(":", sDatas);

        string sLastData = lastGetRewardTicks.ToString();

        DataManager.SetString("User_Sign_Reward_Data", string.Join("&", new string[]{sLastData,ss}));
    }

    public static int DateDiff(DateTime DateTime1, DateTime DateTime2)
    {
        // TimeSpan.Days of a DateTime's ticks is its whole day count since DateTime.MinValue, so
        // the result counts midnights crossed. Example: 23:00 to 01:00 the next day gives 1.
        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);

        return ts2.Days - ts1.Days;
    }
}
