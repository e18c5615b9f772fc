/*
 * A singleton ad manager with the same call surface as the other channel managers. Its show
 * methods store or do nothing, and every readiness query returns false. The static constructor
 * builds a persistent GameObject carrying this component the first time the class is touched. The
 * private callback methods invoke the actions stored on the instance or set IsInitOk.
 */
using System;
using UnityEngine;

public class OPPOAdsMgr : MonoBehaviour
{
    static OPPOAdsMgr()
    {
        // If creating the object throws a UnityException, m_Instance stays null and only a warning
        // is logged; Instance then logs again on each access and returns null.
        try
        {
            GameObject gameobj = new GameObject("OPPOAdsMgr");
            m_Instance = gameobj.AddComponent<OPPOAdsMgr>();
            DontDestroyOnLoad(gameobj);
        }
        catch (UnityException)
        {
            Debug.LogWarning("It looks like you have the OPPOAdsMgr on a GameObject in your scene. "
                + "Please remove the script from your scene.");
        }
    }

    private static OPPOAdsMgr m_Instance;

    public static OPPOAdsMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                Debug.LogWarning(" OPPOAdsMgr is NUll");
            }
            return m_Instance;
        }
    }

    public Action<bool> OnAdRewarded;
    public Action OnInterestitialClose;
    public bool IsInitOk = false;

    private static AndroidJavaClass androidCall;


    public void Init()
    {

    }

    public void RetryInitSdk() { }

    /// <summary>
    /// Only stores the callback, replacing any earlier one; it is invoked later from
    /// RewardCallBack, which passes true.
    /// </summary>
    public void ShowRewardAd(Action<bool> onAdRewarded)
    {
        OnAdRewarded = onAdRewarded;
    }
    /// <summary>
    /// 验证激励广告是否加载完毕
    /// </summary>
    public bool IsRewardAdLoadReady()
    {
        return false;
    }

    public void ShowBannerAd()
    {

    }

    public void HideBannerAd()
    {
    }

    public void ShowIntertertalAd() { }

    public void ShowCubeAd()
    {

        // Non-Android platforms return before touching the Java class.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        androidCall.CallStatic("showCubeAd");
    }

    public void HideCubeAd() { }

    public bool IsBannerLoadReady()
    {
        return false;
    }

    public bool IsInterstitialLoadReady()
    {
        return false;
    }
    public bool IsInterstitialLoadReady2()
    {
        return false;
    }

    public bool IsFullScreenVideoAdReady()
    {
        return false;
    }

    public bool IsCubeAdLoadReady()
    {
        return false;
    }

    public static void OnExit() { }

    /// <summary>
    /// The string parameter of InterstitialClose, RewardCallBack and InitCallBack is ignored by
    /// each of them.
    /// </summary>
    void InterstitialClose(string str)
    {
        if (OnInterestitialClose != null)
            OnInterestitialClose();
    }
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
