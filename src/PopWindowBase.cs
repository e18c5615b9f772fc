/*
 * Base for popup windows managed by PopWindowManager. Init stores the name, wires the default
 * close button and prepares the open/close effect. Open shows the window on top, updates the
 * manager's mask and plays the open effect. Close plays the close effect and only then runs
 * OnClose, which hides the window, fires and clears onCloseDoOnce, and reports back to the
 * manager. AddBtnLsnOnCloseOnce turns a button into a one-shot close that runs a callback after
 * the window hides.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class PopWindowBase : GameBase
{
    /// <summary>
    /// 是不是单例弹窗
    /// </summary>
    public bool isSinglePop = true;

    /// <summary>
    /// 窗口名
    /// </summary>
    public PopWindowName m_PopWindowName { get; private set; }

    /// <summary>
    /// 窗口深度类型
    /// </summary>
    public PopDepth m_Depth;

    /// <summary>
    /// 弹窗所附带的特效模块
    /// </summary>
    public PopWindowBaseEffect _popEffect;

    /// <summary>
    /// 当前窗口默认关闭按钮
    /// 也可使用叉叉等关闭，只需要绑定方法Close()
    /// </summary>
    public UIButton defaultCloseButton;


    /// <summary>
    /// 窗口关闭时，做一次操作
    /// </summary>
    public UnityEvent onCloseDoOnce;

    [HideInInspector]
    public bool IsOpen;

    protected override void OnAwake()
	{

	}

    /// <summary>
    /// 初始化接口
    /// </summary>
    public virtual void Init(PopWindowName Name)
    {
        m_PopWindowName = Name;
        if (defaultCloseButton != null)
        {
            defaultCloseButton.onClick.AddListener(() =>
            {
                PopWindowManager.Instance.CloseWindow(m_PopWindowName);
            });
        }

        // Init must run before Open or Close, because when no effect is assigned in the Inspector,
        // this is where _popEffect is created.
        if (_popEffect == null)
        {
            _popEffect = new PopWindowBaseEffect();
        }
        _popEffect.CreateEffect(transform.GetComponent<RectTransform>());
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
        transform.SetAsLastSibling();

        IsOpen = true;

        PopWindowManager.Instance.UpdateMaskVisible();

        _popEffect.Open(null);
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void Close()
    {
        // Hiding, the onCloseDoOnce callbacks and the manager notice all wait until the close
        // effect finishes and calls OnClose.
        _popEffect.Close(OnClose);
    }

    /// <summary>
    /// 关闭时不播放动画
    /// </summary>
    protected void CloseImmediate()
    {
        OnClose();
    }

    protected virtual void OnClose()
    {
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }

        IsOpen = false;

        //当弹窗关闭时，如果给onCloseDoOnce赋予了方法，将会执行哦！！！
        if (null != onCloseDoOnce)
        {
            onCloseDoOnce.Invoke();
            // Listeners are cleared after they are invoked, so each added action runs on one close
            // only.
            onCloseDoOnce.RemoveAllListeners();
        }

        PopWindowManager.Instance.OnPopClosed(this);
    }

    /// <summary>
    /// 添加按钮监听器 
    /// 使用方式为：AddBtnLsnOnCloseOnce(_btnConfirm, () => { 调用方法 });
    /// </summary>
    protected void AddBtnLsnOnCloseOnce(Button button, UnityAction onClose, bool showTransition = false)
    {
        button.onClick.AddListener(() =>
        {
            // Removes every listener on the button, not just this one, so a second click does
            // nothing until listeners are added again.
            button.onClick.RemoveAllListeners();

            onCloseDoOnce.AddListener(onClose);
            if (!showTransition)
            {
                Close();
            }
            else
            {
                // With a transition the close effect is skipped, and the window closes immediately
                // from the transition callback.
                UIRoot.Instance.ShowTransition(() =>
                {
                    //隐藏过渡界面同时关闭窗口
                    CloseImmediate();
                });
            }
        });
    }

    /// <summary>
    /// Same as the Button overload, for UIButton.
    /// </summary>
    protected void AddBtnLsnOnCloseOnce(UIButton button, UnityAction onClose, bool showTransition = false)
    {
        button.onClick.AddListener(() =>
        {
            button.onClick.RemoveAllListeners();

            onCloseDoOnce.AddListener(onClose);
            if (!showTransition)
            {
                Close();
            }
            else
            {
                UIRoot.Instance.ShowTransition(() =>
                {
                    //隐藏过渡界面同时关闭窗口
                    CloseImmediate();
                });
            }
        });
    }
}
