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

    // A drag reaches only an object that handles its begin and moves as well; the end is what is
    // reported.
    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        onEndDrag.Invoke(eventData);
    }
}
