using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The daily sign-in and the version check (through the start program and the stand-in server), the
/// streak rules of SignDataRecord, and the time sync and data requests in this process. In the engine
/// collection: the data folders are prepared through the game's own saves in this process.
/// </summary>
[Collection("engine")]
public class SignAndVersionTests
{
    const int Day = 86400;
    const string OpenMap = "step 8\ntap 568 320\nstep 3";

    /// <summary>A data folder whose first map open (which runs the level guide) is done, so the next one is normal.</summary>
    static string FolderAfterFirstMapOpen()
    {
        string folder = StartProgram.NewDataFolder();
        StartProgram.Run(folder, null, OpenMap + "\nkey KeypadEnter\nstep 1");
        return folder;
    }

    /// <summary>Writes a sign-in record into the folder with the game's own save.</summary>
    static void SaveSignRecord(string folder, params int[] stamps)
    {
        string previous = Application.persistentDataPath;
        Application.persistentDataPath = folder;
        try
        {
            LocalDataManager.Save(Record(stamps));
        }
        finally
        {
            Application.persistentDataPath = previous;
        }
    }

    static SignDataRecord Record(params int[] stamps)
    {
        SignDataRecord record = new SignDataRecord();
        foreach (int stamp in stamps)
        {
            record.signData.Add(new SignData { signTimeStampSecond = stamp });
        }
        record.Init();
        return record;
    }

    static int UnixNow()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>The lines of one day item of Pop_Sign in a screen print.</summary>
    static string DayItem(string screen, int day)
    {
        int start = screen.IndexOf("Day" + day + "\n");
        int end = screen.IndexOf(day < 7 ? "Day" + (day + 1) + "\n" : "Btn_Sign", start);
        return screen.Substring(start, end - start);
    }

    [Fact]
    public void SignPopContinuesYesterdaysStreakAdSignGrantsDoubleAndSecondSignIsRefused()
    {
        string folder = FolderAfterFirstMapOpen();
        SaveSignRecord(folder, UnixNow() - Day);

        string output = StartProgram.Run(folder, null, OpenMap + "\nscreen\nclick Pop_Sign/Btn_DoubleSign\nstep 1\nscreen\nclick Pop_Sign/Btn_Sign\nstep 0.2\nscreen");

        string open = StartProgram.Screen(output, 0);
        Assert.Contains("HeartPoint text \"10\"", open);
        Assert.Contains("gain", DayItem(open, 1));
        Assert.Contains("currentRect", DayItem(open, 2));
        Assert.Contains("Value text \"+5\"", DayItem(open, 6));
        Assert.Contains("Value text \"+10\"", DayItem(open, 7));

        // The day-2 bonus of 5, doubled by the ad; the pop stays up for a second.
        string signed = StartProgram.Screen(output, 1);
        Assert.Contains("HeartPoint text \"20\"", signed);
        Assert.Contains("gain", DayItem(signed, 2));

        // A second sign the same day grants nothing and closes the pop at once.
        string refused = StartProgram.Screen(output, 2);
        Assert.Contains("HeartPoint text \"20\"", refused);
        Assert.DoesNotContain("Pop_Sign", refused);
        // The stand-in server replies the game's own version.
        Assert.DoesNotContain("Pop_NewVersion", refused);
    }

    [Fact]
    public void StreakCountsBackOverConsecutiveDaysUntilAGap()
    {
        int now = TimeHelp.NowTimeStampTicks;
        SignDataRecord record = Record(now - Day, now - 5 * Day, now - 2 * Day, now - 3 * Day);
        Assert.Equal(3, record.GetCotinuesDay(true));
    }

    [Fact]
    public void MissedDayStartsStreakAgain()
    {
        int now = TimeHelp.NowTimeStampTicks;
        SignDataRecord record = Record(now - 3 * Day, now - 2 * Day);
        Assert.Equal(0, record.GetCotinuesDay(true));
        Assert.Equal(2, record.GetCotinuesDay(false));
    }

    [Fact]
    public void TimeSyncEndsWhenEveryServiceFailsAndALaterSyncCountsFromItsOwnMoment()
    {
        string[] services = { "time-server.example/time.php", "api.m.taobao.com/rest/api3.do", "www.time.ac.cn/timeflash.asp" };
        foreach (string service in services)
        {
            string reply = Path.Combine(GameFixture.ServerRoot, service);
            Directory.CreateDirectory(Path.GetDirectoryName(reply));
            File.WriteAllText(reply, "busy");
        }
        GameDataManager.IsServerTimeSynced = false;
        TimeHelp.Instance.SyncServerTime();
        Player.Step(10f);
        Assert.False(GameDataManager.IsServerTimeSynced);
        Assert.False(TimeHelp.Instance.InSynchronous);

        foreach (string service in services)
        {
            File.Delete(Path.Combine(GameFixture.ServerRoot, service));
        }
        TimeHelp.Instance.SyncServerTime();
        Player.Step(0.5f);
        Assert.True(GameDataManager.IsServerTimeSynced);
        // The ten seconds before the sync are not added to the server's time.
        Assert.InRange(TimeHelp.NowTimeStampTicks - UnixNow(), -2, 2);
    }

    [Fact]
    public void HigherServerVersionOpensNewVersionPopAndDownloadOpensItsUrl()
    {
        string folder = FolderAfterFirstMapOpen();
        SaveSignRecord(folder, UnixNow());
        string root = StartProgram.NewDataFolder();
        string reply = Path.Combine(root, "www.updates.example/api/teacher_getversion_fenrovio.php");
        Directory.CreateDirectory(Path.GetDirectoryName(reply));
        File.WriteAllText(reply, "{\"update\":true,\"version\":1.1,\"title\":\"Version 1.1\",\"content\":\"New levels\",\"url\":\"https://example.com/game/v1.1\"}");

        string output = StartProgram.Run(folder, root, OpenMap + "\nscreen\nclick Pop_NewVersion/Btn_Download\nstep 1");

        string screen = StartProgram.Screen(output, 0);
        Assert.Contains("Topic text \"Version 1.1\"", screen);
        Assert.Contains("Content text \"New levels\"", screen);
        Assert.Contains("OpenURL https://example.com/game/v1.1", output);
    }

    [Fact]
    public void RequestRetriesOnceWhileServerFailsThenDecodesBase64Json()
    {
        int calls = 0;
        GetVersionInfo last = null;
        HttpRequestManager.Instance.Request<GetVersionInfo>("http://www.data.example/info", info => { calls++; last = info; });
        Player.Step(1f);
        Assert.Equal(2, calls);
        Assert.Equal("", last.title);

        string reply = Path.Combine(GameFixture.ServerRoot, "www.data.example/info");
        Directory.CreateDirectory(Path.GetDirectoryName(reply));
        File.WriteAllText(reply, Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("{\"update\":true,\"version\":2.5,\"title\":\"新版本\"}")));
        HttpRequestManager.Instance.Request<GetVersionInfo>("http://www.data.example/info", info => { calls++; last = info; });
        Player.Step(0.2f);
        Assert.Equal(3, calls);
        Assert.Equal("新版本", last.title);
        Assert.Equal(2.5f, last.version);
    }
}
