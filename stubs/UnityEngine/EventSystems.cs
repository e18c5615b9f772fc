// Stand-in for Unity's event system (UnityEngine.EventSystems): EventSystem.current, RaycastAll over the UI
// graphics (topmost first), pointer event data and handler interfaces, and the per-frame pointer dispatch
// (down/up, click on the nearest click handler of the press target, begin/drag/end drag).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public abstract class BaseRaycaster : UIBehaviour { }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public bool dragging { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        static PointerEventData s_Pointer;
        static GameObject s_ClickTarget;
        const float DragThreshold = 10f;

        public static EventSystem current
        {
            get
            {
                // Reading current creates an EventSystem object when none exists and keeps it
                // across scene loads. Unity's EventSystem.current stays null until an EventSystem
                // is enabled in the scene.
                if (!s_Current)
                {
                    GameObject go = new GameObject("EventSystem");
                    DontDestroyOnLoad(go);
                    s_Current = go.AddComponent<EventSystem>();
                }
                return s_Current;
            }
            set { s_Current = value; }
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            raycastResults.AddRange(Raycast(eventData.position));
        }

        /// <summary>The graphics under a screen point, topmost first (later in hierarchy or higher canvas order).</summary>
        internal static List<RaycastResult> Raycast(Vector2 point)
        {
            var hits = new List<(int order, int index, Graphic g)>();
            int index = 0;
            foreach (GameObject go in Engine.ActiveSceneObjects())
            {
                index++;
                foreach (Component c in go.m_Components)
                {
                    // Every enabled raycast-target Graphic under an enabled canvas is tested, and
                    // no GraphicRaycaster is needed. In Unity a graphic is hit only through a
                    // GraphicRaycaster on its canvas.
                    if (c is Graphic g && g.enabled && g.raycastTarget && ((RectTransform)go.transform).WorldRect.Contains(point)
                        && SortingOrder(go.transform, out int order))
                    {
                        hits.Add((order, index, g));
                    }
                }
            }
            hits.Sort((a, b) => a.order != b.order ? b.order.CompareTo(a.order) : b.index.CompareTo(a.index));
            var results = new List<RaycastResult>();
            for (int i = 0; i < hits.Count; i++)
            {
                results.Add(new RaycastResult { gameObject = hits[i].g.gameObject });
            }
            return results;
        }

        /// <summary>The sorting order a node draws at; false when it is under no enabled canvas (not drawn).</summary>
        static bool SortingOrder(Transform t, out int order)
        {
            order = 0;
            bool found = false;
            bool fixedOrder = false;
            for (; t != null; t = t.m_Parent)
            {
                foreach (Canvas canvas in t.gameObject.GetComponents<Canvas>())
                {
                    if (!canvas.enabled)
                    {
                        return false;
                    }
                    found = true;
                    if (!fixedOrder && (canvas.overrideSorting || t.m_Parent == null))
                    {
                        order = canvas.sortingOrder;
                        fixedOrder = canvas.overrideSorting;
                    }
                }
            }
            return found;
        }

        static GameObject TopHit(Vector2 point)
        {
            List<RaycastResult> hits = Raycast(point);
            return hits.Count > 0 ? hits[0].gameObject : null;
        }

        /// <summary>The nearest object (self or ancestor) with an active handler of type T.</summary>
        public static GameObject GetHandler<T>(GameObject go) where T : IEventSystemHandler
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.m_Parent)
            {
                foreach (Component c in t.gameObject.m_Components)
                {
                    if (c is T && Valid(c))
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        static bool Valid(Component c) { return !c.m_Destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled); }

        static void Execute<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
        {
            if (go == null)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is T h && Valid(c))
                {
                    try
                    {
                        call(h);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        /// <summary>Runs once per frame: turns the pointer state of Input into UI events.</summary>
        internal static void Process()
        {
            Vector2 pos = Input.mousePosition;
            if (Input.s_MouseDown)
            {
                PointerEventData data = new PointerEventData(current) { position = pos, pressPosition = pos };
                GameObject hit = TopHit(pos);
                GameObject down = GetHandler<IPointerDownHandler>(hit);
                Execute<IPointerDownHandler>(down, h => h.OnPointerDown(data));
                s_ClickTarget = GetHandler<IPointerClickHandler>(hit);
                data.pointerPress = down ?? s_ClickTarget;
                data.pointerDrag = GetHandler<IDragHandler>(hit);
                s_Pointer = data;
            }
            PointerEventData p = s_Pointer;
            if (p == null)
            {
                return;
            }
            if (pos != p.position)
            {
                p.position = pos;
                if (p.pointerDrag != null && !p.dragging && (pos - p.pressPosition).magnitude >= DragThreshold)
                {
                    p.dragging = true;
                    Execute<IBeginDragHandler>(p.pointerDrag, h => h.OnBeginDrag(p));
                }
                if (p.dragging)
                {
                    Execute<IDragHandler>(p.pointerDrag, h => h.OnDrag(p));
                }
            }
            if (Input.s_MouseUp)
            {
                Execute<IPointerUpHandler>(p.pointerPress, h => h.OnPointerUp(p));
                GameObject hit = TopHit(pos);
                if (s_ClickTarget != null && GetHandler<IPointerClickHandler>(hit) == s_ClickTarget && (!p.dragging || p.pointerDrag == s_ClickTarget))
                {
                    Execute<IPointerClickHandler>(s_ClickTarget, h => h.OnPointerClick(p));
                }
                if (p.dragging)
                {
                    Execute<IEndDragHandler>(p.pointerDrag, h => h.OnEndDrag(p));
                }
                p.dragging = false;
                s_Pointer = null;
                s_ClickTarget = null;
            }
        }
    }
}
