/*
 * A UI element for the level editor that exposes its order label, anchored position, size and Z
 * rotation as properties. It tints its Image red while selected and follows the mouse while
 * isDraged is set. The normal tint is read from the Image in Awake so that OnSelect_Out can
 * restore it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 可编辑物体(关卡编辑器使用)
/// </summary>
public class LevelEditorItems: MonoBehaviour 
{
    public static LevelEditorItems selectedItem;
    private readonly Color COLOR_SELECT = new Color(1,0,0,.5f);

    public Text label;
    public bool isDraged = false;
    Color COLOR_NORMAL;
    
    /// <summary>
    /// Setting this also writes the text to label when one is assigned; writing _order directly
    /// skips the label.
    /// </summary>
    public string m_order
    {
        set
        {
            _order = value;
            if (label)
            {
                label.text = _order;
            }
        }
        get
        {
            return _order;
        }
    }

    public Vector2 position
    {
        set
        {
            m_RectTransf.anchoredPosition = (value);
        }
        get
        {
            return m_RectTransf.anchoredPosition;
        }
    }

    public Vector2 size
    {
        set
        {
            m_RectTransf.sizeDelta = value;
        }
        get
        {
            return m_RectTransf.sizeDelta;
        }
    }

    public float angleZ
    {
        set
        {
            // Replaces the whole rotation with a pure Z rotation. The getter returns Unity's
            // normalised angle, so setting -90 reads back as 270.
            transform.rotation = Quaternion.Euler(0,0,value);
        }
        get
        {
            return transform.eulerAngles.z;
        }
    }


    RectTransform _RectTransf;
    Image image;
    public string _order;


    RectTransform m_RectTransf
    {
        get
        {
            if (null == _RectTransf)
            {
                _RectTransf = GetComponent<RectTransform>();
            }
            return _RectTransf;
        }
    }

    private void Awake()
    {
        // Needs an Image on the same GameObject, because its colour is read immediately.
        image = GetComponent<Image>();
        COLOR_NORMAL = image.color;
    }

    void Update()
    {
        UpdateDrag();
        UpdateSelected();
    }



    public void OnSelect_Out()
    {
        image.color = COLOR_NORMAL;
    }

    public void OnSelect_In()
    {
        image.color = COLOR_SELECT;
    }

    void UpdateSelected()
    {
        if(null == selectedItem)
        {
            return;
        }
    }

    void UpdateDrag()
    {
        if (!isDraged)
        {
            return;
        }

        // Uses world coordinates, unlike the anchored position property. The Vector2 cast sets z
        // to 0, and a camera tagged MainCamera is required.
        transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }


}
