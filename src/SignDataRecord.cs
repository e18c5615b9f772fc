/*
 * Saves a list of sign-in records through LocalDataManager and counts the streak of sign-ins on
 * consecutive days. Load sorts the records by timestamp so the last entry is the most recent.
 * AddSignDataNow appends the current time and saves at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class SignDataRecord
{
    public List<SignData> signData = new List<SignData>();

    public SignDataRecord()
    {

    }

    public static SignDataRecord Load()
    {
        var data = LocalDataManager.Load<SignDataRecord>();
        data.Init();
        return data;
    }

    void Save()
    {
        LocalDataManager.Save(this);
    }

    public void Init()
    {
        this.signData = this.signData.OrderBy(x => x.signTimeStampSecond).ToList();
    }

    /// <summary>
    /// 上次签到时间昨日以来多久
    /// </summary>
    public int GetLastSignStampDay()
    {
        // Returns -1 when there are no sign-ins.
        if (signData.Count == 0)
            return -1;

        return TimeHelp.GetTimeSpanFrom1970Ticks(TimeHelp.GetDateTimeFrom1970Ticks(signData.Last().signTimeStampSecond)).Days;
    }

    /// <summary>
    /// 获取连续登陆天数
    /// </summary>
    public int GetCotinuesDay(bool checkLastDayContinue)
    {
        if (signData.Count == 0)
            return 0;

        int nowDay = signData.Last().Days;
        if (checkLastDayContinue)
        {
            // With the check on, a last sign-in more than one day before today gives 0.
            if ((TimeHelp.GetTimeSpanFrom1970Ticks().Days - nowDay) > 1)
                return 0;
        }

        int continueNum = 1;
        // Walks backwards and keeps counting while each earlier record falls exactly one day
        // before the one after it; days 10, 11, 12 give 3, and days 10, 12 give 1.
        for (int i = 0, count = signData.Count; i < count; i++)
        {
            int lastIndex = count - 2 - i;
            if (lastIndex < 0)
                break;

            SignData lastData = signData[lastIndex];
            if (lastData.Days != (nowDay - 1))
                break;

            nowDay = lastData.Days;
            continueNum++;
        }
        return continueNum;
    }

    public void AddSignDataNow()
    {
        signData.Add(new SignData()
        {
            signTimeStampSecond = TimeHelp.NowTimeStampTicks
        });

        Save();
    }
}
