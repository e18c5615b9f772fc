/*
 * A guide step tied to a button. On start it shows the optional showWhenGuide object, puts a hand
 * tip at this point's position and listens for the button's click, which advances the guide. On
 * leave it undoes all of that. onStart and onComplete let other code hook into both moments. The
 * static SetGuide attaches a button and highlight target to the step found by group and order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using UnityEngine.Events;

public class GuidePoint : IGuidePoint {
    [Space(10)]
    public UIButton clickRange;
    public Transform showWhenGuide;
    [Space(10)]
    public bool autoCheckGuide = false;
    public Action onStart;
    public Action onComplete;

    protected virtual void Start()
    {
        if(autoCheckGuide)
        {
            MonoSingleton<GuideManager>.Instance.StartGuide(_guideGroupID);
        }
        ToggleShow(false);
    }
	
    private void ToggleShow(bool visible)
    {
        if (showWhenGuide)
        {
            showWhenGuide.gameObject.SetActive(visible);
        }
    }

    public static void SetGuide(GuideID id, int order, UIButton button, RectTransform target)
    {
        // Searches the loaded GuidePoints. With no match the call does nothing, and with several
        // the first one found is used.
        var res = FindObjectsOfType<GuidePoint>().FirstOrDefault(x => x._order == order && x._guideGroupID == id);
        if (null == res) return;
        res.SetGuide(button, target);
    }

    public void SetGuide(UIButton button, RectTransform target)
    {
        AddHightLight(target);
        clickRange = button;
    }

    public override void OnStartGuide()
    {
        base.OnStartGuide();
        ToggleShow(true);
        UIRoot.Instance.ShowHandTipClick(transform.position);
        if(null != clickRange)
        {
            // The listener is removed again in OnLeaveForNextGuide, so a later click cannot call
            // Next for a step that has already ended.
            clickRange.onClick.AddListener(OnClick);
        }

        onStart?.Invoke();
    }

    public override void OnLeaveForNextGuide()
    {
        base.OnLeaveForNextGuide();
        Debug.Log("finish guide step");
        ToggleShow(false);
        UIRoot.Instance.HideHandTip();
        if (null != clickRange)
        {
            clickRange.onClick.RemoveListener(OnClick);
        }

        onComplete?.Invoke();
    }

    private void OnClick()
    {
        Next();
    }

}
