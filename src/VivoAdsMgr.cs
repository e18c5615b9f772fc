/*
 * Exposes the same static ad calls as TTAdsMgr, but its show and hide calls have no effect and its
 * readiness queries return false, so callers see every ad as unavailable. ShowRewardAd stores the
 * callback in a static field, which RewardCallBack invokes with true. InitCallBack sets IsInitOk.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class VIVOAdsMgr : MonoBehaviour
{

    static VIVOAdsMgr()
    {

    }

    private static VIVOAdsMgr m_Instance;

    public static VIVOAdsMgr Instance
    {
        get
        {
            // When no instance is set, the getter logs an error instead of throwing and still
            // returns null, so callers need their own null check.
            if(m_Instance == null)
            {
                Debug.LogError("VIVOAdsMgr is NULL");
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// 广告监听回调
    /// </summary>
    public static Action<bool> OnAdRewarded;

    /// <summary>
    /// 插屏
    /// </summary>
    public Action OnInterestitialClose;

    /// <summary>
    /// 初始化是否成功
    /// </summary>
    [HideInInspector]
    public bool IsInitOk = false;

    private static AndroidJavaClass androidCall;

    public static void Create()
    {


    }

    private static void Init()
    {



    }

    /// <summary>
    /// 激励广告播放
    /// </summary>
    public static void ShowRewardAd(Action<bool> onAdRewarded)
    {
        // Only stores the callback, replacing any earlier one; it is invoked later only through
        // RewardCallBack.
        OnAdRewarded = onAdRewarded;

    }

    /// <summary>
    /// 返回激励广告加载是否完成
    /// </summary>
    public static bool IsRewardAdLoadReady()
    {

        return false;
    }

    /// <summary>
    /// 显示横幅
    /// </summary>
    public static void ShowBannerAd()
    {

    }

    /// <summary>
    /// 隐藏横幅
    /// </summary>
    public static void HideBannerAd()
    {



    }

    /// <summary>
    /// 展示插屏
    /// </summary>
    public static void ShowIntertertalAd()
    {


    }

    /// <summary>
    /// 方形广告显示
    /// </summary>
    public static void ShowCubeAd()
    {


    }

    public static void HideCubeAd()
    {


    }

    public static bool IsBannerLoadReady()
    {

        return false;
    }

    public static bool IsInterstitialLoadReady()
    {

        return false;
    }

    public static bool IsFullScreenVideoAdReady() { return false; }

    public static bool IsCubeAdLoadReady()
    {

        return false;
    }

    public static void OnExit() { }


    /// <summary>
    /// The string argument is ignored; OnInterestitialClose is an instance field, so only a handler
    /// set on the receiving object runs.
    /// </summary>
    void InterstitialClose(string str)
    {
        if (OnInterestitialClose != null)
            OnInterestitialClose();
    }
    /// <summary>
    /// Passes true whenever called; no path here reports a failed reward.
    /// </summary>
    void RewardCallBack(string flag)
    {

        if (OnAdRewarded != null)
            OnAdRewarded(true);
    }

    void InitCallBack(string str)
    {

        IsInitOk = true;
    }


}
