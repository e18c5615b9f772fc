using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 点击按钮：点击时播放点击音效并回调onClick
/// A click counts only while the component is enabled and its object is active in the hierarchy.
/// </summary>
public class UIButton : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// A public field, so that a view can list persistent calls under "onClick".
    /// </summary>
    public Button.ButtonClickedEvent onClick = new Button.ButtonClickedEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!enabled || !gameObject.activeInHierarchy)
        {
            return;
        }
        SoundManager.Instance.PlayEffect(SoundName.click);
        onClick.Invoke();
    }
}
