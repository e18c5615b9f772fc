using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 无限列表（横向分页）：只为可见区域内的数据创建渲染项，离开可见区域的渲染项回收复用
/// The view holds this component on the viewport node (its size is the visible area), a child
/// m_Content that is moved to scroll, and under it m_RenderGO, the render item template: a node
/// with a DynamicInfinityItem component whose rect size is one item's size. Item i sits at x =
/// i * width in m_Content, so item i shows when m_Content is at x = -i * width.
/// </summary>
public class DynamicInfinityListRenderer : MonoBehaviour
{
    public RectTransform m_Content;
    public GameObject m_RenderGO;

    private Vector2 m_CellSize;
    private IList m_Datas;
    private DynamicRect[] m_Rects = new DynamicRect[0];
    private DynamicInfinityItem.OnSelect m_OnSelect;
    private Dictionary<int, DynamicInfinityItem> m_Showing = new Dictionary<int, DynamicInfinityItem>();
    private List<DynamicInfinityItem> m_Free = new List<DynamicInfinityItem>();
    private List<int> m_Hiding = new List<int>();

    /// <summary>
    /// 初始化，onSelect为渲染项的选择回调
    /// </summary>
    public void InitRendererList(DynamicInfinityItem.OnSelect onSelect)
    {
        m_OnSelect = onSelect;
        m_CellSize = m_RenderGO.GetComponent<RectTransform>().sizeDelta;
        m_RenderGO.SetActive(false);
    }

    /// <summary>
    /// 设置数据，所有显示中的渲染项按新数据刷新
    /// </summary>
    public void SetDataProvider(IList datas)
    {
        m_Datas = datas;
        m_Rects = new DynamicRect[datas.Count];
        for (int i = 0; i < datas.Count; i++)
        {
            m_Rects[i] = new DynamicRect(i * m_CellSize.x - m_CellSize.x / 2, -m_CellSize.y / 2, m_CellSize.x, m_CellSize.y, i);
        }

        m_Hiding.Clear();
        m_Hiding.AddRange(m_Showing.Keys);
        foreach (int index in m_Hiding)
        {
            if (index < datas.Count)
            {
                m_Showing[index].SetData(datas[index]);
            }
            else
            {
                HideItem(index);
            }
        }
        UpdateRender();
    }

    /// <summary>
    /// 在delay秒内移动到第index项
    /// </summary>
    public void LocateRenderItemAtIndex(int index, float delay)
    {
        Vector2 target = new Vector2(-index * m_CellSize.x, m_Content.anchoredPosition.y);
        m_Content.DOKill();
        if (delay > 0)
        {
            m_Content.DOAnchorPos(target, delay);
        }
        else
        {
            m_Content.anchoredPosition = target;
        }
        UpdateRender();
    }

    private void Update()
    {
        UpdateRender();
    }

    /// <summary>
    /// 显示与可见区域相交的项，回收其余的项
    /// </summary>
    private void UpdateRender()
    {
        if (m_Datas == null)
        {
            return;
        }
        Rect viewRect = GetComponent<RectTransform>().rect;
        Vector2 contentPos = m_Content.anchoredPosition;
        // The visible area in m_Content's own coordinates.
        viewRect.x -= contentPos.x;
        viewRect.y -= contentPos.y;

        for (int i = 0; i < m_Rects.Length; i++)
        {
            bool visible = m_Rects[i].Overlaps(viewRect);
            if (visible && !m_Showing.ContainsKey(i))
            {
                ShowItem(i);
            }
            else if (!visible && m_Showing.ContainsKey(i))
            {
                HideItem(i);
            }
        }
    }

    private void ShowItem(int index)
    {
        DynamicInfinityItem item;
        if (m_Free.Count > 0)
        {
            item = m_Free[m_Free.Count - 1];
            m_Free.RemoveAt(m_Free.Count - 1);
        }
        else
        {
            GameObject go = Instantiate(m_RenderGO);
            go.transform.SetParent(m_Content, false);
            item = go.GetComponent<DynamicInfinityItem>();
            item.OnSelectHandler = m_OnSelect;
        }
        m_Showing.Add(index, item);
        item.GetComponent<RectTransform>().anchoredPosition = new Vector2(index * m_CellSize.x, 0);
        // Active before its data is set, so the item's render can find its children.
        item.gameObject.SetActive(true);
        item.SetData(m_Datas[index]);
    }

    private void HideItem(int index)
    {
        DynamicInfinityItem item = m_Showing[index];
        m_Showing.Remove(index);
        item.gameObject.SetActive(false);
        m_Free.Add(item);
    }
}
