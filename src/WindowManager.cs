/*
 * Creates and caches game windows by WindowName. Init starts an asynchronous prefab load for every
 * enum name. GetWindow builds a window the first time it is needed, loading its prefab
 * synchronously if the async load has not landed. It parents the window under the UIRoot panel for
 * its depth and keeps the instance for reuse. Instances are never removed, so OpenWindow and
 * CloseWindow act on the same object each time.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowManager : MonoBehaviour
{
	private Dictionary<WindowName, WindowBase> m_WindowDic = new Dictionary<WindowName, WindowBase>();
    private Dictionary<string, GameObject> m_WindowPrefabDic = new Dictionary<string, GameObject>();
    private static WindowManager m_Instance;
	private WindowBase m_lastOpenWindow;

	public static WindowManager Instance
    {
        get
        {
			// The component is added to the GameManager object on first access; other
			// WindowManager components are not looked up.
			if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<WindowManager>();
            }
            return m_Instance;
        }
    }

	public void Init()
	{
        LoadFinishCallBack _initFinishCall = delegate (UnityEngine.Object asset)
        {
            lock (m_WindowPrefabDic)
            {
                // A prefab already loaded synchronously by GetWindow is skipped, since
                // Dictionary.Add throws on duplicate keys.
                if (m_WindowPrefabDic.ContainsKey(asset.name))
                {
                    return;
                }
                m_WindowPrefabDic.Add(asset.name, asset as GameObject);
            }
        };

        //当前不做资源释放
        string[] names = System.Enum.GetNames(typeof(WindowName));
        for (int i = 0; i < names.Length; i++)
        {
            // Each prefab must be named exactly as its enum value, because that name is the cache
            // key.
            StartCoroutine(AssetBundleManager.Instance.LoadAssetAsync<GameObject>(AssetBundleNames.prefabs, names[i], _initFinishCall));
        }
    }

    /// <summary>
    /// 获取窗口
    /// </summary>
    private WindowBase GetWindow(WindowName Name)
    {
        WindowBase window;
        if (!m_WindowDic.TryGetValue(Name, out window))
        {
            GameObject go;
            lock (m_WindowPrefabDic)
            {
                if (!m_WindowPrefabDic.TryGetValue(Name.ToString(), out go))
                {
                    go = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, Name.ToString());
                    m_WindowPrefabDic.Add(Name.ToString(), go);
                }
            }

            window = GameObject.Instantiate(go).GetComponent<WindowBase>();
            // The integer value of m_Depth indexes the panel array.
            window.transform.SetParent(UIRoot.Instance.m_WindowPanels[(int)window.m_Depth], false);
            m_WindowDic.Add(Name, window);
            window.Init(Name);
        }
        return window;
    }

    /// <summary>
    /// 根据窗口名获取已打开的窗口（不存在时返回null）
    /// </summary>
    public T GetWindow<T>(WindowName Name) where T : WindowBase
    {
        // Returns any window created earlier, open or closed, since instances stay cached; returns
        // null if the window was never created.
        WindowBase Window;
        if (!m_WindowDic.TryGetValue(Name, out Window))
        {
            Debug.LogWarning("不存在已打开窗口：" + Name.ToString());
            return default(T);
        }
        return (T)Window;
    }

    /// <summary>
    /// 打开指定窗口实例（可重复调用）
    /// </summary>
    public T OpenWindow<T>(WindowName Name) where T : WindowBase
    {
        WindowBase Window = GetWindow(Name);
		Window.Open();
		m_lastOpenWindow = Window;
        // Throws InvalidCastException if T does not match the window's component type.
        return (T)Window;
    }

    /// <summary>
    /// 关闭指定窗口实例
    /// </summary>
    public void CloseWindow(WindowName Name)
    {
        WindowBase Window;
        if (!m_WindowDic.TryGetValue(Name, out Window))
        {
            Debug.LogWarning("不存在可关闭窗口：" + Name.ToString());
            return;
        }
        Window.Close();
    }
}
