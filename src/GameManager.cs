using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 游戏入口。The first scene's object: Awake starts every manager in dependency order, and the
/// object then carries the managers that attach themselves to it.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    /// <summary>
    /// True only for a genuine build that can be checked as such.
    /// </summary>
    public static bool IsAppReliable
    {
        get { return Application.genuineCheckAvailable && Application.genuine; }
    }

    private GameStatistics _GameStatistics;
    private float _SecondTimer;

    /// <summary>
    /// Application.version read as a number, so "1.2" gives 1.2.
    /// </summary>
    public static float GetVersionCode()
    {
        return float.Parse(Application.version, CultureInfo.InvariantCulture);
    }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // Bundles are loaded synchronously, so the data and views below can be read at once.
        AssetBundleManager.Instance.Init();
        foreach (AssetBundleNames bundle in Enum.GetValues(typeof(AssetBundleNames)))
        {
            AssetBundleManager.Instance.LoadAssetBundle(bundle);
        }

        Singleton<GameDataManager>.Instance.Init();
        Singleton<MaterialManager>.Instance.Init();
        // Language texts sync as soon as their views are enabled, so the table is read first.
        LanguageManager.Instance.Init();

        // UIRoot.Awake sets UIRoot.Instance; its LogoTransition opens Window_Start when it ends.
        Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "UIRoot"));
        UIRoot.Instance.Init();

        PoolManager.Instace.Init();
        SoundManager.Instance.Init();
        TimeHelp.Instance.Init();
        SignManager.Instance.Init();
        MonoSingleton<GuideManager>.Instance.Init();
        WindowManager.Instance.Init();
        MonoSingleton<PopWindowManager>.Instance.Init();
        MonoSingleton<GameViewManager>.Instance.Init();
        Singleton<UrlManager>.Instance.Init();
        Singleton<AdPlayManager>.Instance.Init();
        _GameStatistics = new GameStatistics();
        _GameStatistics.Init();
        MonoSingleton<VersionUpdateManager>.Instance.Init();
    }

    private void Update()
    {
        _SecondTimer += Time.deltaTime;
        if (_SecondTimer >= 1f)
        {
            _SecondTimer -= 1f;
            EventCentre.Broadcast(GameEventType.PerSecond);
        }
    }

    private void OnApplicationPause(bool pause)
    {
        EventCentre.Broadcast(GameEventType.OnAppPause, new OnAppPauseArgs() { isPause = pause });
    }
}
