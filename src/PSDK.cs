using UnityEngine;

/// <summary>
/// 广告SDK入口：初始化头条广告(TTAdsMgr)与UnityAds(UnityAdMgr)
/// </summary>
public class PSDK : Singleton<PSDK>
{
    /// <summary>
    /// 渠道名，各广告管理器按它读取渠道的广告配置
    /// </summary>
    public static string ChannelName
    {
        get { return ChannelString.GetChannelID().ToString(); }
    }

    /// <summary>
    /// Call once (AdPlayManager guards it). TTAdsMgr's object is named "TTAdsMgr", the receiver
    /// of the ad SDK's callbacks. Both ad SDKs draw over the whole screen, so the canvas is not
    /// needed by them.
    /// </summary>
    public void Init(Canvas canvas)
    {
        TTAdsMgr.Create();
        UnityAdMgr.Create();
    }
}
