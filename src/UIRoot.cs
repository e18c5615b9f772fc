/*
 * Scene-wide UI hub reached through the static Instance, which Awake sets. Init must be called
 * before use: it caches the Canvas, initializes the transition manager, fits the CanvasScaler to
 * the screen aspect, prebuilds the HUD text tweens, and creates the mouse effect that Update
 * drives each frame. The remaining methods are shared UI services: center messages, focus and
 * editor-only top text, scene transitions, screen shake, hand-tip hints, UGUI raycasts under the
 * mouse and a popup gate tied to level progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System; //默认动作
using System.Collections; //ienumerator
using System.Collections.Generic; //IList接口
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Diagnostics;

public class UIRoot : MonoBehaviour
{
    public static UIRoot Instance { get; private set; }
    public RectTransform[] m_WindowPanels;
    public RectTransform[] m_GameViewPanels;
    public RectTransform[] m_PopWindowPanels;
    [Space(10)]
    public Transform m_MouseEffect;
    public MouseEffect m_mouseEffectTool;
    public Transform m_HandTip;
    public Transform m_popMask;
    public Transform m_popBlockMask;
    public TransitionManager m_transManager;
    public Text m_TopText;
    private Sequence m_TopTextTweener;
    public Text m_CenterFocusText;
    private Sequence m_CenterFocusTextTweener;

    public Transform m_CenterMessageNode;
    public RectTransform m_RegionResolutionTran;
    private Tweener shakeTweener;
    /// <summary>
    /// Width divided by height, written by ScreenAdapt; it stays 1 until Init runs.
    /// </summary>
    [HideInInspector]
    public float m_ScreenAspect = 1;

    /// <summary>
    /// Scale and size of the full-screen layout, filled by ScreenAdapt during Init.
    /// </summary>
    [Space(10)]
    internal Vector3 m_FullScreenScale;
    internal Vector2 m_FullScreenSize;

    bool IsPad;
    public Canvas m_Canvas { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    public void Init()
    {
        m_Canvas = GetComponent<Canvas>();
        m_transManager.Init();
        ScreenAdapt();
        MakeEffectAtFirst();
        // Update dereferences this every frame, so Init must run before the first Update.
        m_mouseEffectTool = new MouseEffect(m_MouseEffect, 0.1f, 2);
    }

    private void ScreenAdapt()
    {
        CanvasScaler tScaler = GetComponent<CanvasScaler>();
        float referAspect = tScaler.referenceResolution.x / tScaler.referenceResolution.y;
        float screenAspect = Screen.width / (float)Screen.height;
        m_ScreenAspect = screenAspect;
        DebugTools.LogNormal("屏幕宽度:" + Screen.width);
        DebugTools.LogNormal("屏幕高度:" + Screen.height);
        DebugTools.LogNormal("屏幕宽高比:" + screenAspect);

        // When the screen is narrower than the reference aspect, the scaler matches width and the
        // full-screen size stays at the reference resolution.
        if (referAspect > screenAspect)
        {
            tScaler.matchWidthOrHeight = 0;
            m_FullScreenScale = Vector3.one;
            m_FullScreenSize = tScaler.referenceResolution;
            IsPad = true;
        }
        else
        {
            tScaler.matchWidthOrHeight = 1;
            // Wider screens match height against a fixed 1136x640 layout: on 2436x1125, hh =
            // 1125/640 ≈ 1.758 and ss = 2436/(1136 × 1.758) ≈ 1.22, giving a full-screen size of
            // about 1386x781.
            float hh = Screen.height / 640f;
            float ss = Screen.width / (1136f * hh);
            m_FullScreenScale = new Vector3(ss, ss, 1);
            m_FullScreenSize = new Vector2(1136 * ss, 640 * ss);
        }
    }

    public Transform GetBaseWindowDepth(object type)
    {
        return null;
    }

    public List<RaycastResult> MousePointCheck_UGUI()
    {
        // Builds a pointer event at the current mouse position and returns every UGUI hit that
        // EventSystem.RaycastAll finds, in the sorted order it produces; the list is empty when
        // nothing is under the pointer.
        PointerEventData ponterData = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        ponterData.pressPosition = Input.mousePosition;
        ponterData.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(ponterData, results);
        return results;
    }

    public bool PopUnReliable()
    {
        // Opens Pop_UnReliable and returns true only when the app is flagged unreliable and the
        // last unlocked level is 1015 or higher, so a caller can stop its own flow on true.
        if (!GameManager.IsAppReliable && Singleton<GameDataManager>.Instance.GetLastUnlockLevelID() >= 1015)
        {
            MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_UnReliable>(PopWindowName.Pop_UnReliable);
            return true;
        }
        else
        {
            return false;

        }
    }
    #region Effect_HUD

    private void MakeEffectAtFirst()
    {
        float duration_Up = 0.2f;
        float duration_Stop = 2f;
        // Both sequences are built once and paused with auto-kill off so each Show call can
        // Restart them; the top text fades to white in 0.2 s, turns red over 2 s, then fades out
        // in 0.2 s.
        m_TopTextTweener = DOTween.Sequence();
        m_TopTextTweener.Append(m_TopText.DOColor(Color.white, duration_Up));
        m_TopTextTweener.Append(m_TopText.DOColor(Color.red, duration_Stop));
        m_TopTextTweener.Append(m_TopText.DOColor((new Color(1, 1, 1, 0)), duration_Up));
        m_TopTextTweener.SetAutoKill(false).Pause();

        float duration_up = 0.3f;
        float duration2 = 0.3f;
        float duration_Stop2 = 0.5f;

        m_CenterFocusTextTweener = DOTween.Sequence();
        m_CenterFocusTextTweener.Append(m_CenterFocusText.transform.DOScale(Vector3.one, duration_up));
        // Insert at time 0 runs the fade-in alongside the scale-up; the fade-out then waits 0.5 s,
        // so one run lasts about 1.1 s.
        m_CenterFocusTextTweener.Insert(0, m_CenterFocusText.DOColor(new Color(1, 1, 1, 1), duration_up));
        m_CenterFocusTextTweener.Append(m_CenterFocusText.DOColor(new Color(1, 1, 1, 0), duration2).SetDelay(duration_Stop2));
        m_CenterFocusTextTweener.SetAutoKill(false).Pause();

    }
    /// <summary>
    /// 屏幕顶部显示测试文本
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    public void ShowTopTestLog(string Text)
    {
        // The Conditional UNITY_EDITOR attribute removes calls to this method from non-editor
        // builds.
        if (null == m_TopText) { return; };
        m_TopText.text = Text;
        m_TopText.gameObject.SetActive(true);
        m_TopTextTweener.Restart();
    }

    public void ShowCenterFocusTxt(string text)
    {
        if (null == m_CenterFocusText) { return; }
        m_CenterFocusText.text = text;
        m_CenterFocusText.gameObject.SetActive(true);
        m_CenterFocusTextTweener.Restart();
    }

    public void ShowMessageCenter(string text)
    {
        ShowMessageCenter(text, Color.white, 0);
    }
    public void ShowMessageCenter(string text, Color color, int iconStyle)
    {
        // The child nodes are looked up by path on every call; Play restarts the Start state at
        // time 0, so a new message replaces one that is still showing.
        Text messageText = m_CenterMessageNode.Find("Text").GetComponent<Text>();
        Animator m_CenterMessageAnim = m_CenterMessageNode.GetComponent<Animator>();
        Image backImage = m_CenterMessageNode.Find("Image").GetComponent<Image>();
        var displayTool = m_CenterMessageNode.Find("Text/Icon").GetComponent<DisplayChildSwitchTool>();
        messageText.text = text;
        messageText.color = new Color(1, 1, 1, 0);
        backImage.color = new Color(0, 0, 0, 0);
        displayTool.Display(iconStyle);
        m_CenterMessageAnim.Play("Start", 0, 0);
    }
    public void ShowMessage_HP(int value)
    {
        // Positive values get a plus sign, negatives keep their own minus, and zero shows as "0".
        string showText = (value > 0 ? "+" : "") + value;
        ShowMessageCenter(showText, new Color(1, 0.25f, 0.25f, 1), 1);
    }
    public void ShowMessage_Student(string value)
    {
        string showText = "+" + value;
        ShowMessageCenter(showText, new Color(0, 0, 0, 1), 2);
    }
    public void ShowMessage_Lp(string value)
    {
        string showText = "+" + BigDecimal.ToScientific(value);
        ShowMessageCenter(showText, new Color(0, 0, 0, 1), 3);
    }
    #endregion
    #region Transition

    public void ShowTransition(UnityEngine.Events.UnityAction inscene)
    {
        // The out-transition is played from inside the InScene callback, after inscene has run.
        m_transManager._transition.InScene(() =>
        {
            if (inscene != null)
            {
                inscene();
            }
            m_transManager._transition.OutScene(null);
        });
    }
    public void ShowTransition_In(UnityEngine.Events.UnityAction inscece = null)
    {
        m_transManager._transition.InScene(inscece);
    }

    public void ShowTransition_Out(UnityEngine.Events.UnityAction outScene = null)
    {
        m_transManager._transition.OutScene(outScene);

    }

    #endregion

    public void DoShake()
    {
        // Stopping first keeps two shake tweens from fighting over the anchored position.
        StopShake();
        // Horizontal-only shake with strength 8 and vibrato 50 over 0.5 s; OnComplete snaps the
        // panel back to the origin.
        shakeTweener = m_RegionResolutionTran.DOShakeAnchorPos(0.5f, new Vector2(8, 0), 50, 180, false, false).SetEase(Ease.Linear).SetAutoKill(true).OnComplete(() =>
         {
             m_RegionResolutionTran.anchoredPosition = Vector2.zero;
         });
    }

    public void DoShakeLoop()
    {
        StopShake();
        // With endless loops this tween never completes on its own, so StopShake is what ends it
        // and resets the position.
        shakeTweener = m_RegionResolutionTran.DOShakeAnchorPos(0.5f, new Vector2(8, 0), 50, 180, false, false).SetEase(Ease.Linear).SetLoops(-1).SetAutoKill(true).OnComplete(() =>
         {
             m_RegionResolutionTran.anchoredPosition = Vector2.zero;
         });
    }

    public void StopShake()
    {
        if (shakeTweener != null)
        {
            shakeTweener.Pause();
            // Complete is called after Pause so the tween finishes at once, and the position is
            // reset to zero here too. Complete does nothing on an endless loop, so the tween is
            // also killed.
            shakeTweener.Complete();
            m_RegionResolutionTran.DOKill();
            shakeTweener = null;
            m_RegionResolutionTran.anchoredPosition = Vector2.zero;
        }
    }

    public void ShowHandTipClick(Vector2 position, float duration = 0)
    {
        m_HandTip.transform.position = position;
        m_HandTip.gameObject.SetActive(true);
        m_HandTip.GetComponent<Animator>().Play("Start", 0, 0);
        // A duration of zero or less leaves the hint showing until HideHandTip is called;
        // otherwise a timer named "HandTipClick" hides it after that many seconds.
        if (duration > 0)
        {
            MonoSingleton<TimerManager>.Instance.AddTimer("HandTipClick", duration, () => { HideHandTip(); });
        }
    }

    public void HideHandTip()
    {
        // The early return makes repeated hides harmless, which matters because WindowBase.Close
        // calls this on every close.
        if (!m_HandTip.gameObject.activeInHierarchy) { return; }
        m_HandTip.GetComponent<Animator>().Play("Null", 0, 0);
        m_HandTip.gameObject.SetActive(false);
    }

    public void NoAdFill()
    {
        ShowMessageCenter("没有获取到视频，请检查您的网络后重试。");
    }

    public void MouseEffectDown()
    {
        m_mouseEffectTool.MouseDown();
    }

    public void MouseEffectUp()
    {
        m_mouseEffectTool.MouseUp();
    }

    void Update()
    {
        m_mouseEffectTool.Update();
    }

    public void SetPosOnMouse(Transform forSet)
    {
        // Maps the mouse through the main camera and then sets z to 0, so the target lands on the
        // z = 0 plane.
        Vector3 mousePostion = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePostion.z = 0;
        forSet.position = mousePostion;
    }
}
