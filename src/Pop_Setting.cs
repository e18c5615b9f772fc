/*
 * Settings popup. Init wires the audio toggle and the back-to-map button once. Each Open rewires
 * the rate and more-game buttons, queues a settings save for the close, refreshes the sound icon
 * and resets the toggle counter. Toggling audio exactly ten times since opening and then pressing
 * more-game also shows the in-game Reporter.
 */
using UnityEngine;

public class Pop_Setting : PopWindowBase
{
    public UIButton BtnRateUs;
    public UIButton BtnBackMap;
    public UIButton BtnMoreGame;
    public UIButton BtnToggleAudio;

    public Transform _backToMap;

    /// <summary>
    /// Counts audio toggles since the last Open; TryOpenReporter acts only when it is exactly 10.
    /// </summary>
    int _ClickTimes = 0;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
        BtnToggleAudio.onClick.AddListener(ToggleAudio);
        BtnBackMap.onClick.AddListener(BackToMap);
    }

    public override void Open()
    {
        base.Open();
        // These two are cleared and re-added on every open, so handlers do not pile up across
        // openings.
        BtnRateUs.onClick.RemoveAllListeners();
        BtnMoreGame.onClick.RemoveAllListeners();
        AddBtnLsnOnCloseOnce(BtnRateUs, RateUs, false);
        AddBtnLsnOnCloseOnce(BtnMoreGame, MoreGame, false);
        CheckBackMapButtonEnable();

        // Added on every open to the base close hook, so the settings are saved when this opening
        // closes.
        onCloseDoOnce.AddListener(Singleton<GameDataManager>.Instance.SaveSetting);

        UpdateSettings();

        _ClickTimes = 0;
    }

    void UpdateSettings()
    {
        DisplayChildSwitchTool soundIconParent = BtnToggleAudio.GetComponentInChildren<DisplayChildSwitchTool>();
        if(soundIconParent)
        {
            // Shows icon child 1 when sound is on, and 0 when it is off.
            soundIconParent.Display(SoundManager.IsOpenSound?1:0);
        }
        else
        {
            throw new System.Exception("Not find sound icon in setting pop");
        }
    }

    private void CheckBackMapButtonEnable()
    {
        Window_ChooseLevel chooseLevelWindow = WindowManager.Instance.GetWindow<Window_ChooseLevel>(WindowName.Window_ChooseLevel);
        bool isAlreadyInMap = (chooseLevelWindow != null) && (chooseLevelWindow.IsOpen);
        // The back-to-map entry is hidden while the level-choice window is already open.
        _backToMap.gameObject.SetActive(!isAlreadyInMap);
    }

    private void BackToMap()
    {
        Window_ChooseLevel chooseLevelWindow = WindowManager.Instance.GetWindow<Window_ChooseLevel>(WindowName.Window_ChooseLevel);
        bool isAlreadyInMap = (chooseLevelWindow != null) && (chooseLevelWindow.IsOpen);
        if (isAlreadyInMap)
        {
            // Already on the map, so the popup only closes.
            CloseImmediate();
        }
        else
        {
            UIRoot.Instance.ShowTransition(
                () => 
                {
                    // Inside the transition callback the game views close and the map opens before
                    // this popup closes.
                    MonoSingleton<GameViewManager>.Instance.CloseAll();
                    WindowManager.Instance.OpenWindow<Window_ChooseLevel>(WindowName.Window_ChooseLevel);
                    Close();
                });
        }
    }

    void ToggleAudio()
    {
        // Counted before the toggle, so each press adds one to the Reporter counter.
        TriggerReporter();
        SoundManager.IsOpenSound = !SoundManager.IsOpenSound;
        UpdateSettings();
    }


    void RateUs()
    {
        UrlHelper.OpenURL(LinkType.Channel_RateUs);
    }

    void MoreGame()
    {
        TryOpenReporter();
        UrlHelper.OpenURL(LinkType.MoreGame);
    }

    void TriggerReporter()
    {
        ++_ClickTimes;
    }

    void TryOpenReporter()
    {
        // An eleventh toggle or more misses this check until the popup is reopened, since only
        // Open or a hit resets the count.
        if(_ClickTimes == 10)
        {
            _ClickTimes = 0;
            ShowReporter();
        }
    }

    void ShowReporter()
    {
        Reporter reporter = GameObject.FindObjectOfType<Reporter>();
        if (null == reporter)
        {
            Debug.LogError("Can not find reporter");
            return;
        }
        reporter.doShow();
    }

    void Update()
    {
        Input.GetMouseButtonDown(0);
    }

}
