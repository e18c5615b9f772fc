// Stand-in for Unity's UI (UnityEngine.UI): Canvas, CanvasScaler, GraphicRaycaster, Graphic with Image and Text,
// Selectable, Button and Slider. Nothing is drawn; graphics keep what they show for the screen print
// and take part in raycasts by their on-screen rectangle.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }

        /// <summary>A root canvas covers the screen: centre (568,320), size 1136x640.</summary>
        internal void PlaceRoot()
        {
            if (transform.parent == null)
            {
                RectTransform rt = (RectTransform)transform;
                rt.anchoredPosition = new Vector2(Screen.width / 2f, Screen.height / 2f);
                rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
    }

    public class GraphicRaycaster : BaseRaycaster { }

    public abstract class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;
        Material m_Material;
        bool m_RaycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual Material material { get { return m_Material; } set { m_Material = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        /// <summary>
        /// Nothing is resized here, unlike Unity's Image, which sets its size to the sprite's
        /// native pixel size.
        /// </summary>
        public virtual void SetNativeSize() { }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        public virtual bool IsInteractable() { return m_Interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                m_OnClick.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        float m_Value;

        /// <summary>
        /// The value is clamped to 0..1 and raises no change event, unlike Unity, which clamps to
        /// minValue..maxValue and fires onValueChanged.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, 0f, 1f); } }
    }
}
