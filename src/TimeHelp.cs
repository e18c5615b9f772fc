/*
 * Keeps an estimate of the current Unix time in seconds. Init seeds it from the local clock, then
 * SyncServerTime starts one coroutine that waits for network access and requests every URL in
 * timeSyncUrls at once. The first body containing a ten-digit number sets ServerTime, records the
 * realtime of that moment, sets the shared synced flag, saves the value to the game settings and
 * removes the remaining requests. NowTimeStampTicks then adds elapsed real time to that snapshot,
 * and the static helpers convert between DateTime, millisecond stamps and second counts using a
 * local-time 1970 epoch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;



public class TimeHelp
{
    private string[] timeSyncUrls = new string[] {
        "http://time-server.example/time.php",
        "http://api.m.taobao.com/rest/api3.do?api=mtop.common.getTimestamp",
        "http://www.time.ac.cn/timeflash.asp?user=flash",
        "https://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=2"
    };
    /// <summary>
    /// Unix seconds captured at the last sync or local seed, paired with the realtimeSinceStartup
    /// value at capture.
    /// </summary>
    int ServerTime;
    float ServerTimeRealtime;
    int RequestsLeft;
    #region 静态属性
    public static bool NetVisible { get { return Application.internetReachability != NetworkReachability.NotReachable; } }
    /// <summary>
    /// Example: ServerTime 1000000000 captured at realtime 20.0; at realtime 25.7 the elapsed 5.7 s
    /// truncates to 5, giving 1000000005.
    /// </summary>
    public static int NowTimeStampTicks { get { return (int)(Time.realtimeSinceStartup - Instance.ServerTimeRealtime) + Instance.ServerTime; } }//同步后经过的时间 + 当前值
    public static DateTime NowDateTime { get { return GetDateTimeFrom1970Ticks(NowTimeStampTicks); } }
    public static int NowLocalTimeStampTicks { get { return (int)(ConvertDateTimeToInt(DateTime.Now)/1000); } }
    #endregion
    #region 单例
    public static TimeHelp _Instance;
    public static TimeHelp Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new TimeHelp();
            }
            return _Instance;
        }
    }
    #endregion
    /// <summary>
    /// The flag lives in GameDataManager, so if it is already true, requests skip parsing and the
    /// sync wait ends at once.
    /// </summary>
    private bool isServerTimeSynced { get { return GameDataManager.IsServerTimeSynced; } set { GameDataManager.IsServerTimeSynced = value; } }
    public bool InSynchronous { get; private set; }
    /// <summary>
    /// 获取服务器时间
    /// </summary>
    public void Init()
    {
        // Seeding from the local clock lets NowTimeStampTicks return a usable value before any
        // response arrives.
        ServerTime = NowLocalTimeStampTicks;
        ServerTimeRealtime = Time.realtimeSinceStartup;
        SyncServerTime();
    }

    public void SyncServerTime()
    {
        if (InSynchronous)
        {
            return;
        }

        CoroutineManager.Instance.AddCoroutine("ServerTime", ISyncServerTime());
    }

    IEnumerator ISyncServerTime()
    {
        InSynchronous = true;
        while (!NetVisible)
        {
            yield return new WaitForSeconds(1f);
        }
        DebugTools.LogNormal("Now Start Sync Server Time");
        RequestsLeft = timeSyncUrls.Length;
        for (int i = 0, imax = timeSyncUrls.Length; i < imax; i++)
        {
            CoroutineManager.Instance.AddCoroutine("ServerTimeSync", ISyncServerTimeRequest(timeSyncUrls[i]));
        }
        // InSynchronous stays true until some request succeeds or every request has ended, and
        // SyncServerTime ignores calls until then.
        yield return new WaitUntil(delegate ()
        {
            return isServerTimeSynced || RequestsLeft == 0;
        });
        InSynchronous = false;
    }

    IEnumerator ISyncServerTimeRequest(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (!isServerTimeSynced && www.isDone)
        {
            string serverTimeText = www.text;
            DebugTools.LogNormal(string.Format("Get Server Time String {0}", www.text));
            if (!string.IsNullOrEmpty(serverTimeText))
            {
                // Takes the first run of ten digits in the body, so a 13-digit millisecond stamp
                // yields its leading ten digits, its seconds.
                Match m = Regex.Match(serverTimeText, @"[0-9]{10}");
                if (m.Success)
                {
                    string result = m.Value;
                    DebugTools.LogNormal(string.Format("Time Match {0}", result));
                    if (!isServerTimeSynced && int.TryParse(result, out ServerTime))
                    {
                        ServerTimeRealtime = Time.realtimeSinceStartup;
                        DebugTools.LogNormal(string.Format("Time Convert Suc {0}", ServerTime));
                        isServerTimeSynced = true;
                        ServerTimeBackUp();
                        //停止所有协程
                        CoroutineManager.Instance.RemoveCoroutine("ServerTimeSync");
                    }
                }
            }
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            DebugTools.LogNormal(string.Format("Get Server Fail, isDone:[{0}],Error:[{1}]", www.isDone, www.error));

        }
        www.Dispose();
        // Reached by every request not removed first, whether it succeeded or failed; after a
        // success the others are removed, so the count may stay above zero and the wait ends on
        // the synced flag instead.
        RequestsLeft--;

    }

    private String SpliitString(string text)
    {
        // Returns the first run of 13 or more digits, or an empty string when there is none.
        MatchCollection mc = (new Regex(@"[0-9]{13,}")).Matches(text);
        if (mc.Count == 0)
        {
            Debug.Log("time trans erro ");
            return "";
        }
        Debug.Log(mc[0].Value);
        return mc[0].Value;
    }
    /// <summary>
    /// 记录服务器时间到本地
    /// </summary>
    private void ServerTimeBackUp()
    {
        if (isServerTimeSynced)
        {
            DebugTools.LogNormal("Suc Sync Server Time", Color.red);
            Singleton<GameDataManager>.Instance.m_GameSettings.SetString(GameSettingType.ServerTime, ServerTime.ToString());
            Singleton<GameDataManager>.Instance.SaveSetting();
        }
    }
    /// <summary>
    /// 获取TimeStamp时间
    /// </summary>
    /// <param name="time"></param>
    public static string GetTimeStamp(DateTime time, int length = 13)
    {
        // ConvertDateTimeToInt gives milliseconds, so length 13 keeps a current stamp whole and a
        // shorter length keeps its leading digits; a length beyond the digit count makes Substring
        // throw.
        return ConvertDateTimeToInt(time).ToString().Substring(0, length);
    }
    /// <summary>
    /// DateTime时间格式转换为Unix时间戳格式
    /// </summary>
    /// <param name="time"> DateTime时间格式</param>
    /// <returns>Unix时间戳格式</returns>
    public static long ConvertDateTimeToInt(DateTime time)
    {
        // The epoch is shifted to local time so that a local DateTime such as DateTime.Now yields
        // UTC-based milliseconds.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
        long t = (time.Ticks - startTime.Ticks) / 10000;   //除10000调整为13位
        return t;
    }

    /// <summary>
    /// 时间戳转为C#格式时间
    /// </summary>
    /// <param name="timeStamp">Unix时间戳格式</param>
    /// <returns>C#格式时间</returns>
    public static DateTime ConvertStringToDateTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending four zeros multiplies a millisecond stamp by 10000 into 100 ns ticks, so
        // "1500" becomes 1.5 seconds; non-numeric text makes long.Parse throw.
        long lTime = long.Parse(timeStamp + "0000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }

    public static DateTime GetDateTimeFrom1970Ticks(long curSeconds)
    {
        return TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(curSeconds);
    }
    /// <summary>
    /// 根据参数获取时间戳
    /// </summary>
    /// <param name="dayFrom1970"></param>
    /// <returns></returns>
    public static TimeSpan GetTimeSpanFrom1970Ticks(DateTime dayFrom1970)
    {
        DateTime zeroTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        TimeSpan ts = dayFrom1970 - zeroTime;
        return ts;
    }
    public static TimeSpan GetTimeSpanFrom1970Ticks()
    {
        return GetTimeSpanFrom1970Ticks(NowDateTime);
    }
    /// <summary>
    /// 检查时间范围
    /// </summary>
    /// <param name="time">时间戳</param>
    /// <param name="interval">间隔</param>
    /// <returns></returns>
    public static bool IsTime(long time, double interval)
    {
        // time is in seconds and interval in minutes; with interval 5 the stamp must fall strictly
        // within five minutes either side of the synced now.
        DateTime timeNow = GetDateTimeFrom1970Ticks(time);
        DateTime timeNext = NowDateTime.AddMinutes(interval);
        DateTime timeBefore = NowDateTime.AddMinutes(interval * -1);

        if (timeNow > timeBefore && timeNow < timeNext)
            return true;
        else
            return false;
    }
    /// <summary>
    /// 是否这个时间戳的时间 
    /// </summary>
    /// <param name="time">时间戳</param>
    /// <returns></returns>
    public static bool IsTime(string time)
    {
        // Compares the first eight digits of 13-digit millisecond stamps, so any two moments in
        // the same 100-second block match.
        if (GetTimeStamp(NowDateTime, 8).Equals(time))
            return true;
        else
            return false;
    }



    public TimeHelp() { }
}
