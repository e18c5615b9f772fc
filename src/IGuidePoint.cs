/*
 * Base for guide steps, which are identified by group ID and order. Starting a step lifts each
 * listed RectTransform above other UI by adding a Canvas with sorting override and a
 * GraphicRaycaster, and it sets the skip button's visibility. Leaving the step destroys those
 * added components. Next hands control back to GuideManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public abstract class IGuidePoint : MonoBehaviour {

    [SerializeField]
    private List<RectTransform> hightLightWhenGuide = new List<RectTransform>();
    public GuideID _guideGroupID;
    public int _order;
    public bool _showSkip;
    /// <summary>
    /// 引导开始
    /// </summary>
    public virtual void OnStartGuide()
    {
        HightLight(true);
        MonoSingleton<GuideManager>.Instance.SetPassGuideButtonVisible(_showSkip);
    }
    /// <summary>
    /// 引导结束
    /// </summary>
    public virtual void OnLeaveForNextGuide()
    {
        HightLight(false);
    }

    protected void Next()
    {
        MonoSingleton<GuideManager>.Instance.Next();
    }

    public void AddHightLight(RectTransform target)
    {
        if (!hightLightWhenGuide.Contains(target))
        {
            hightLightWhenGuide.Add(target);
        }
    }

    protected void HightLight(bool hightLight)
    {
        if (hightLightWhenGuide == null) return;

        if (hightLight)
        {
            // A fresh dictionary on each start; the key check drops duplicates in the list, so
            // each target gets its components only once.
            _HightLightDic = new Dictionary<RectTransform, GuideHightlight>();
            foreach(var rect in hightLightWhenGuide)
            {
                if (!_HightLightDic.ContainsKey(rect))
                {
                    _HightLightDic[rect] = new GuideHightlight();
                    if (!_HightLightDic[rect]._canvas)
                    {
                        _HightLightDic[rect]._canvas = rect.gameObject.AddComponent<Canvas>();
                        _HightLightDic[rect]._canvas.overrideSorting = true;
                        // overrideSorting lets the target draw by its own order, 301, instead of
                        // its parent canvas's order.
                        _HightLightDic[rect]._canvas.sortingOrder = 301;
                    }
                    if (!_HightLightDic[rect]._raycaster)
                    {
                        // A nested canvas needs its own GraphicRaycaster, or the lifted target
                        // would not receive clicks.
                        _HightLightDic[rect]._raycaster = rect.gameObject.AddComponent<GraphicRaycaster>();
                    }
                }
            }
        }
        else
        {
            if (_HightLightDic != null)
            {
                foreach (var rc in _HightLightDic)
                {
                    // Object.Destroy takes effect at the end of the frame, so the target keeps its
                    // added components until then.
                    rc.Value.Destroy();
                }
                _HightLightDic.Clear();
            }
        }
    }


    class GuideHightlight
    {
        public Canvas _canvas;
        public GraphicRaycaster _raycaster;

        public void Destroy()
        {
            Object.Destroy(_raycaster);
            Object.Destroy(_canvas);
        }
    }
    private Dictionary<RectTransform, GuideHightlight> _HightLightDic;
}
