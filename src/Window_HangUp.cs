/*
 * Idle-play window that shows learn points, classmate count and remaining days, and drives day
 * ticks and class-committee patrols. Init subscribes to game events and starts a timer that
 * repeats every SecondPerDay seconds. Its AfterDay handler counts days down and opens the month
 * and final test popups. Open handles the first-visit guide or the offline bonus, resumes any
 * saved patrol and refreshes the board. Patrol events toggle a one-second countdown that writes
 * the remaining time to player data, where PatrolContinue reads it on the next Open.
 */
using System;
using DG.Tweening;
using TMPro;
using UI;
using UI.ActiveButton;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


//挂机界面
public class Window_HangUp : WindowBase
{
    //外出巡逻
    public UIButton GoPatrol;
    //班委
    public UIButton btnClassCommittee;
    //人数
    public TextMeshProUGUI classmateNumber;
    //获得学分
    public TextMeshProUGUI learnPoint;
    //剩余天数
    public TextMeshProUGUI learnDay;
    /// <summary>
    /// Shows the patrol countdown as mm:ss and is cleared when the patrol ends.
    /// </summary>
    public TextMeshProUGUI partrolRemain;
    //文本
    public TextsCreator _textsCreator;
    //文本表演终点
    public Transform _textsMoveto;
    public BonusButton scoreList;

    public Transform help;
    public UIButton helpClose;
   
    Tweener _learnPointTween;

    /// <summary>
    /// Shared with Window_ChooseLevel, whose bell lights up when this stored count differs from the
    /// current student total.
    /// </summary>
    int classmateNumberOnLastOpen
    {
        get { return Singleton<GameDataManager>.Instance._StudentNumberLastCheck; }
        set { Singleton<GameDataManager>.Instance._StudentNumberLastCheck = value; }
    }

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        AddListener();
        InitTween();
    }

    void InitTween()
    {
        var duration = .5f;
        // Yoyo with two loops grows the size by half and back, for example 36 to 54 to 36, with
        // each leg taking duration.
        var to = (int)(learnPoint.fontSize * 1.5f);
        _learnPointTween = DOTween.To(() => learnPoint.fontSize, x => learnPoint.fontSize = x, to, duration).
            SetLoops(2, LoopType.Yoyo);
        // With AutoKill off and the tween paused, it survives completion and can be replayed with
        // Restart.
        _learnPointTween.SetAutoKill(false).Pause();        
    }

    public override void Open()
    {
        base.Open();

        // When PopUnReliable returns true, the rest of Open is skipped, including the first-visit
        // check, patrol resume, board refresh and broadcast.
        if (UIRoot.Instance.PopUnReliable())
        {
            return;
        }
        CheckAtFirst();
        PatrolContinue();
        UpdateBorad();

        EventCentre.Broadcast(GameEventType.OnEnterHangUpGame);
    }

    public override void Close()
    {
        base.Close();
        Singleton<GameDataManager>.Instance.RecordOffLineTime();
    }

    void OnAppPause(OnAppPauseArgs args)
    {
        // The listener stays registered after Close, so only an open window records offline time
        // or checks the offline bonus.
        if (!IsOpen)
        {
            return;
        }

        DebugTools.LogWithClass<Window_HangUp>(string.Format("pause {0}",args.isPause));
        if (args.isPause)
        {
            Singleton<GameDataManager>.Instance.RecordOffLineTime();
        }
        else
        {
            Singleton<GameDataManager>.Instance.CheckOfflineBonus();
        }
    }

    private void AddListener()
    {
        EventCentre.AddListener<OnChangeLearnPointArgs>(GameEventType.OnChangeLearnPoint,UpdateLearnPoint);
        EventCentre.AddListener(GameEventType.OnGetStudent, UpdateClassmates);
        EventCentre.AddListener<OnAppPauseArgs>(GameEventType.OnAppPause, OnAppPause);
        GoPatrol.onClick.AddListener(ChooseLevels);
        btnClassCommittee.onClick.AddListener(OnClickClassCommittee);
        EventCentre.AddListener(GameEventType.OnPatrolStart, OnPatrolStart);
        EventCentre.AddListener(GameEventType.OnPatrolFinish, OnPatrolFinish);

        var daySecond =  Singleton<GameDataManager>.Instance._GameConfig.SecondPerDay;
        // Registered once in Init, so it keeps firing while the window is closed; AfterDay ignores
        // ticks while closed or paused.
        MonoSingleton<TimerManager>.Instance.AddTimerRepeat("AfterDay", daySecond, AfterDay);
    }

    //第一次进来
    void CheckAtFirst()
    {
        // On the first entry, play is paused until the HangUpGame guide's callback unpauses it;
        // later entries get the offline bonus and the new-student popup instead.
        if (Singleton<GameDataManager>.Instance._PlayState.PlayHangupStates.EnterHangUpGameTimes == 0)
        {
            GameBase.SetPauseAll(true);
            MonoSingleton<GuideManager>.Instance.StartGuide(GuideID.HangUpGame,()=> { GameBase.SetPauseAll(false); });
        }
        else
        {
            Singleton<GameDataManager>.Instance.CheckOfflineBonus();
            NewStudentGetNumber();
        }
        
    }

    //前往练习题
    void ChooseLevels()
    {
        UIRoot.Instance.ShowTransition(() =>
        {
            MonoSingleton<GameViewManager>.Instance.CloseWindow(GameViewName.GameView_HangUp);
            WindowManager.Instance.OpenWindow<Window_ChooseLevel>(WindowName.Window_ChooseLevel);
        });
    }

    void AfterDay()
    {
        if (!IsOpen)
        {
            return;
        }
        if (IsPaused)
        {
            return;
        }

        //每日剩余遍历
        var day = Singleton<GameDataManager>.Instance._PlayerData.dayRemaining;
        // A negative saved value is treated as 0 and opens the final test.
        day = Mathf.Max(0, day);
        // This branch leaves dayRemaining at 0, so each later tick takes it again.
        if (0 == day)
        {
            GetPerformace_Final();
        }
        else
        {
            // The month check runs before the decrement: at 60 days a bonus is offered, and then
            // 59 is stored.
            if (0 == day % 30)
            {
                scoreList.NewBonus(Singleton<GameDataManager>.Instance._GameConfig.MonthGiftLifeTime, GetPerformace_Month);
            }
            Singleton<GameDataManager>.Instance._PlayerData.dayRemaining = Mathf.Max(0, day - 1);
            UpdateRemainDay();
            // Saves when the new value is a multiple of 5, for example going from 56 to 55 or from
            // 1 to 0.
            if (Singleton<GameDataManager>.Instance._PlayerData.dayRemaining % 5 == 0)
            {
                Singleton<GameDataManager>.Instance.SavePlayerData();
            }
        }
    }

    void GetPerformace_Month()
    {        
        MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_MonthTest>(PopWindowName.Pop_MonthTest);
    }

    void GetPerformace_Final()
    {
        MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_FinalTest>(PopWindowName.Pop_FinalTest);
    }

    public void UpdateBorad()
    {
        UpdateLearnPoint();
        UpdateClassmates();
        UpdateRemainDay();
    }

    void UpdateRemainDay()
    {
        learnDay.text = string.Format("{0}天", Singleton<GameDataManager>.Instance._PlayerData.dayRemaining);
    }

    void UpdateLearnPoint()
    {
        UpdateLearnPoint(null);
    }

    void UpdateLearnPoint(OnChangeLearnPointArgs args)
    {
        // Null args, an empty value or a negative append only refresh the total. A non-negative
        // append first floats its text toward _textsMoveto.
        if(null == args||string.IsNullOrEmpty(args.appendValue) || !BigDecimal.IsBiggerOrEqualThan(args.appendValue,"0"))
        {
            learnPoint.text = BigDecimal.ToScientific(Singleton<GameDataManager>.Instance.LearnPoint.ToString());
            return;
        }
        else
        {
            var duration = .5f;
            var append = BigDecimal.ToScientific(args.appendValue);
            // The total is read again when the floating text finishes, and then the font pulse
            // replays.
            var callback = new Action(()=> {
                learnPoint.text = BigDecimal.ToScientific(Singleton<GameDataManager>.Instance.LearnPoint.ToString());
                _learnPointTween.Restart();
            });
            _textsCreator.Show(append, _textsMoveto.position, duration, callback);
        }
    }

    void UpdateClassmates()
    {
        classmateNumber.text = string.Format("x{0}", Singleton<GameDataManager>.Instance._PlayerData.studentTotal.Count);
    }

    //如果有新同学则显示
    void NewStudentGetNumber()
    {
        var current = Singleton<GameDataManager>.Instance._PlayerData.studentTotal.Count;
        var dif = current - classmateNumberOnLastOpen;

        // A stored count of 0 counts as no baseline and shows no popup; 5 stored and 8 now shows
        // "X3".
        if(classmateNumberOnLastOpen > 0)
        {
            if (dif > 0)
            {
                var pop = MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_GetStudent>(PopWindowName.Pop_GetStudent);
                pop.studentNumber.text = string.Format("X{0}", dif);
            }
        }

        // The baseline is updated in every case, so each gain is reported once.
        classmateNumberOnLastOpen = current;
    }

    //班委
    void OnPatrolStart()
    {
        // Waits 0.1 seconds before showing the indicator and starting the once-per-second
        // countdown refresh.
        MonoSingleton<TimerManager>.Instance.AddTimer("PatrolUpdateDelay", .1f,()=> 
        {
            ToggleClassCommittee(true);
            UpdateClassCommitteeTimeRemain();
            MonoSingleton<TimerManager>.Instance.AddTimerRepeat("PatrolUpdate", 1, UpdateClassCommitteeTimeRemain);
        });
    }

    void OnPatrolFinish()
    {
        OnClassCommitteeTimeOut();
        // Stops the countdown refresh that OnPatrolStart started.
        MonoSingleton<TimerManager>.Instance.BreakTimer("PatrolUpdate");
    }

    void OnClickClassCommittee()
    {
        //自动巡逻派发奖励
        var pop = MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_ClassCommittee>(PopWindowName.Pop_ClassCommittee);
        // Clearing first stops handlers from stacking if OpenWindow returns a popup that already
        // has them, so each click runs PatrolStart once.
        pop.onClickAD.RemoveAllListeners();
        pop.onClickAD.AddListener(() =>
        {
            PatrolStart(Singleton<GameDataManager>.Instance._GameConfig.ClassCommitteePatrolTime);
        });
    }
 
    public void ToggleClassCommittee(bool isOn)
    {
        btnClassCommittee.transform.GetChild(0).gameObject.SetActive(isOn);
    }

    //继续之前未完成的徘徊
    void PatrolContinue()
    {
        var timeRemain = Singleton<GameDataManager>.Instance._PlayerData.ClassCommitteePatrolTimeRemain;
        if (0 < timeRemain)
        {
            // Resumes only when no patrol is running, so a running patrol is not extended by its
            // own saved remainder.
            if (!Singleton<GameDataManager>.Instance.m_IsClassCommitteePatroling)
            {
                PatrolStart(timeRemain);
            }
        }
    }

    void PatrolStart(float appendTime)
    {
        var gv = MonoSingleton<GameViewManager>.Instance.GetWindow<GameView_HangUp>(GameViewName.GameView_HangUp);
        // A running patrol gets appendTime added; otherwise a new patrol starts with that time.
        if (Singleton<GameDataManager>.Instance.m_IsClassCommitteePatroling)
        {
            DebugTools.LogNormal("班委 正在巡逻");
            gv.classCommittee.AddTime(appendTime);
        }
        else
        {
            DebugTools.LogNormal("班委 开始巡逻");
            gv.classCommittee.PatrolStart(appendTime);
        }
    }

    //没人巡逻了
    void OnClassCommitteeTimeOut()
    {
        var gv = MonoSingleton<GameViewManager>.Instance.GetWindow<GameView_HangUp>(GameViewName.GameView_HangUp);
        var cc = gv.classCommittee;

        ToggleClassCommittee(false);
        cc.gameObject.SetActive(false);
        partrolRemain.text = "";
    }

    void UpdateClassCommitteeTimeRemain()
    {
        if (Singleton<GameDataManager>.Instance.m_IsClassCommitteePatroling)
        {
            var timeRemainInt = (int)MonoSingleton<TimerManager>.Instance.GetTimerLeft("ClassCommittee");
            // Saved each second so that PatrolContinue can resume from the last whole second after
            // the window reopens.
            Singleton<GameDataManager>.Instance._PlayerData.ClassCommitteePatrolTimeRemain = timeRemainInt;
            // Truncated seconds are shown as mm:ss, so 125 gives "02:05"; minutes above 99 widen
            // the field, so 6000 gives "100:00".
            var m = (timeRemainInt / 60).ToString().PadLeft(2, '0');
            var s = (timeRemainInt % 60).ToString().PadLeft(2, '0');
            partrolRemain.text = string.Format("{0}:{1}", m, s);
        }
    }
    
    private void Update()
    {
    }
}
