/*
 * Static facade that forwards each ad call one-to-one to TTAD_Android and adds no logic of its
 * own; TTAdsMgr calls through it. Because TTAD_Android returns early off Android, every call here
 * does nothing on other platforms, and every readiness query yields false there.
 */
using UnityEngine;

public class TTAD : MonoBehaviour
{
    public static void init(string APP_ID, string BannerCodeID, string CubeCodeID, string InterteristalCodeID, string FullScreenVideoCodeID, string RewardVideoCodeID, string APP_Name)
    {
        // Argument order must match TTAD_Android.initTTArg, which passes the strings in the same
        // positions to the Java init; swapping two IDs still compiles but sends them to the wrong
        // placements.
        TTAD_Android.initTTArg(APP_ID, BannerCodeID, CubeCodeID, InterteristalCodeID, FullScreenVideoCodeID, RewardVideoCodeID, APP_Name);
    }

    //-----------------------------广告接口------------------------------
    public static void LoadRewardAd()
    {
        TTAD_Android.LoadRewardAd();

    }

    public static void ShowRewardAd()
    {
        // Readiness is not checked here; IsRewardAdLoadReady is the separate query for that.
        TTAD_Android.ShowRewardAd();

    }
    /// <summary>
    /// 激励广告加载
    /// </summary>
    /// <returns></returns>
    public static bool IsRewardAdLoadReady()
    {
        return TTAD_Android.IsRewardAdLoadReady();
    }
    /// <summary>
    /// 横幅广告加载
    /// </summary>
    public static void LoadBannerAd()
    {

        TTAD_Android.LoadBannerAd();
    }

    public static void ShowBannerAd()
    {
        TTAD_Android.ShowBannerAd();
    }

    /// <summary>
    /// 隐藏横幅
    /// </summary>
    public static void HideBannerAd()
    {
        TTAD_Android.HideBannerAd();
    }

    /// <summary>
    /// 插屏广告加载
    /// </summary>
    public static void LoadInterteristalAd()
    {

        TTAD_Android.LoadInterteristalAd();
    }

    public static void ShowIntertertalAd()
    {
        TTAD_Android.ShowIntertertalAd();
    }

    public static void ShowIntertertalAd2()
    {
        // Second interstitial placement; its readiness is queried with IsInterstitialLoadReady2,
        // not IsInterstitialLoadReady.
        TTAD_Android.ShowIntertertalAd2();
    }

    public static void ShowFullScreenVideoAd()
    {
        // The callee here starts with a lowercase s, unlike the other Show methods it sits beside.
        TTAD_Android.showFullScreenVideoAd();
    }


    /// <summary>
    /// 方形广告加载
    /// </summary>
    public static void LoadCubeAd()
    {

        TTAD_Android.LoadCubeAd();
    }

    public static void ShowCubeAd()
    {
        TTAD_Android.ShowCubeAd();
    }

    public static void HideCubeAd()
    {
        TTAD_Android.HideCubeAd();
    }

    public static bool IsBannerLoadReady() {

        // Each readiness query returns whatever the Java side reports at call time; nothing is
        // cached, so two calls can differ.
        return TTAD_Android.IsBannerLoadReady();    
    }

  public static bool IsInterstitialLoadReady()
    {

       return TTAD_Android.IsInterstitialLoadReady();

    }
    public static bool IsInterstitialLoadReady2()
    {

        return TTAD_Android.IsInterstitialLoadReady2();
    }
    public static bool IsFullScreenVideoAdReady()
    {

        return TTAD_Android.IsFullScreenVideoAdReady();
    }
    public static bool IsCubeAdLoadReady() {

        return TTAD_Android.IsCubeAdLoadReady();
    }




}
