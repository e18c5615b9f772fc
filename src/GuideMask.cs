/*
 * Guide mask that fades its Image between clear and maskColor over 0.2 seconds. isFading stays
 * true until the tween completes. Raycast blocking and the skip button follow the requested
 * visibility at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GuideMask : BaseGuideMask
{
    public Image mask;
    public Color maskColor;

    private bool isMaskVisible;
    private float fadeDuration = 0.2f;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// This mask does not follow the target, so nothing is done here.
    /// </summary>
    public override void SetTarget(IGuidePoint target)
    {
    }

    public override void ToggleEnable(bool visible)
    {
        isMaskVisible = visible;
        mask.raycastTarget = isMaskVisible;
        // A fade still running is killed, so its completion cannot end this one early.
        mask.DOKill();
        isFading = true;

        if (visible)
        {
            // Starting from a fixed color makes each fade run its full length, even when it
            // reverses a fade caught halfway.
            mask.color = Color.clear;
            mask.DOColor(maskColor, fadeDuration).OnComplete(delegate ()
            {
                isFading = false;
            });
        }
        else
        {
            mask.color = maskColor;
            mask.DOColor(Color.clear, fadeDuration).OnComplete(delegate ()
            {
                isFading = false;
            });
        }

        if (passGuide)
        {
            passGuide.gameObject.SetActive(visible);
        }
    }
}
