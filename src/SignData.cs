/*
 * One sign-in record with a timestamp, and Days derived from it through TimeHelp.
 */
using System;

[Serializable]
public class SignData
{
    public int signTimeStampSecond;
    public int Days => TimeHelp.GetTimeSpanFrom1970Ticks(TimeHelp.GetDateTimeFrom1970Ticks(signTimeStampSecond)).Days;
}
