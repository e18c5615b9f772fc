/// <summary>
/// Sound IDs: 2D effects use 10001 to 10009 and background music uses 20001 to 20003. The two
/// countdown sounds sit outside the 2D region, yet they keep 10000-range values.
/// </summary>
public enum SoundName
{
    #region 2D音频表 10000 - 19999
    click = 10001,
    educate = 10002,
    educate_fail = 10003,
    educate_suc = 10004,
    error = 10005,
    right = 10006,
    win_01 = 10007,
    #endregion

    countdown_second = 10008,               //CountDown_Second - 倒计时每秒播放的声音
    countdown_start = 10009,                //CountDown_Start - 倒计时开始(倒数第5秒)时播放的声音  

    #region BGM（背景音乐） gameplay表 20001 - 29999

    bgm_level = 20001,
    bgm_start = 20002,
    bgm_educate = 20003
    #endregion
}
