/*
 * Shows popup windows one at a time through a queue. Each window is created once from its prefab,
 * placed under the UI panel for its depth, cached by name and reused. Opening adds the window to
 * the queue and shows it only if the queue was empty. Closing the head removes it and opens the
 * next one, and the shared popup mask is shown while the queue is not empty. Windows must call
 * OnPopClosed when they close so the queue moves on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static DebugTools;

public class PopWindowManager : MonoSingleton<PopWindowManager>
{
    //所有窗口初始化加载字典
    Dictionary<string, GameObject> m_PopWindowPrefabDic = new Dictionary<string, GameObject>();
    //窗口记录字典
    Dictionary<PopWindowName, PopWindowBase> m_WindowDic = new Dictionary<PopWindowName, PopWindowBase>();
    //处于队列中的窗口
    Queue<PopWindowBase> m_ProcessedWindows = new Queue<PopWindowBase>();

    //查看当前打开的窗口数
    public int openPopWindowCount { get { return m_ProcessedWindows.Count; } }

    /// <summary>
    /// 建议游戏开始之后对Pop进行初始化（CDK需要）
    /// 不是为了内存卡顿
    /// 而是为了多线程调用中避免重复添加PopWindow序号报错问题
    /// </summary>
    public void Init()
    {
        // Skips a name that is already stored, so a prefab that OpenWindow loaded first is kept.
        LoadFinishCallBack finishCallBack = (Asset) =>
        {
            lock (m_PopWindowPrefabDic)
            {
                if (m_PopWindowPrefabDic.ContainsKey(Asset.name))
                    return;
                m_PopWindowPrefabDic.Add(Asset.name, Asset as GameObject);
            }
        };

        // Preloads by GameViewName names; these match OpenWindow lookups only where a name equals
        // a PopWindowName name.
        String[] typeName = Enum.GetNames(typeof(GameViewName));
        for (int i = 0; i < typeName.Length; i++)
        {
            StartCoroutine(AssetBundleManager.Instance.LoadAssetAsync<GameObject>(AssetBundleNames.prefabs, typeName[i], finishCallBack));
        }
    }

    /// <summary>
    /// 打开一个弹窗
    /// </summary>
    public T OpenWindow<T>(PopWindowName Name) where T : PopWindowBase
    {
        PopWindowBase pop;
        if (!m_WindowDic.TryGetValue(Name, out pop))
        {
            GameObject prefab;
            lock (m_PopWindowPrefabDic)
            {
                if (!m_PopWindowPrefabDic.TryGetValue(Name.ToString(), out prefab))
                {
                    prefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, Name.ToString());
                    m_PopWindowPrefabDic.Add(Name.ToString(), prefab);
                }
            }

            // The prefab must carry a PopWindowBase; its m_Depth, cast to int, selects the parent
            // panel.
            pop = GameObject.Instantiate(prefab).GetComponent<PopWindowBase>();
            pop.transform.SetParent(UIRoot.Instance.m_PopWindowPanels[(int)pop.m_Depth], false);
            m_WindowDic.Add(Name, pop);
            pop.Init(Name);
            // Starts hidden; the queue decides when Open is called.
            pop.gameObject.SetActive(false);
        }

        // Cached windows also pass through the queue, so opening one twice queues it twice unless
        // isSinglePop is set.
        OnPopCreate(pop);
        return (T)pop;
    }

    /// <summary>
    /// 关闭一个弹窗
    /// </summary>
    public void CloseWindow(PopWindowName Name)
    {
        PopWindowBase pop;
        if (!m_WindowDic.TryGetValue(Name, out pop))
        {
            Debug.LogWarning("不存在可关闭窗口：" + Name.ToString());
            return;
        }
        pop.Close();
    }

    /// <summary>
    /// 获取一个界面脚本
    /// </summary>
    public T GetWindow<T>(PopWindowName Name) where T : PopWindowBase
    {
        PopWindowBase pop;
        if (!m_WindowDic.TryGetValue(Name, out pop))
        {
            Debug.LogWarning("不存在已打开窗口：" + Name.ToString());
            return null;
        }
        return (T)pop;
    }

    #region 弹窗处理
    /// <summary>
    /// 创建脚本开始执行 调用开启方法对Queue进行刷新
    /// </summary>
    private void OnPopCreate(PopWindowBase popInstance)
    {
        // The caller still gets the window back, but it is not queued a second time.
        if(popInstance.isSinglePop && m_ProcessedWindows.Contains(popInstance))
        {
            Debug.Log("Not allow create same pop " + popInstance);
            return;
        }
        // Only an empty queue opens the window at once; for example, with A showing, B waits until
        // A closes.
        if (m_ProcessedWindows.Count == 0)
        {
            popInstance.Open();
        }
        LogWithClass<PopWindowManager>($"Add Pop Window {popInstance.name}");
        m_ProcessedWindows.Enqueue(popInstance);
        UpdateMaskVisible();
    }

    /// <summary>
    /// 在销毁前调用 将sub弹出 并根据数量开启遮罩
    /// </summary>
    public void OnPopClosed(PopWindowBase popInstance)
    {
        // Removes the head only when popInstance is the head; a window closed while queued behind
        // it, or closed again, just leaves the queue, and the open head stays.
        if (m_ProcessedWindows.Count > 0 && m_ProcessedWindows.Peek() == popInstance)
        {
            m_ProcessedWindows.Dequeue();
        }
        else
        {
            m_ProcessedWindows = new Queue<PopWindowBase>(m_ProcessedWindows.Where(x => x != popInstance));
            UpdateMaskVisible();
            return;
        }
        if (m_ProcessedWindows.Count > 0)
        {
            // The next queued window opens once the head has been removed.
            m_ProcessedWindows.Peek().Open();
        }
        UpdateMaskVisible();
    }

    public void UpdateMaskVisible()
    {
        ToggleMaskVisible(m_ProcessedWindows.Count > 0);
    }

    /// <summary>
    /// 一个显示与否的总入口
    /// </summary>
    private void ToggleMaskVisible(bool visible)
    {
        UIRoot.Instance.m_popMask.gameObject.SetActive(visible);
    }

    private void ToggleBlockVisible(bool visible)
    {
        UIRoot.Instance.m_popBlockMask.gameObject.SetActive(visible);
    }
    #endregion
}
