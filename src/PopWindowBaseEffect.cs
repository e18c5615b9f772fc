/*
 * Builds and plays open and close animations for a popup RectTransform. CreateEffect must run
 * first: it stores the target and builds two paused, reusable DOTween sequences chosen by
 * _popEffectType. Open and Close store a completion callback, set any start pose and restart the
 * matching sequence, whose OnComplete hook then invokes the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

[Serializable]
public class PopWindowBaseEffect
{
    public enum PopEffectType
    {
        Scale,
        Top2Center,
        SlightExpand
    }
    private Vector2 _screenSize { get { return new Vector2(Screen.width, Screen.height); } }
    public PopEffectType _popEffectType = PopEffectType.SlightExpand;

    private RectTransform _rectTransform;
    private Sequence _popOpen;
    private Sequence _popClose;

    private UnityAction _onOpenComplete;
    private UnityAction _onCloseComplete;

    public void CreateEffect(RectTransform _rectTransform)
    {
        this._rectTransform = _rectTransform;
        _popOpen = DOTween.Sequence();
        // Auto-kill is turned off so both sequences survive completion and Restart can replay them
        // on every open and close.
        _popOpen.SetAutoKill(false).Pause();
        _popClose = DOTween.Sequence();
        _popClose.SetAutoKill(false).Pause();

        switch (_popEffectType)
        {
            case PopEffectType.Scale:
                _popOpen.Append(_rectTransform.DOScale(Vector3.one, 0.5f));
                _popClose.Append(_rectTransform.DOScale(Vector3.zero, 0.5f));
                break;
            case PopEffectType.Top2Center:
                _popOpen.Append(_rectTransform.DOAnchorPosY(0, 0.5f));
                _popClose.Append(_rectTransform.DOAnchorPosY(_screenSize.y, 0.5f));
                break;
            case PopEffectType.SlightExpand:
                // SlightExpand scales to 1.05 and back, 0.1 s each way, and leaves the close
                // sequence empty.
                _popOpen.Append(_rectTransform.DOScale(Vector3.one * 1.05f, 0.1f).SetLoops(2, LoopType.Yoyo));
                break;
        }

        _popOpen.OnStart(CommonStartOpen);
        _popOpen.OnComplete(CommonFinishOpen);
        _popClose.OnStart(CommonStartClose);
        _popClose.OnComplete(CommonFinishClose);
    }

    public void Open(UnityAction onOpenComplete = null)
    {
        _onOpenComplete = onOpenComplete;
        switch (_popEffectType)
        {
            case PopEffectType.Scale:
                // The start pose is set before restarting, so Scale grows from zero and Top2Center
                // slides down from an anchored y equal to the screen height in pixels;
                // SlightExpand starts from the current pose.
                _rectTransform.localScale = Vector3.zero;
                break;
            case PopEffectType.Top2Center:
                _rectTransform.anchoredPosition = new Vector2(_rectTransform.anchoredPosition.x, _screenSize.y);
                break;
        }

        _popOpen.Restart();
    }

    public void Close(UnityAction onCloseComplete = null)
    {
        // A new callback replaces any pending one, so only the latest caller is notified when the
        // close finishes.
        _onCloseComplete = onCloseComplete;
        _popClose.Restart();
    }
    private void CommonStartOpen()
    {     
    }

    private void CommonStartClose()
    {
    }

    private void CommonFinishOpen()
    {
        _onOpenComplete?.Invoke();
    }

    private void CommonFinishClose()
    {
        _onCloseComplete?.Invoke();
    }
}
