/*
 * Keeps one instance per view name. Init starts asynchronous loads of every prefab named in
 * GameViewName and caches each one as it arrives. The first OpenWindow for a name instantiates the
 * cached prefab, or loads it synchronously if it has not arrived yet, then parents it under the
 * UIRoot layer for its depth. Later opens, gets and closes reuse that instance; GetWindow and
 * CloseWindow only find views that have been opened at least once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏视图管理：按GameViewName从prefabs包加载视图，放到UIRoot对应深度的层下并缓存复用
/// </summary>
public class GameViewManager : MonoSingleton<GameViewManager>
{
    private Dictionary<GameViewName, GameViewBase> m_ViewDic = new Dictionary<GameViewName, GameViewBase>();
    /// <summary>
    /// Keyed by asset name, which must equal the GameViewName member's name, since both lookups use
    /// that string.
    /// </summary>
    private Dictionary<string, GameObject> m_ViewPrefabDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// 预加载所有视图，未加载完就打开的视图在打开时同步加载
    /// </summary>
    public void Init()
    {
        LoadFinishCallBack finishCallBack = (asset) =>
        {
            lock (m_ViewPrefabDic)
            {
                // An early synchronous open may already have stored this prefab; skipping it keeps
                // Dictionary.Add from throwing on a duplicate key.
                if (m_ViewPrefabDic.ContainsKey(asset.name))
                {
                    return;
                }
                m_ViewPrefabDic.Add(asset.name, asset as GameObject);
            }
        };

        string[] names = Enum.GetNames(typeof(GameViewName));
        for (int i = 0; i < names.Length; i++)
        {
            StartCoroutine(AssetBundleManager.Instance.LoadAssetAsync<GameObject>(AssetBundleNames.prefabs, names[i], finishCallBack));
        }
    }

    /// <summary>
    /// 取得视图，第一次时创建
    /// </summary>
    private GameViewBase GetOrCreateWindow(GameViewName name)
    {
        GameViewBase view;
        if (!m_ViewDic.TryGetValue(name, out view))
        {
            GameObject prefab;
            lock (m_ViewPrefabDic)
            {
                if (!m_ViewPrefabDic.TryGetValue(name.ToString(), out prefab))
                {
                    prefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, name.ToString());
                    m_ViewPrefabDic.Add(name.ToString(), prefab);
                }
            }

            // The prefab needs a GameViewBase component, and its m_Depth picks the parent layer.
            view = GameObject.Instantiate(prefab).GetComponent<GameViewBase>();
            view.transform.SetParent(UIRoot.Instance.m_GameViewPanels[(int)view.m_Depth], false);
            m_ViewDic.Add(name, view);
            view.Init(name);
        }
        return view;
    }

    /// <summary>
    /// 根据视图名获取已创建的视图（不存在时返回null）
    /// </summary>
    public T GetWindow<T>(GameViewName name) where T : GameViewBase
    {
        GameViewBase view;
        if (!m_ViewDic.TryGetValue(name, out view))
        {
            Debug.LogWarning("不存在已打开视图：" + name.ToString());
            return null;
        }
        // The cast throws if T does not match the view's actual type.
        return (T)view;
    }

    /// <summary>
    /// 打开视图（可重复调用）
    /// </summary>
    public T OpenWindow<T>(GameViewName name) where T : GameViewBase
    {
        GameViewBase view = GetOrCreateWindow(name);
        // Open runs even when the view is already open, so every call reaches GameViewBase.Open.
        view.Open();
        return (T)view;
    }

    /// <summary>
    /// 关闭视图
    /// </summary>
    public void CloseWindow(GameViewName name)
    {
        GameViewBase view;
        if (!m_ViewDic.TryGetValue(name, out view))
        {
            Debug.LogWarning("不存在可关闭视图：" + name.ToString());
            return;
        }
        view.Close();
    }

    /// <summary>
    /// 关闭所有打开的视图
    /// </summary>
    public void CloseAll()
    {
        // Closes views without removing them, so they stay cached for the next open.
        foreach (var view in m_ViewDic.Values)
        {
            if (view.IsOpen)
            {
                view.Close();
            }
        }
    }
}
