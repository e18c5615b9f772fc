// Stand-in for the TalkingData game analytics SDK: every event it is sent is printed as one line
// "TalkingData <event> <params>".
using System;
using System.Collections.Generic;
using System.Linq;

public enum AccountType
{
    ANONYMOUS
}

public static class TalkingDataGA
{
    /// <summary>
    /// Each call here only prints a line and nothing leaves the machine, whereas the real SDK sends
    /// these events to its service.
    /// </summary>
    public static void OnStart(string appID, string channelId)
    {
        Print("OnStart", appID, channelId);
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        string values = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
        Print("OnEvent", actionId, "{" + values + "}");
    }

    public static string GetDeviceId()
    {
        // This is a fixed id, the same on every machine, unlike the SDK, which returns an id for
        // the device.
        return "standin-device-id";
    }

    internal static void Print(string name, params object[] values)
    {
        Console.WriteLine("TalkingData " + name + " " + string.Join(" ", values));
    }
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Print("SetAccount", accountId);
        return new TDGAAccount();
    }

    public void SetAccountType(AccountType type)
    {
        TalkingDataGA.Print("SetAccountType", type);
    }

    public void SetLevel(int level)
    {
        TalkingDataGA.Print("SetLevel", level);
    }

    public void SetGameServer(string gameServer)
    {
        TalkingDataGA.Print("SetGameServer", gameServer);
    }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        TalkingDataGA.Print("MissionBegin", missionId);
    }

    public static void OnCompleted(string missionId)
    {
        TalkingDataGA.Print("MissionCompleted", missionId);
    }

    public static void OnFailed(string missionId, string failedCause)
    {
        TalkingDataGA.Print("MissionFailed", missionId, failedCause);
    }
}
