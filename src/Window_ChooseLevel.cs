/*
 * Level selection window that pages through riddle levels, six to a page. Init builds the page
 * list once and wires the buttons, drag and game events. Open hands the pages to the list renderer
 * and jumps to the page of the last unlocked level. Half a second later it runs first-time guides,
 * and it runs the sign-in and version checks only when no guide starts. The arrow buttons and
 * horizontal drags move currentSelectIndex between 0 and lastPageIndex, and UpdatePage refreshes
 * the counter and greys out the button at either end.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 选择关卡
/// </summary>
public class Window_ChooseLevel : WindowBase
{   
    //课堂
    public UIButton classRoom;
    public UIButton left;
    public UIButton right;
    public Text page;
    //铃铛
    public Transform bell;
    //关卡列表
    public DynamicInfinityListRenderer m_Dl;
    public UIDrag handlerLsn;

    const int LEVEL_PER_PAGE = 6;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        InitDataProvider();
        AddListener();
    }

    void AddListener()
    {
        m_Dl.InitRendererList(OnSelectRiddleLevelHandler);
        classRoom.onClick.AddListener(EnterHangUpGame);
        left.onClick.AddListener(OnSelectLeftHandler);
        right.onClick.AddListener(OnSelectRightHandler);
        handlerLsn.onEndDrag.AddListener(this.DragMap);

        // UpdateNotice runs on every PerSecond event but does nothing while the window is closed.
        EventCentre.AddListener(GameEventType.PerSecond, UpdateNotice);
        EventCentre.AddListener(GameEventType.OnCompleteRiddleGame, OnRiddleComplete);
    }

    void OnRiddleComplete()
    {
        // With -1, the next Open recomputes the page from the last unlocked level.
        currentSelectIndex = -1; //强行更新页面
    }

    void InitDataProvider()
    {
        if (null != DataProvider)
        {
            return;
        }
        DataProvider = new List<List<int>>();
        var triggerDatas = Singleton<GameDataManager>.Instance._RiddleTriggerConfigs.DataDic;
        var levels = Singleton<GameDataManager>.Instance._RiddleLevelConfigs.DataDic;
        // Only as many levels as both configs cover are listed; for example, 14 levels and 20
        // triggers give 14.
        var levelCount = Mathf.Min(triggerDatas.Count, levels.Count);
        DebugTools.LogNormal(string.Format("Read Level: Config Count = {0},Trigger Count = {1}", levels.Count, triggerDatas.Count), new Color(.9f, .5f, .7f));

        // Pages of six, the last one partial: with 14 levels this gives 3 pages, the third holding
        // levels 1013 and 1014.
        int pageCount = Mathf.CeilToInt(levelCount / (float)LEVEL_PER_PAGE);
        int key = 1;
        for (int p = 0; p < pageCount; p++)
        {
            var page = new List<int>();
            for (int t = 0; t < LEVEL_PER_PAGE && key <= levelCount; t++)
            {
                // IDs are generated as 1001, 1002 and so on rather than read from the config
                // dictionaries' keys.
                page.Add(1000+key++);
            }
            DataProvider.Add(page);
        }

        //重做一个空关
        DataProvider.Add(new List<int>());
        // The count includes the appended empty page, so 14 levels report 4.
        DebugTools.LogNormal(string.Format("ChoosLevel Inited , PageCount = {0}", DataProvider.Count));
    }


    int currentSelectIndex = -1;
    int lastPageIndex
    {
        get
        {
            // The appended empty page holds the last index, so with 14 levels this is 3.
            return Mathf.Max(0, DataProvider.Count - 1);
        }
    }

    List<List<int>> DataProvider;
    readonly string TIMER_KEY_CHECK = "ChooseLevelStart";
    public override void Open()
    {
        base.Open();

        m_Dl.SetDataProvider(DataProvider);

        if (currentSelectIndex == -1)
        {
            currentSelectIndex = GetLocationPageIndex();
        }
        // Clamps the -1 that GetLocationPageIndex returns when the last unlocked ID is 1000 or
        // below.
        currentSelectIndex = Mathf.Max(0, currentSelectIndex);
        m_Dl.LocateRenderItemAtIndex(currentSelectIndex, 0);
        UpdatePage();

        UpdateNotice();
        SoundManager.Instance.PlayBGM(SoundName.bgm_start);

        // Close breaks this timer through TIMER_KEY_CHECK. OnNormalOpen runs only when neither
        // guide was started.
        MonoSingleton<TimerManager>.Instance.AddTimer(TIMER_KEY_CHECK,.5f, () =>
        {
            bool isGuide = false;

            //第一次打开ChooseLevel界面时高亮第一关
            if (OpenTimes <= 1)
            {
                var nd = ChooseLevel_PageItemRender.FindItem("1001");
                if (null != nd)
                {
                    GuidePoint.SetGuide(GuideID.EnterRiddle, 0, nd.GetComponent<UIButton>(), nd.GetComponent<RectTransform>());
                    isGuide |= MonoSingleton<GuideManager>.Instance.StartGuide(GuideID.EnterRiddle);
                }        
            }      

            // When the Riddle guide can no longer run but HangUpGame can, the EnterHangUpGame
            // guide is started instead.
            if (!MonoSingleton<GuideManager>.Instance.CheckCanGuide(GuideID.Riddle))
            {
                if (MonoSingleton<GuideManager>.Instance.CheckCanGuide(GuideID.HangUpGame))
                {
                    isGuide |= MonoSingleton<GuideManager>.Instance.StartGuide(GuideID.EnterHangUpGame);
                }
            }

            if (!isGuide)
            {
                OnNormalOpen();
            }
        });
    }

    private void OnNormalOpen()
    {
        SignCheck();
        MonoSingleton<VersionUpdateManager>.Instance.CheckVersionUpdate();
    }

    public override void Close()
    {
        base.Close();

        MonoSingleton<TimerManager>.Instance.BreakTimer(TIMER_KEY_CHECK);
    }

    int GetLocationPageIndex()
    {
        var data = Singleton<GameDataManager>.Instance;
        // Uses 6 to match LEVEL_PER_PAGE: a last unlocked ID of 1007 gives ceil(7/6) - 1 = 1, the
        // second page, and 1006 gives 0.
        return Mathf.CeilToInt((data.GetLastUnlockLevelID() - 1000) / 6f) - 1;
    }

    //滑动地图
    void DragMap(PointerEventData data)
    {
        // Positive when the pointer ended left of where it was pressed, which turns to the next
        // page; moves of 2 pixels or less do nothing.
        var xDif = data.pressPosition.x - data.position.x;
        // Dragging turns pages only while the current guide ID is the enum's zero value.
        if (0 == (int)MonoSingleton<GuideManager>.Instance.currentGuideID)
        {
            if (xDif > 2)
            {
                OnSelectRightHandler();
            }
            else if (xDif < -2)
            {
                OnSelectLeftHandler();
            }
        }
      
    }

    //今日是否需要签到
    void SignCheck()
    {
        bool canSign = SignManager.Instance.CanSign();
        if (canSign)
        {
            MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Sign>(PopWindowName.Pop_Sign);
        }
    }


    //铃铛提醒
    void UpdateNotice()
    {
        if (IsOpen)
        {          
            // True when the student count differs from the count that Window_HangUp stored at its
            // last check.
            var _unShowNewStudent = !(Singleton<GameDataManager>.Instance._StudentNumberLastCheck == Singleton<GameDataManager>.Instance._PlayerData.studentTotal.Count);
            bell.gameObject.SetActive(Singleton<GameDataManager>.Instance.IsFullOutLineBonus() || _unShowNewStudent);
        }
    }

    void OnSelectLeftHandler()
    {
        // The index is decremented and then clamped, so from page 0 it stays at 0.
        currentSelectIndex = Mathf.Max(0, --currentSelectIndex);
        m_Dl.LocateRenderItemAtIndex(currentSelectIndex, .5f);
        UpdatePage();
    }
    void OnSelectRightHandler()
    {
        // The index cannot move past lastPageIndex, which is the empty page.
        currentSelectIndex = Mathf.Min(lastPageIndex, ++currentSelectIndex);
        m_Dl.LocateRenderItemAtIndex(currentSelectIndex, .5f);
        UpdatePage();
    }

    void UpdatePage()
    {
        // The counter is one-based and counts the empty page, so the second of four pages shows
        // "2/4".
        page.text = string.Format("{0}/{1}", (currentSelectIndex+1).ToString(), DataProvider.Count.ToString());

        //设置按钮灰否
        SetGreyStyle(left.gameObject.GetComponentInChildren<Image>(), currentSelectIndex == 0);
        SetGreyStyle(right.gameObject.GetComponentInChildren<Image>(), currentSelectIndex == lastPageIndex);
    }

    void SetGreyStyle(Image image,bool isGrey)
    {
        if (null == image)
        {
            return;
        }

        if (isGrey)
        {
            image.material = Singleton<MaterialManager>.Instance.GetMaterial(MaterialType.ImageGrey);
        }
        else
        {
            image.material = null;
        }
    }

    //进入练习题
    void OnSelectRiddleLevelHandler(DynamicInfinityItem item, params object[] args)
    {
        // args[0] must be a boxed int level index.
        var index = (int)args[0];
        //选择练习题
        Singleton<GameDataManager>.Instance.LoadLevel(index);
        //检查强制支付
        if(!Singleton<GameDataManager>.Instance.CanPayForLevel())
        {
            // LoadLevel has already run when the payment check fails, so the level stays loaded
            // and this window stays open.
            return;
        }
   
        // Inside the transition, the riddle view opens before this window closes; EnterHangUpGame
        // does the reverse and closes first.
        UIRoot.Instance.ShowTransition(() =>
        {
            MonoSingleton<GameViewManager>.Instance.OpenWindow<GameView_Riddle>(GameViewName.GameView_Riddle);
            WindowManager.Instance.CloseWindow(WindowName.Window_ChooseLevel);
        });
    }

    void EnterHangUpGame()
    {
        UIRoot.Instance.ShowTransition(() =>
        {
            WindowManager.Instance.CloseWindow(WindowName.Window_ChooseLevel);
            MonoSingleton<GameViewManager>.Instance.OpenWindow<GameView_HangUp>(GameViewName.GameView_HangUp);
        });
    }
}
