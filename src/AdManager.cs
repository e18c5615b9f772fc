using System;

/// <summary>
/// 广告管理：激励广告取头条与UnityAds中已准备好的一方播放，横幅广告走头条
/// </summary>
public class AdManager : Singleton<AdManager>
{
    /// <summary>
    /// 是否有可播放的激励广告
    /// </summary>
    public bool IsRewardAdOk()
    {
        return TTAdsMgr.IsRewardAdLoadReady() || UnityAdMgr.IsRewardAdLoadReady();
    }

    /// <summary>
    /// 播放激励广告，结果(是否获得奖励)交给callback
    /// The TT ad plays when ready, else Unity Ads; with none ready the callback gets false at once.
    /// </summary>
    public void ShowRewardAd(Action<bool> callback, bool b)
    {
        if (TTAdsMgr.IsRewardAdLoadReady())
        {
            TTAdsMgr.ShowRewardAd(callback);
        }
        else if (UnityAdMgr.IsRewardAdLoadReady())
        {
            UnityAdMgr.ShowRewardAd(callback);
        }
        else if (callback != null)
        {
            callback(false);
        }
    }

    /// <summary>
    /// 显示横幅(头条)，横幅加载完成后才显示
    /// </summary>
    public void ShowBannerAd(bool b)
    {
        if (TTAdsMgr.IsBannerLoadReady())
        {
            TTAdsMgr.ShowBannerAd();
        }
    }

    public void HideBannerAd()
    {
        TTAdsMgr.HideBannerAd();
    }
}
