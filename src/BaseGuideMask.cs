/*
 * Base for guide masks: subclasses implement showing and targeting, and Awake wires the optional
 * skip button to GuideManager.PassGuide.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public abstract class BaseGuideMask : MonoBehaviour
{
    public UIButton passGuide;
    public bool isFading { get; protected set; }
    public abstract void ToggleEnable(bool visible);
    public abstract void SetTarget(IGuidePoint target);

    protected virtual void Awake()
    {
        if (passGuide)
        {
            passGuide.onClick.AddListener(MonoSingleton<GuideManager>.Instance.PassGuide);
        }
    }
}
