/*
 * Sets up Unity Ads through the Advertisement API and a listener, and exposes static calls to show
 * interstitial and rewarded ads. Create builds a persistent object, stores it in Instance and runs
 * Init. Init reads the ad ID from the UnityAdAsset resource and registers this object as the
 * listener before initialising. ShowRewardAd stores the callback that OnUnityAdsDidFinish later
 * invokes with the outcome of the rewarded placement.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;






public class UnityAdMgr : MonoBehaviour, IUnityAdsListener
{
    /// <summary>
    /// Placement ID used for every rewarded call and for matching finish events; it must match a
    /// placement defined for the game in Unity Ads.
    /// </summary>
    public static readonly string UnityRewardPlaceId = "rewardedVideo";

    public static UnityAdMgr Instance;

    public static Action<bool> OnAdRewarded;

    public static void Create()
    {
        GameObject gameObject = new GameObject("UnityAdMgr");
        Instance = gameObject.AddComponent<UnityAdMgr>();
        DontDestroyOnLoad(gameObject);
        Instance.Init();
    }

    private void Init()
    {
        var Channel = PSDK.ChannelName;

        // Unlike TTAdsMgr, the asset name has no channel prefix; Channel only appears in the
        // warning text.
        var AssetName = "UnityAdAsset";
        var config = Resources.Load<UnityAdsConfig>(AssetName);

        if (null == config)
        {
            Debug.LogWarning($"=======没找到[ {Channel} ]渠道对应的广告配置文件[ {AssetName}]=========");
            return;
        }

        // Surrounding whitespace is removed first, so an ID made only of spaces counts as empty
        // and skips initialisation.
        string adId = config.AdId.Trim();

        if (Advertisement.isSupported && !string.IsNullOrEmpty(adId))
        {
            // The listener is registered before Initialize, so events raised once initialisation
            // starts already reach it.
            Advertisement.AddListener(this);
            Advertisement.Initialize(adId);
            // This log only means Initialize was called; it does not wait for the SDK to finish.
            Debug.Log("UnityAd 初始化成功");
        }
        else
        {
            Debug.Log("UnityAd 初始化失败");
        }
    }

    /// <summary>
    /// 插屏广告播放
    /// </summary>
    public static void ShowInterstitialAd()
    {
        // IsReady() with no argument checks the default placement; if that is not ready, the call
        // does nothing.
        if (Advertisement.IsReady())
            Advertisement.Show();
    }

    /// <summary>
    /// 激励广告播放
    /// </summary>
    public static void ShowRewardAd(Action<bool> onAdRewarded)
    {
        OnAdRewarded = onAdRewarded;
        // If the rewarded placement is not ready, nothing is shown and the stored callback is not
        // called for this request.
        if (Advertisement.IsReady(UnityRewardPlaceId))
            Advertisement.Show(UnityRewardPlaceId);
    }

    /// <summary>
    /// 返回激励广告加载是否完成
    /// </summary>
    public static bool IsRewardAdLoadReady()
    {
        if (Advertisement.IsReady(UnityRewardPlaceId))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 返回插屏广告加载是否完成
    /// </summary>
    public static bool IsInterstitialLoadReady()
    {
        if (Advertisement.IsReady())
        {
            return true;
        }
        return false;
    }

    void IUnityAdsListener.OnUnityAdsDidError(string message)
    {
    }

    void IUnityAdsListener.OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        // Only the rewarded placement is handled; ShowResult.Skipped matches no case, so a skipped
        // ad reports neither true nor false.
        if (placementId == UnityRewardPlaceId)
        {
            switch (showResult)
            {
                case ShowResult.Finished:
                    OnAdRewarded?.Invoke(true);
                    break;

                case ShowResult.Failed:
                    OnAdRewarded?.Invoke(false);
                    break;
            }
        }
    }

    void IUnityAdsListener.OnUnityAdsDidStart(string placementId)
    {
    }

    void IUnityAdsListener.OnUnityAdsReady(string placementId)
    {
    }
}
