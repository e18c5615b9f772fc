/*
 * Wraps the ad SDK for the game. Init starts the SDK once on the UI root's canvas, and the banner
 * methods forward to the ad manager. Both PlayReward overloads show a rewarded ad when one is
 * ready, and otherwise call the UI's no-fill handler.
 */
using System;
using UnityEngine;

public class AdPlayManager : Singleton<AdPlayManager>
{
    private bool inited = false;
    public void Init() {
        if (inited) {
            return;
        }
        // The flag is set before the SDK call, so any later Init returns early even if the first
        // SDK call threw.
        inited = true;
        PSDK.Instance.Init(UIRoot.Instance.m_Canvas);
        
        DebugTools.LogNormal("Ad Init");
    }

    public void PlayBanner() {
        AdManager.Instance.ShowBannerAd(false);
        DebugTools.LogNormal("Show Banner");
    }

    public void HideBanner() {
        AdManager.Instance.HideBannerAd();
        DebugTools.LogNormal("Hide Banner");
    }

    public void PlayReward(Action<bool> callBack) {
        if (AdManager.Instance.IsRewardAdOk())
        {
            DebugTools.LogNormal("Play Reward AD");
            AdManager.Instance.ShowRewardAd(callBack, false);
        }
        else {
            UIRoot.Instance.NoAdFill();
        }
    }

    /// <summary>
    /// 入口广告器
    /// </summary>
    /// <param name="callBack"></param>
    public void PlayReward(Action callBack) {
        if (AdManager.Instance.IsRewardAdOk())
        {
            // Unlike the Action<bool> overload, the callback runs only when the ad reports true. A
            // false result is dropped without notice, and a null callback is skipped.
            AdManager.Instance.ShowRewardAd(flag => {
                if (flag)
                {
                    if (callBack != null) {
                        DebugTools.LogNormal("Play Reward AD");
                        callBack();
                    }
                }
            }, false);
        }
        else {
            UIRoot.Instance.NoAdFill();
        }
    }
}
