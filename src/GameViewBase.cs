/*
 * Base for full-screen game views driven by an owning manager: Init records the view name, Open
 * activates the object and moves it last among its siblings, Close deactivates it, and IsOpen
 * follows whichever of the two ran last.
 */
using UnityEngine;

public class GameViewBase : GameBase
{
    /// <summary>
    /// 窗口名
    /// </summary>
    public GameViewName m_WindowName { get; private set; }

    /// <summary>
    /// 窗口深度类型
    /// </summary>
    public GameViewDepth m_Depth;

    [HideInInspector]
    public bool IsOpen;

	protected override void OnAwake()
	{

	}

	/// <summary>
	/// 初始化接口
	/// </summary>
	public virtual void Init(GameViewName Name)
    {
        m_WindowName = Name;
    }

    /// <summary>
    /// 打开窗口
    /// </summary>
    public virtual void Open()
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        // The last sibling draws on top within its parent, so reopening a view that is already
        // active still raises it.
        transform.SetAsLastSibling();
		IsOpen = true;
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public virtual void Close()
    {
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
		IsOpen = false;
	}

    /// <summary>
    /// 按钮回调-关闭窗口
    /// </summary>
    public void Btn_CloseWindow()
    {
        Close();
    }
}
