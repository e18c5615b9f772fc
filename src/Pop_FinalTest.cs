/*
 * Runs the final-exam popup. Opening pauses all games, builds a new score simulation and bonus,
 * plays the typewriter text, and starts a timer that closes the window after a configured number
 * of seconds. Pressing start cancels that timer, and when the typewriter finishes the bonus panel
 * is shown. Both bonus buttons grant learning points through GetBonus; the ad button does so only
 * after a rewarded ad, with the configured multiplier set first. Closing resets dayRemaining to
 * MatriculateCycle and unpauses the games.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_FinalTest : PopWindowBase
{
    public UIButton getBonus;
    public UIButton getBonusAD;
    public UIButton _btnStartTest;

    public DisplayChildSwitchTool _TestingSwitch;
    public UGUITypeWritter _typeWritter;

    public DisplayChildSwitchTool _BonusSwitch;
    public Transform _scoreTotal;

    public Text _Countdown;
    public Text _averageScore;
    public Text _bonus;

    private GameBase[] allGameItem;
    private ScoreCreator _Creator;
    private string _closeTimerKey;
    private bool _isCountDown;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
        _btnStartTest.onClick.AddListener(StartTest);
        getBonus.onClick.AddListener(Bonus);
        getBonusAD.onClick.AddListener(AdBonus);

        _Creator = new ScoreCreator(2);
        // The timer key is the class name, so Open, StartTest and Update all refer to the same
        // auto-close timer.
        _closeTimerKey = typeof(Pop_FinalTest).Name;
    }

    public override void Open()
    {
        base.Open();
        // Every game stays paused while the popup is up; OnClose releases the pause.
        GameBase.SetPauseAll(true);
        _Creator.Reset();
        _Creator.CreateBonus();
        RefreshBonus();

        _TestingSwitch.Display(0);
        _BonusSwitch.Display(0);

        // The listener is added on each open and removed in OnTestEnd, so a finished typewriter
        // shows the bonus panel once per open.
        _typeWritter.onComplete.AddListener(OnTestEnd);
        _typeWritter.Play();
        _Countdown.text = "";
        _isCountDown = true;
        // If the player never presses start, this timer calls Close when the configured seconds
        // run out, and no bonus is granted.
        MonoSingleton<TimerManager>.Instance.AddTimer(_closeTimerKey, Singleton<GameDataManager>.Instance._GameConfig.autoCloseFinalTestSecond, Close);
    }

    protected override void OnClose()
    {
        base.OnClose();
        ResetDayremain();
        GameBase.SetPauseAll(false);
    }

    private void StartTest()
    {
        _isCountDown = false;
        _Countdown.text = "";
        MonoSingleton<TimerManager>.Instance.BreakTimer(_closeTimerKey);
        _TestingSwitch.Display(1);
    }

    private void OnTestEnd()
    {
        _typeWritter.onComplete.RemoveListener(OnTestEnd);
        _BonusSwitch.Display(1);
        SoundManager.Instance.PlayEffect(SoundName.win_01);
    }

    public void Bonus()
    {
        EventCentre.Broadcast(GameEventType.AD_FinalTest, new AD_FinalTestArgs() { isAdBonus = false });
        // Close runs first, then GetBonus grants the points. The grant is not tied to OnClose, so
        // an auto-close grants nothing.
        Close();
        GetBonus();
    }

    void AdBonus()
    {
        Singleton<AdPlayManager>.Instance.PlayReward(() =>
        {
            EventCentre.Broadcast(GameEventType.AD_FinalTest, new AD_FinalTestArgs() { isAdBonus = true });
            // The multiplier is set before GetBonus, so the RefreshBonus inside it reads the
            // creator after the change.
            _Creator.SetBonusMult(Singleton<GameDataManager>.Instance._GameConfig.Reward_FinalTestMult);
            GetBonus();
            Close();
        });
    }

    private string RefreshBonus()
    {
        string totalBonus = _Creator.GetBonus();
        _bonus.text = string.Format(" {0}", BigDecimal.ToScientific(totalBonus));

        // Child label i shows _scoreDistribute[i], so the distribution needs at least as many
        // entries as _scoreTotal has children.
        for (int i = 0, count = _scoreTotal.childCount; i < count; ++i)
        {
            _scoreTotal.GetChild(i).GetComponent<Text>().text = string.Format("{0}人", _Creator.simulate._scoreDistribute[i]);
        }

        _averageScore.text = _Creator.simulate._averageScore.ToString();

        return totalBonus;
    }

    private void ResetDayremain()
    {
        Singleton<GameDataManager>.Instance._PlayerData.dayRemaining = Singleton<GameDataManager>.Instance._GameConfig.MatriculateCycle;
    }

    private void GetBonus()
    {
        // The bonus is read again here rather than cached from Open, so a multiplier set after
        // opening is included.
        string totalBonus = RefreshBonus();
        Singleton<GameDataManager>.Instance.ChangeLearnPoint(totalBonus);
        UIRoot.Instance.ShowMessage_Lp(totalBonus);
    }

    private void Update()
    {
        if (_Countdown)
        {
            if (_isCountDown)
            {
                // The int cast truncates the seconds left, so 9.7 shows as 9. Once StartTest
                // clears _isCountDown, the else branch blanks the label.
                _Countdown.text = string.Format("<color=#F54657>{0} </color> 秒后自动结束高考", ((int)MonoSingleton<TimerManager>.Instance.GetTimerLeft(_closeTimerKey)).ToString());
            }
            else
            {
                _Countdown.text = "";
            }
        }
    }
}
