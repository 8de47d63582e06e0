/*
 * Keeps an in-memory list of defend-mode reward records. initData loads them from DataManager as
 * '*'-joined strings, SaveReward appends one and rewrites them all, and GetListRewardData returns
 * them sorted. initData must run first, since the other methods use the static list it creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DefenderManager
{
    private static List<UserDefendReward> listReward;


    #region init
    public static void initData()
    {
        listReward = new List<UserDefendReward>();
        if (DataManager.HasKey("User_Defend_Reward_Data"))
        {
            string userDefendReward = DataManager.GetString("User_Defend_Reward_Data");
            string[] splitReward = userDefendReward.Split('*');

            foreach (string i in splitReward)
            {
                // Empty pieces are skipped, such as the one left by a trailing '*' or an empty
                // stored string.
                if (i == String.Empty)
                {
                    continue;
                }

                UserDefendReward r = new UserDefendReward();

                r.ParseString(i);

                listReward.Add(r);
            }
        }
    }

    public static List<UserDefendReward> GetListRewardData()
    {
        List<UserDefendReward> mRewardList = new List<UserDefendReward>();
        // This sorts the shared list in place, highest totalmoney first, so the next save also
        // stores that order.
        listReward.Sort(delegate(UserDefendReward t1, UserDefendReward t2)
        {
            if (t1.totalmoney > t2.totalmoney)
            {
                return -1;
            }
            if (t1.totalmoney < t2.totalmoney)
            {
                return 1;
            }
            return 0;
        });

        // With 15 records this returns a new list of the top 10; with 10 or fewer it returns the
        // shared list itself.
        if (listReward.Count > 10)
        {
            mRewardList = listReward.GetRange(0, 10);
        }
        else
        {
            mRewardList = listReward;
        }
        return mRewardList;
    }
    #endregion

    public static void SaveReward(int score, int _time, float _k, int _totalmoney, int mainGen, int viceGen)
    {
        UserDefendReward defend = new UserDefendReward();
        defend.score = score;
        defend.time = _time;
        defend.k = _k;
        defend.totalmoney = _totalmoney;
        defend.mainGenID = mainGen;
        defend.viceGenID = viceGen;

        listReward.Add(defend);
        SaveData();
    }

    private static void SaveData()
    {
        string[] pieces = new string[listReward.Count];
        int pieceid = 0;
        foreach (var rd in listReward)
        {
            pieces[pieceid] = rd.GetString();
            pieceid++;
        }
        // Each save replaces the whole stored value rather than appending.
        DataManager.SetString("User_Defend_Reward_Data", string.Join("*", pieces));
    }
}
