/*
 * Creates a persistent manager object and initialises the ad bridge from a channel-specific config
 * asset. It then exposes static show, hide and readiness calls that forward to TTAD. Create must
 * run first: it sets Instance, and Init reads PSDK.ChannelName to choose the asset. ShowRewardAd
 * stores the caller's callback in a static field that RewardCallBack later invokes.
 * InterstitialClose invokes OnInterestitialClose, and InitCallBack sets IsInitOk.
 */
using UnityEngine;

public class TTAdsMgr :MonoBehaviour
{
    /// <summary>
    /// Set only by Create; calling Create twice builds a second persistent object and overwrites
    /// this reference while the first object stays alive.
    /// </summary>
    public static TTAdsMgr Instance;
    /// <summary>
    /// 激励广告回调
    /// </summary>
    public static System.Action<bool> OnAdRewarded;

    /// <summary>
    /// 插屏
    /// </summary>
    public System.Action OnInterestitialClose;

    /// <summary>
    /// 初始化是否成功
    /// </summary>
    public bool IsInitOk = false;

    public static void Create()
    {

        GameObject gameobj = new GameObject("TTAdsMgr");

        Instance = gameobj.AddComponent<TTAdsMgr>();

        // Keeps the manager alive across scene loads, so its callback methods outlive the scene
        // that created it.
        DontDestroyOnLoad(gameobj);

        Init();
    }

    private static void Init() {

        var Channel = PSDK.ChannelName;

        // Example: channel "abc" loads the asset named abc_TTAdAsset; a missing asset logs a
        // warning and returns, leaving TTAD uninitialised.
        var AssetName = $"{Channel}_TTAdAsset";
        var config = Resources.Load<TTAdConfig>(AssetName);

        if (null == config)
        {
            Debug.LogWarning($"=======没找到[ {Channel} ]渠道对应的广告配置文件[ {AssetName}]=========");
            return;
        }

        string APP_ID = config.AdAppId;
        string BannerCodeID = config.BannerCodeID;

        string CubeCodeID = config.CubeCodeID;

        string InterteristalCodeID = config.InterteristalCodeID;
        string FullScreenVideoCodeID = config.FullScreenVideoCodeID;
        string RewardVideoCodeID = config.RewardVideoCodeID;
        string SplashCodeID = config.SplashCodeID;
        string APP_Name = config.AppName;
        TTAD.init(APP_ID, BannerCodeID, CubeCodeID, InterteristalCodeID, FullScreenVideoCodeID, RewardVideoCodeID, APP_Name);

        // Both logs print all nine config values in field order: the first numbers them 1–9, the
        // second uses the Inspector labels in orange-red through DebugTools.
        Debug.Log($@"1-9
        ------------------------------------------
        1 = {config.AdAppId},
        2 = {config.BannerCodeID},
        3 = {config.CubeCodeID},
        4 = {config.InterteristalCodeID},
        5 = {config.InterteristalCodeID2},
        6 = {config.RewardVideoCodeID},
        7 = {config.SplashCodeID},
        8 = {config.FullScreenVideoCodeID},
        9 = {config.AppName}
        ------------------------------------------
        ");


        DebugTools.LogNormal(string.Format(@"Print ID
        ------------------------------------------
        广告AppID = {0},
        横幅bannerID = {1},
        方形广告ID = {2},
        插页ID_1 = {3},
        插页ID_2 = {4},
        激励ID = {5},
        开屏ID = {6},
        全屏视频ID = {7},
        游戏名称 = {8}
        ------------------------------------------
        ", config.AdAppId,
        config.BannerCodeID,
        config.CubeCodeID,
        config.InterteristalCodeID,
        config.InterteristalCodeID2,
        config.RewardVideoCodeID,
        config.SplashCodeID,
        config.FullScreenVideoCodeID,
        config.AppName),new Color(1, 0.2f, 0f));

    }
    /// <summary>
    /// 激励广告播放
    /// </summary>
    public static void ShowRewardAd(System.Action<bool> onAdRewarded)
    {
        // Stored before the show call and not cleared afterwards; because the field is static,
        // each call replaces the callback for every later reward.
        OnAdRewarded = onAdRewarded;
        TTAD.ShowRewardAd();

    }

    /// <summary>
    /// 返回激励广告加载是否完成
    /// </summary>
    public static bool IsRewardAdLoadReady() => TTAD.IsRewardAdLoadReady();

    /// <summary>
    /// 显示横幅
    /// </summary>
    public static void ShowBannerAd() => TTAD.ShowBannerAd();

    /// <summary>
    /// 隐藏横幅
    /// </summary>
    public static void HideBannerAd()
    {
        TTAD.HideBannerAd();
    }

    /// <summary>
    /// 展示插屏
    /// </summary>
    public static void ShowIntertertalAd() => TTAD.ShowIntertertalAd();

    /// <summary>
    /// 备用插屏
    /// </summary>
    public static void ShowIntertertalAd2()
    => TTAD.ShowIntertertalAd2();

    /// <summary>
    /// 展示全屏视频
    /// </summary>
    public static void ShowFullScreenVideoAd() => TTAD.ShowFullScreenVideoAd();



    /// <summary>
    /// 方形广告显示
    /// </summary>
    public static void ShowCubeAd()
    {

        TTAD.ShowCubeAd();
    }

    public static void HideCubeAd()
    {

        TTAD.HideCubeAd();
    }

    public static bool IsBannerLoadReady()
    {
        return TTAD.IsBannerLoadReady();
    }


    public static bool IsInterstitialLoadReady()
    {
        return TTAD.IsInterstitialLoadReady();
    }


    public static bool IsInterstitialLoadReady2()
    {
        return TTAD.IsInterstitialLoadReady2();
    }

    public static bool IsFullScreenVideoAdReady() => TTAD.IsFullScreenVideoAdReady();


    public static bool IsCubeAdLoadReady()
    {
        return TTAD.IsCubeAdLoadReady();
    }





    /// <summary>
    /// The string parameter is ignored by all three callback methods.
    /// </summary>
    void InterstitialClose(string str)
    {
        if (OnInterestitialClose != null)
            OnInterestitialClose();
    }
    void RewardCallBack(string flag)
    {

        // Always passes true; unlike UnityAdMgr, which passes false on a failed show, this path
        // has no failure value.
        if (OnAdRewarded != null)
            OnAdRewarded(true);
    }

    void InitCallBack(string str)
    {

        IsInitOk = true;
    }





}
