/*
 * Remembers when the VIP reward was last claimed, as DateTime ticks saved through DataManager, and
 * allows one claim per calendar day. InitData must run before CheckHasGotReward reflects the saved
 * state.
 */
using System;
using System.Text;

public class VIPRewardManager
{
	public static long lastGetRewardTicks = 0;
	
	public static void InitData()
	{
        string lastTicks = DataManager.GetString("User_VIP_Reward_Data");
        if (lastTicks == null || lastTicks == string.Empty)
        {
            lastGetRewardTicks = 0;
        }
        else
        {
            lastGetRewardTicks = long.Parse(lastTicks);
		}
	}
	
	public static void GetVIPReward()
	{
		lastGetRewardTicks = DateTime.Now.Ticks;
		SaveData();
	}
	
	public static bool CheckHasGotReward()
	{
        if (lastGetRewardTicks == 0)
        {
            return false;
        }

        DateTime oldDate = new DateTime(lastGetRewardTicks);
        DateTime newDate = new DateTime(DateTime.Now.Ticks);
        int dateDiff = DateDiff(oldDate, newDate);
        if (dateDiff >= 1)
        {
            return false;
        }

        return true;
	}
	
	private static void SaveData()
	{
		DataManager.SetString("User_VIP_Reward_Data", lastGetRewardTicks.ToString());
	}

    /// <summary>
    /// Subtracts whole-day counts since the DateTime epoch, which compares calendar dates. A claim
    /// at 23:50 and a check at 00:10 the next day give 1, so the reward is available again.
    /// </summary>
    public static int DateDiff(DateTime DateTime1, DateTime DateTime2)
	{
		TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
		TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
		return ts2.Days - ts1.Days;
	}
}
