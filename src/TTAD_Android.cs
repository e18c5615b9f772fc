/*
 * Bridges ad calls to a Java class through AndroidJavaClass.CallStatic, using one static handle
 * that all methods share. The static constructor creates that handle. Every method first checks
 * Application.platform and returns early when not running on Android; readiness queries return
 * false in that case. The editor and other platforms therefore never touch Java. On Android each
 * call goes straight to a Java static method by name, and initTTArg passes the current activity
 * and the ID strings to the Java init.
 */
using System.Collections.Concurrent;
using UnityEngine;

public class TTAD_Android : MonoBehaviour
{

    /// <summary>
    /// Assigned only on Android by the static constructor; elsewhere it stays null, and the
    /// platform guard at the top of every method keeps it from being used.
    /// </summary>
    private static AndroidJavaClass androidCall;
    /// <summary>
    /// Runs once, before the first static member is used; off Android it returns without creating
    /// the handle.
    /// </summary>
    static TTAD_Android()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        AndroidJavaObject currentActivity = AndroidJavaClassMgr.Instance.GetCurrentActivity();
        androidCall = new AndroidJavaClass("com.norvario.toutiaoad.TT_AD");

    }


    /// <summary>
    /// Passes the activity plus seven strings to Java init in a fixed order: app ID, banner, cube,
    /// interstitial, full-screen video, reward, app name; there is no slot for a second
    /// interstitial ID.
    /// </summary>
    public static void initTTArg(string APP_ID, string BannerCodeID, string CubeCodeID, string InterteristalCodeID, string FullScreenVideoCodeID, string RewardVideoCodeID, string APP_Name)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // The activity is fetched on each call rather than cached, so the one current at init time
        // is passed.
        AndroidJavaObject currentActivity = AndroidJavaClassMgr.Instance.GetCurrentActivity();
        androidCall.CallStatic("init", currentActivity, APP_ID, BannerCodeID, CubeCodeID, InterteristalCodeID, FullScreenVideoCodeID, RewardVideoCodeID, APP_Name);

    }
    /// <summary>
    /// 激励广告加载
    /// </summary>
    public static void LoadRewardAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
    }

    public static void ShowRewardAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        AndroidJavaObject currentActivity = AndroidJavaClassMgr.Instance.GetCurrentActivity();
       
        // Java method names are case-sensitive strings that differ from the C# names
        // (showRewardAd, IsRewardAdReady), so a mismatch on either side fails at runtime, not at
        // compile time.
        androidCall.CallStatic("showRewardAd");

    }
    /// <summary>
    /// 激励广告加载
    /// </summary>
    /// <returns></returns>
    public static bool IsRewardAdLoadReady()
    {
        // Starts false so the non-Android early return reports the ad as not ready.
        bool isloadcomplate = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isloadcomplate;
        }
        // CallStatic<bool> converts the Java boolean result; a missing Java method makes this call
        // throw instead of returning false.
        isloadcomplate = androidCall.CallStatic<bool>("IsRewardAdReady");

        return isloadcomplate;
    }

    /// <summary>
    /// 横幅广告加载
    /// </summary>
    public static void LoadBannerAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
    }

    public static void ShowBannerAd()
    {

        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        

        androidCall.CallStatic("showBannerAd");
    }

    /// <summary>
    /// 隐藏横幅
    /// </summary>
    public static void HideBannerAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
       

        androidCall.CallStatic("hideBannerAd");
    }

    /// <summary>
    /// 插屏广告加载
    /// </summary>
    public static void LoadInterteristalAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
    }

    public static void ShowIntertertalAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
       
        // The string keeps the Java spelling showInterteristalAd, which differs from this C#
        // method name; it must match the Java method exactly.
        androidCall.CallStatic("showInterteristalAd");
    }

    public static void ShowIntertertalAd2()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        
        // Second interstitial slot, whose readiness is checked by IsInterstitialLoadReady2.
        androidCall.CallStatic("showInterteristalAd2");

    }

    public static void showFullScreenVideoAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        
        androidCall.CallStatic("showFullScreenVideoAd");
    }


    /// <summary>
    /// 方形广告加载
    /// </summary>
    public static void LoadCubeAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
    }

    public static void ShowCubeAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
       
        androidCall.CallStatic("showCubeAd");
    }

    public static void HideCubeAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        // Nothing on the C# side tracks whether the cube ad is showing; hide is forwarded
        // regardless.
        androidCall.CallStatic("hideCubeAd");
    }

    public static bool IsBannerLoadReady()
    {
        bool isloadcomplate = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isloadcomplate;
        }
        isloadcomplate = androidCall.CallStatic<bool>("IsBannerLoadReady");
        return isloadcomplate;

    }

    public static bool IsInterstitialLoadReady()
    {
        bool isloadcomplate = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isloadcomplate;
        }
        isloadcomplate = androidCall.CallStatic<bool>("IsInterstitialLoadReady");
        return isloadcomplate;
    }
    public static bool IsInterstitialLoadReady2()
    {
        bool isloadcomplate = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isloadcomplate;
        }
        isloadcomplate = androidCall.CallStatic<bool>("IsInterstitialLoadReady2");
        return isloadcomplate;

    }
    public static bool IsFullScreenVideoAdReady()
    {
        bool isloadcomplate = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isloadcomplate;
        }
        isloadcomplate = androidCall.CallStatic<bool>("IsFullScreenVideoAdReady");

        return isloadcomplate;
    }
    public static bool IsCubeAdLoadReady()
    {
        bool isloadcomplate = false;
        if (Application.platform != RuntimePlatform.Android)
        {
            return isloadcomplate;
        }
        isloadcomplate = androidCall.CallStatic<bool>("IsCubeAdLoadReady");
        return isloadcomplate;
    }

}
