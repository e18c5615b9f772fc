/*
 * Loads asset bundles from a per-platform folder under streaming assets, then hands out assets and
 * scene loads from the bundles it holds. Init must run first, since it sets the folder path and
 * reads the manifest. Bundles enter the loaded dictionary in one of two ways: synchronously
 * through LoadAssetBundle, or through LoadAssetBundleAsync, which records a pending request that
 * Update moves into the loaded dictionary once finished. Asset and scene loads proceed only for
 * bundles already in that dictionary. The operation classes wrap Unity's requests as IEnumerator,
 * so a coroutine can yield on them until they are done, with an optional callback at completion.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

//加载ab抽象类达到解耦和效果
public abstract class LoadOperationBase : IEnumerator
{
    /// <summary>
    /// Current reports the request's progress, so each step of the iteration exposes a float
    /// between 0 and 1.
    /// </summary>
    public object Current { get { return GetPrograss(); } }

    /// <summary>
    /// Iteration continues while the load is unfinished, so a coroutine yielding this object waits
    /// until IsDown returns true.
    /// </summary>
    public virtual bool MoveNext()
    {
        return !IsDown();
    }

    public virtual void Reset()
    {

    }

    public abstract bool IsDown();
    public abstract float GetPrograss();

}

public abstract class LoadAssetOperationBase : LoadOperationBase
{
    public abstract T GetAsset<T>() where T : UnityEngine.Object;

}

public class LoadAssetOperation : LoadAssetOperationBase
{
    protected AssetBundleRequest m_Request;
    protected LoadFinishCallBack m_CallBack;

    public LoadAssetOperation(AssetBundleRequest Request)
    {
        m_Request = Request;
    }
    public LoadAssetOperation(AssetBundleRequest Request, LoadFinishCallBack CallBack )
    {
        m_Request = Request;
        m_CallBack = CallBack;
    }
    //这个是强制的转换方式不会造成疏忽
    public override T GetAsset<T>()
    {
        // The as cast yields null rather than throwing when the loaded asset is not a T.
        return m_Request.asset as T;
    }

    public override float GetPrograss()
    {
        return m_Request.progress;
    }

    public override bool IsDown()
    {
        // Every call made after the request completes invokes the callback again. Driven as a
        // coroutine, MoveNext stops at the first true, so it fires once there.
        if (m_Request.isDone)
        {
            if (m_CallBack != null)
                m_CallBack(m_Request.asset);

            return true;
        }
        return false;
    }
}

public class LoadLevelOperation : LoadOperationBase
{
    protected AsyncOperation m_Request;
    protected System.Action m_CallBack;

    public LoadLevelOperation(string LevelName, LoadSceneMode LoadMode, System.Action CallBack)
    {
        // Loading starts in the constructor, so creating the operation begins the scene load
        // whether or not it is ever iterated.
        m_Request = SceneManager.LoadSceneAsync(LevelName, LoadMode);
        m_CallBack = CallBack;
    }


    public override float GetPrograss()
    {
        return m_Request.progress;
    }


    public override bool IsDown()
    {
        if (m_Request.isDone)
        {
            if (m_CallBack != null)
                m_CallBack.Invoke();

            return true;
        }
        return false;
    }
}

/// <summary>
/// 已经加载的 AssetBundle 类
/// </summary>
public class LoadedAssetBundle
{
    /// <summary>
    /// AssetBundle 对象
    /// </summary>
    public AssetBundle m_AssetBundle { set; get; }


    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="AssetBundle"></param>
    public LoadedAssetBundle(AssetBundle AssetBundle)
    {
        m_AssetBundle = AssetBundle;
    }
}

/// <summary>
/// 管理 AssetBuidle 的卸载和加载
/// Mono方式
/// 
/// 枚举方式
/// 
/// 协程方式
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
    // AssetBundle 主目录，打包时候的开启一级目录
    public const string AssetBundlesFodlerName = "AssetBundles";
    // AssetbBundleManagerInstance
    private static AssetBundleManager m_Instance;



    /// <summary>
    /// 已经加载过的 AssetBundle 字典
    /// </summary>
    private Dictionary<AssetBundleNames, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<AssetBundleNames, LoadedAssetBundle>();
    /// <summary>
    /// AssetBundle 异步加载请求的列表。 在AssetBundle 异步加载中暂存请求。
    /// </summary>
    private Dictionary<AssetBundleNames, AssetBundleCreateRequest> m_AssetBundleRequests = new Dictionary<AssetBundleNames, AssetBundleCreateRequest>();

    private string m_LoadingAssetPath;  //标识加载资源的目录
    private AssetBundleManifest m_AssetBundleManifest;


    public static AssetBundleManager Instance
    {
        get
        {
            // Created lazily by adding the component to the game manager's object on first access.
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<AssetBundleManager>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// True while any async bundle request is still pending.
    /// </summary>
    public bool IsLoadAseetBundle { get { return m_AssetBundleRequests.Count > 0; } }


    /// <summary>
    /// 获取运行平台名称
    /// </summary>
    /// <returns></returns>
    public static string GetPlatformName()
    {
        switch (Application.platform)
        {

            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.WebGLPlayer:
                return "WebGL";
            case RuntimePlatform.WindowsPlayer:
                return "Windows";
            case RuntimePlatform.OSXPlayer:
                return "OSX";

        }
        // Every other platform, including the editor, gets the Android bundles, the game's own
        // platform and the only bundles it ships.
        return "Android";
    }

    /// <summary>
    /// 根据 AssetBundle 名字获取 LoadedAssetBundle
    /// </summary>
    /// <param name="AssetBundleName"></param>
    /// <param name="LoadedAssetBundle">输出参数</param>
    /// <returns></returns>
    public bool GetLoadedAssetBundle(AssetBundleNames AssetBundleName, out LoadedAssetBundle LoadedAssetBundle)
    {
        //判定数据字典里是否存在
        LoadedAssetBundle = null;
        if (!m_LoadedAssetBundles.TryGetValue(AssetBundleName, out LoadedAssetBundle))
            return false;

        return true;
    }

    /// <summary>
    /// 从字典中移除 AssetBundle
    /// </summary>
    /// <param name="AssetBundleName"></param>
    /// <returns></returns>
    public LoadedAssetBundle RemoveLoadedAssetBundle(AssetBundleNames AssetBundleName)
    {
        LoadedAssetBundle LoadedAssetBundle = null;
        if (!m_LoadedAssetBundles.TryGetValue(AssetBundleName, out LoadedAssetBundle))
            return null;

        m_LoadedAssetBundles.Remove(AssetBundleName);

        return LoadedAssetBundle;
    }
   
    /// <summary>
    /// 初始化。获取 AssetBundle 主目录的相对路径。
    /// </summary>
    /// <returns></returns>
    public void Init()
    {
        // On Android, for example, this builds streamingAssetsPath/AssetBundles/Android/ with a
        // trailing slash, so bundle names can be appended directly.
        m_LoadingAssetPath = Path.Combine(Application.streamingAssetsPath, AssetBundlesFodlerName);
        m_LoadingAssetPath = Path.Combine(m_LoadingAssetPath, GetPlatformName()) + "/";
        // The manifest bundle shares the platform folder's name and holds the manifest under the
        // asset name AssetBundleManifest.
        m_AssetBundleManifest = AssetBundle.LoadFromFile(m_LoadingAssetPath + GetPlatformName()).LoadAsset<AssetBundleManifest>("AssetBundleManifest");
    }

    /// <summary>
    /// 加载 ab 包
    /// </summary>
    /// <param name="assetBundleName">ab包名字</param>
    public AssetBundleCreateRequest LoadAssetBundleAsync(AssetBundleNames assetBundleName)
    {
        //已经记录的AssetBundle不予记录
        if (m_LoadedAssetBundles.ContainsKey(assetBundleName))
        {
            // An already loaded bundle gives null here, so callers yielding the result just wait
            // one frame and must not read it as a request.
            return null;
        }

        AssetBundleCreateRequest assetBundleRequest;
        //已经记录的AssetBundle的请求不予计入
        if (m_AssetBundleRequests.TryGetValue(assetBundleName, out assetBundleRequest))
        {
            // A repeated call for the same bundle returns the same pending request instead of
            // starting another load.
            return assetBundleRequest;
        }

        assetBundleRequest = AssetBundle.LoadFromFileAsync(m_LoadingAssetPath + assetBundleName);
        // Update moves this request into the loaded dictionary once it finishes.
        m_AssetBundleRequests.Add(assetBundleName, assetBundleRequest);

        return assetBundleRequest;
    }

    /// <summary>
    /// 加载 AssetBundle（不使用协程，一般也不用）
    /// </summary>
    /// <param name="assetBundleName"></param>
    public void LoadAssetBundle(AssetBundleNames assetBundleName)
    {
        if (m_LoadedAssetBundles.ContainsKey(assetBundleName))
        {
            return;
        }

        AssetBundleCreateRequest assetBundleRequest;
        if (m_AssetBundleRequests.TryGetValue(assetBundleName, out assetBundleRequest))
        {
            // A bundle with an async request in flight is left alone and becomes available only
            // when Update completes that request.
            return;
        }

        // This blocks until the file is read, and the result is recorded as loaded even if
        // LoadFromFile returned null.
        var dd = AssetBundle.LoadFromFile(m_LoadingAssetPath + assetBundleName);

        m_LoadedAssetBundles.Add(assetBundleName, new LoadedAssetBundle(dd));
    }


    /// <summary>
    /// 每帧检查异步加载请求是否完成
    /// </summary>
    private void Update()
    {
        // Finished keys are collected first and removed after the loop, because a Dictionary
        // cannot be modified while it is being enumerated.
        List<AssetBundleNames> removeKeyArr = new List<AssetBundleNames>();
        foreach (var request in m_AssetBundleRequests)
        {
            if (request.Value.isDone)
            {
                // Add throws if the name is already loaded. The guards in both load methods keep a
                // name in only one of the two dictionaries.
                m_LoadedAssetBundles.Add(request.Key, new LoadedAssetBundle(request.Value.assetBundle));
                removeKeyArr.Add(request.Key);
            }
        }

        //移除请求列表
        for (int i = 0; i < removeKeyArr.Count; i++)
        {
            m_AssetBundleRequests.Remove(removeKeyArr[i]);
        }
    }

    /// <summary>
    /// 调用此函数会将 assetbundle:assets  被引用的关系 加载进。
    /// 比如 A.unity3d 引用到了 common 中 x ，y 等资源，此时加载 A.unity3d.
    /// A 中的资源。此时就会将 x，y，也加载进来，x，y 也可以使用。
    /// </summary>
    /// <param name="AssetBundleName">assetbundle 名称</param>
    /// <param name="AssetName">包含具体资源路径的名称</param>

    public T LoadAsset<T>(AssetBundleNames AssetBundleName, string AssetName) where T : Object
    {
        LoadedAssetBundle LoadedAssetBundle;
        if (GetLoadedAssetBundle(AssetBundleName, out LoadedAssetBundle))
        {
            // LoadAsset returns null when the bundle has no asset with that name and type.
            return LoadedAssetBundle.m_AssetBundle.LoadAsset<T>(AssetName);
        }
        else
        {
            Debug.LogError("There is no asset with name \"" + AssetName + "\" in loadedAssetBundle " + AssetBundleName);
            // This branch is reached only when the bundle itself is not loaded; default(T) is null
            // for these Object types.
            return default(T);
        }
    }

    public void UnLoadAsset(AssetBundleNames assetBundleNames) {
        LoadedAssetBundle LoadedAssetBundle = RemoveLoadedAssetBundle(assetBundleNames);
        if (LoadedAssetBundle != null)
        {
            // Unload(true) also destroys assets already loaded from this bundle, so objects still
            // using them end up with missing references.
            LoadedAssetBundle.m_AssetBundle.Unload(true);
            DebugTools.LogNormal("Unload assets");
        }
        else {
            DebugTools.LogNormal("NOT FIND ASSETS " + assetBundleNames);
        }
    }
    /// <summary>
    /// 以异步的方式调用此函数会将 assetbundle:assets  被引用的关系 加载进。
    /// 比如 A.unity3d 引用到了 common 中 x ，y 等资源，此时加载 A.unity3d.
    /// A 中的资源。此时就会将 x，y，也加载进来，x，y 也可以使用。
    /// </summary>
    /// <param name="AssetBundleName">assetbundle 名称</param>
    /// <param name="AssetName">包含具体资源路径的名称</param>

    public LoadAssetOperationBase LoadAssetAsync<T>(AssetBundleNames AssetBundleName, string AssetName, LoadFinishCallBack CallBack = null) where T : Object
    {
        //定义加载动作
        LoadAssetOperationBase AssetOperation = null;
        LoadedAssetBundle LoadedAssetBundle;
        //是否获取
        if (GetLoadedAssetBundle(AssetBundleName, out LoadedAssetBundle))
        {
            AssetOperation = new LoadAssetOperation(LoadedAssetBundle.m_AssetBundle.LoadAssetAsync<T>(AssetName), CallBack);
        }
        // Null when the bundle is not loaded, so callers must check before yielding on it or
        // reading the asset.
        return AssetOperation;
    }

    //加载场景
    public void LoadLevel(AssetBundleNames AssetBundleName, string LevelName, LoadSceneMode LoadMode = LoadSceneMode.Single)
    {
        if (m_LoadedAssetBundles.ContainsKey(AssetBundleName))
        {
            // The bundle check only gates the call; SceneManager loads the scene by name, and it
            // can find scenes inside loaded bundles.
            UnityEngine.SceneManagement.SceneManager.LoadScene(LevelName, LoadMode);
        }
        else
        {
            Debug.LogError("There is no AssetBundle with name \"" + AssetBundleName);
        }
    }

    public LoadOperationBase LoadLevelAsync(AssetBundleNames AssetBundleName, string LevelName, LoadSceneMode LoadMode = LoadSceneMode.Single, System.Action CallBack = null)
    {
        LoadOperationBase LevelOperation = null;
        //如果资源束已经加载
        if (m_LoadedAssetBundles.ContainsKey(AssetBundleName))
        {

            // The scene load begins here, inside the operation's constructor.
            LevelOperation = new LoadLevelOperation(LevelName, LoadMode, CallBack);
        }
        else
        {
            Debug.LogError("There is no AssetBundle with name \"" + AssetBundleName);
        }
        return LevelOperation;
    }
}
