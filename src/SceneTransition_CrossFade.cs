/*
 * Cross-fades a full-screen Image through black using two reusable DOTween sequences built by
 * Init. InScene tweens its color to opaque black, and OutScene tweens it back to transparent
 * black, each over half a second. While a fade plays, the image blocks raycasts. When the fade
 * finishes, input passes through again before the caller's callback runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class SceneTransition_CrossFade : ISceneTranstion
{
    /// <summary>
    /// fade in:透明->黑不透明;fade out:黑不透明->透明
    /// </summary>
    public Image _tweenImage;

    /// <summary>
    /// 退出TransitionScene时（场景刚显示）
    /// </summary>
    public UnityEvent onFadeIn;

    /// <summary>
    /// 进入TransitionScene时（场景即将消失）
    /// </summary>
    public UnityEvent onFadeOut;

    private Color m_fadeInColor = new Color(0, 0, 0, 1);
    private float m_fadeInTime = 0.5f;
    private Color m_fadeOutColor = new Color(0, 0, 0, 0);
    private float m_fadeOutTime = 0.5f;

    private Sequence _transitionTweener_FadeIn;
    private Sequence _transitionTweener_FadeOut;

    public SceneTransition_CrossFade(Image tweenImage)
    {
        _tweenImage = tweenImage;
    }
    public override void Init()
    {
        InitTweener();
    }

    public override void InScene(UnityAction onComplete)
    {
        _tweenImage.raycastTarget = true;
        // OnComplete replaces any earlier callback on the sequence, so only the most recent
        // caller's onComplete is run.
        _transitionTweener_FadeIn.OnComplete(() =>
        {
            _tweenImage.raycastTarget = false;
            if (onComplete != null)
                onComplete();
        });
        _transitionTweener_FadeIn.Restart();
    }

    public override void OutScene(UnityAction onComplete)
    {
        _tweenImage.raycastTarget = true;
        _transitionTweener_FadeOut.OnComplete(() =>
        {
            _tweenImage.raycastTarget = false;
            if (onComplete != null)
                onComplete();
        });
        _transitionTweener_FadeOut.Restart();
    }

    private void InitTweener()
    {
        _transitionTweener_FadeIn = DOTween.Sequence();
        // The sequence is paused and not auto-killed, so it survives completion and Restart can
        // replay it for every transition; Init must run before InScene or OutScene.
        _transitionTweener_FadeIn.SetAutoKill(false).Pause();
		_transitionTweener_FadeIn.Append(_tweenImage.DOColor(m_fadeInColor, m_fadeInTime));

        _transitionTweener_FadeOut = DOTween.Sequence();
        _transitionTweener_FadeOut.SetAutoKill(false).Pause();
		_transitionTweener_FadeOut.Append(_tweenImage.DOColor(m_fadeOutColor, m_fadeOutTime));
    }
}
