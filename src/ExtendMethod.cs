/*
 * Extension that tests two RectTransforms for overlap by shifting each local rect by its
 * anchoredPosition and comparing the results.
 */
using UnityEngine;

// 扩展方法
public static class ExtendMethod
{
    public static bool Overlaps(this RectTransform rectTransform, RectTransform another)
    {
        Rect transformRect = rectTransform.rect;
        Rect anotherRect = another.rect;

        // Each offset is relative to its own anchors, so the comparison holds when both share a
        // parent and an anchor setup.
        transformRect.x += rectTransform.anchoredPosition.x;
        transformRect.y += rectTransform.anchoredPosition.y;
        anotherRect.x += another.anchoredPosition.x;
        anotherRect.y += another.anchoredPosition.y;

        return anotherRect.Overlaps(transformRect);
    }
}
