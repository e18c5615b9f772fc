/*
 * Tracks a once-per-day sign-in through a lazily created singleton that wraps a loaded
 * SignDataRecord. Init must run first, because every other method reads signRecord. Days are
 * compared as whole days since 1970, taken from TimeHelp.NowDateTime.
 */
using System;
using UnityEngine;

public class SignManager
{
    static SignManager _Instance;
    public static SignManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new SignManager();
            }
            return _Instance;
        }
    }

    SignDataRecord signRecord;

    public void Init()
    {
        signRecord = SignDataRecord.Load();
    }

    public bool CanSign()
    {
        // Signing is refused until GameDataManager reports that server time is synced.
        if (!GameDataManager.IsServerTimeSynced)
        {
            DebugTools.LogWithClass<SignManager>("Has not sync server time now ,cant sign");
            return false;
        }

        return !HasSign();
    }

    public bool HasSign()
    {
        TimeSpan curTimeSpan = TimeHelp.GetTimeSpanFrom1970Ticks(TimeHelp.NowDateTime);

        int lastDay = signRecord.GetLastSignStampDay();
        // A match with the stored day means today is already signed.
        if (curTimeSpan.Days == lastDay)
        {
            return true;
        }

        return false;
    }

    public bool TrySign()
    {
        TimeSpan curTimeSpan = TimeHelp.GetTimeSpanFrom1970Ticks(TimeHelp.NowDateTime);

        int lastDay = signRecord.GetLastSignStampDay();
        // Only a later day signs. The same day returns false quietly, and an earlier day is logged
        // as an error.
        if (curTimeSpan.Days > lastDay)
        {
            SignNow();

            return true;
        }
        else if(curTimeSpan.Days != lastDay)
        {
            DebugTools.LogWithClass<SignManager>(string.Format("error : now sign day {0} < last sign day {1}",curTimeSpan.Days,lastDay));
        }

        return false;
    }

    private void SignNow()
    {
        signRecord.AddSignDataNow();
    }

    /// <summary>
    /// 获取七日签到的序号
    /// </summary>
    public int Get7DayContinue()
    {
        //获取连续签到天数
        int sum = signRecord.GetCotinuesDay(true);

        // Maps the count into 0..6. For example, 9 days gives 2, and 14 days gives 0.
        int key = sum % 7;

        DebugTools.LogWithClass<SignManager>(string.Format("total Continue Day:{0},cur 7day order:{1}",sum, key));

        return key;
    }
}
