/*
 * Base class for full windows. Init records the window name; Open activates the object, moves it
 * above its siblings and counts opens; Close deactivates it and hides the shared hand tip.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// 窗口基类
/// </summary>
public class WindowBase : GameBase
{
    public WindowName m_WindowName { get; private set; }
    public int OpenTimes { get; private set; }
    public Depth m_Depth;
    [HideInInspector]
    public bool IsOpen = false;

    protected override void OnAwake()
    {
    }

    public virtual void Init(WindowName Name)
    {
        m_WindowName = Name;
    }

    public virtual void Open()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }
        // As the last sibling, the window draws above the other windows under the same parent.
        transform.SetAsLastSibling();
        IsOpen = true;
        OpenTimes++;
    }

    public virtual void Close()
    {
        if (this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(false);
        }
        IsOpen = false;
        // Closing any window also clears a hand hint that may have been pointing into it.
        UIRoot.Instance.HideHandTip();
    }

    public void Btn_CloseWindow()
    {
        Close();
    }
}
