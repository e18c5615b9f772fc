using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>
/// 拖拽监听：拖拽结束时回调onEndDrag，参数中带有按下位置与当前位置
/// </summary>
public class UIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [Serializable]
    public class DragEvent : UnityEvent<PointerEventData>
    {
    }

    public DragEvent onEndDrag = new DragEvent();

    /// <summary>
    /// True between the begin and the end of a drag, so an end without a begin is not reported.
    /// </summary>
    private bool m_IsDragging;

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_IsDragging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_IsDragging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!m_IsDragging)
        {
            return;
        }
        m_IsDragging = false;
        onEndDrag.Invoke(eventData);
    }
}
