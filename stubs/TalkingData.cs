// Stand-in for the TalkingData analytics service (TalkingDataGA and friends): each call prints what
// it would report.
using System;
using System.Collections.Generic;

public enum AccountType { ANONYMOUS }

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId) { Console.WriteLine("TalkingData OnStart " + appId + " " + channelId); }

    /// <summary>
    /// In this stub this is the machine name, not the device ID that TalkingData gives.
    /// </summary>
    public static string GetDeviceId() { return Environment.MachineName; }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Console.WriteLine("TalkingData OnEvent " + actionId + " " + string.Join(",", parameters));
    }
}

public class TDGAAccount
{
    private readonly string m_AccountId;

    private TDGAAccount(string accountId) { m_AccountId = accountId; }

    public static TDGAAccount SetAccount(string accountId)
    {
        Console.WriteLine("TalkingData SetAccount " + accountId);
        return new TDGAAccount(accountId);
    }

    public void SetAccountType(AccountType type) { Console.WriteLine("TalkingData SetAccountType " + m_AccountId + " " + type); }

    public void SetGameServer(string gameServer) { Console.WriteLine("TalkingData SetGameServer " + m_AccountId + " " + gameServer); }

    public void SetLevel(int level) { Console.WriteLine("TalkingData SetLevel " + m_AccountId + " " + level); }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) { Console.WriteLine("TalkingData Mission OnBegin " + missionId); }

    public static void OnCompleted(string missionId) { Console.WriteLine("TalkingData Mission OnCompleted " + missionId); }

    public static void OnFailed(string missionId, string cause) { Console.WriteLine("TalkingData Mission OnFailed " + missionId + " " + cause); }
}

public static class TDGAVirtualCurrency
{
    public static void OnReward(double virtualCurrencyAmount, string reason) { Console.WriteLine("TalkingData OnReward " + virtualCurrencyAmount + " " + reason); }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        Console.WriteLine("TalkingData OnPurchase " + item + " " + itemNumber + " " + priceInVirtualCurrency);
    }
}
