// Stand-in for the TalkingData game analytics SDK: every call is recorded in TalkingDataGA.events
// and printed; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each analytics call appends one short line, the call name and a few of its arguments, to
/// TalkingDataGA.events; event parameters, prices and currency types are dropped.
/// </summary>
public enum AccountType { ANONYMOUS = 0 }

public static class TalkingDataGA
{
	/// <summary>What the game reported, one line a call.</summary>
	public static readonly List<string> events = new List<string>();

	internal static void Record(string e)
	{
		events.Add(e);
		Debug.Log("TalkingData " + e);
	}

	public static void OnStart(string appId, string channelId) { Record("OnStart " + channelId); }
	public static void OnEnd() { Record("OnEnd"); }
	public static void OnEvent(string actionId, Dictionary<string, object> parameters) { Record("OnEvent " + actionId); }
	public static string GetDeviceId() { return SystemInfo.deviceUniqueIdentifier; }
}

public class TDGAAccount
{
	public string accountId;
	public static TDGAAccount SetAccount(string accountId) { TalkingDataGA.Record("SetAccount " + accountId); return new TDGAAccount { accountId = accountId }; }
	public void SetAccountType(AccountType type) { TalkingDataGA.Record("SetAccountType " + type); }
	public void SetLevel(int level) { TalkingDataGA.Record("SetLevel " + level); }
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { TalkingDataGA.Record("OnPurchase " + item + " " + itemNumber); }
	public static void OnUse(string item, int itemNumber) { TalkingDataGA.Record("OnUse " + item + " " + itemNumber); }
}

public static class TDGAMission
{
	public static void OnBegin(string missionId) { TalkingDataGA.Record("OnBegin " + missionId); }
	public static void OnCompleted(string missionId) { TalkingDataGA.Record("OnCompleted " + missionId); }
	public static void OnFailed(string missionId, string failedCause) { TalkingDataGA.Record("OnFailed " + missionId); }
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		TalkingDataGA.Record("OnChargeRequest " + orderId + " " + iapId + " " + currencyAmount);
	}

	public static void OnChargeSuccess(string orderId) { TalkingDataGA.Record("OnChargeSuccess " + orderId); }
	public static void OnReward(double virtualCurrencyAmount, string reason) { TalkingDataGA.Record("OnReward " + virtualCurrencyAmount + " " + reason); }
}
