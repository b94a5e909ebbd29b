// Stands in for the TalkingData analytics SDK: the members the game calls. Each event is written
// to the log and kept in Events, in order, for a test to read.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
    public static readonly List<string> Events = new List<string>();

    internal static void Record(string e)
    {
        Events.Add(e);
        Debug.Log("[analytics] " + e);
    }

    public static void OnStart(string appId, string channelId) => Record("OnStart " + appId + " " + channelId);
    public static void OnEnd() => Record("OnEnd");
    public static string GetDeviceId() => SystemInfo.deviceUniqueIdentifier;
}

public class TDGAAccount
{
    readonly string accountId_;
    TDGAAccount(string accountId) { accountId_ = accountId; }

    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Record("SetAccount " + accountId);
        return new TDGAAccount(accountId);
    }

    public void SetLevel(int level) => TalkingDataGA.Record("SetLevel " + accountId_ + " " + level);
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) =>
        TalkingDataGA.Record("OnPurchase " + item + " " + itemNumber + " " + priceInVirtualCurrency);
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) => TalkingDataGA.Record("OnBegin " + missionId);
    public static void OnCompleted(string missionId) => TalkingDataGA.Record("OnCompleted " + missionId);
    public static void OnFailed(string missionId, string cause) => TalkingDataGA.Record("OnFailed " + missionId + " " + cause);
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType,
        double virtualCurrencyAmount, string paymentType) =>
        TalkingDataGA.Record("OnChargeRequest " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
    public static void OnChargeSuccess(string orderId) => TalkingDataGA.Record("OnChargeSuccess " + orderId);
    public static void OnReward(double virtualCurrencyAmount, string reason) => TalkingDataGA.Record("OnReward " + virtualCurrencyAmount + " " + reason);
}
