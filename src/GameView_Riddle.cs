/*
 * Runs one riddle level: each step has a plot text, a board picture and a hidden target rectangle.
 * The player clicks the board to place a pulsing marker and presses Expose to submit it. A right
 * answer flashes, then opens the step-success pop-up, whose close calls NextPlot, or on the last
 * step the all-right pop-up. A wrong answer applies the configured HP change, flashes, and reopens
 * submission when its pop-up closes. _canExpose gates both clicks and submission, and the step
 * index is read from the shared riddle level state. After the level, pop-ups lead back to the map
 * or into GameView_Educate, whose result calls PopEducateSuc or PopEducateFail here.
 */
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 解密小游戏  游戏视图
/// </summary>
public class GameView_Riddle : GameViewBase
{
    #region Private Var

    private float flashDuration = 1.5f;
    #endregion

    public GameObject clickMarker;
    public UGUITypeWritter plotLabel;
    public Image boradImage;
    public UIButton plotButton;
    public UIButton _BtnHint;
    public UIButton _BtnExpose;
    public UIButton helpCloseBtn;
    public Animator _AnswerRight;
    public Animator _AnswerError;
    public Transform help;
    private Tweener _MarkTween;

    /// <summary>
    /// Cleared in Open and while a submission is resolving, and set again when a step is shown or a
    /// failed step's pop-up closes; after a right answer it stays false until NextPlot shows the
    /// next step.
    /// </summary>
    public bool _canExpose { get; set; }

    private RiddleGameData _curData { get { return Singleton<GameDataManager>.Instance._CurrentRiddleData; } }
    private GameObject currentTriggerTarget;

    private int _currentPlayIndex { get { return Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.PlayProgress; } }

    private void AddListener()
    {
        _BtnExpose.onClick.AddListener(Expose);
        _BtnHint.onClick.AddListener(PopHint);
        plotButton.onClick.AddListener(() => { plotLabel.TextAccel(100); });
    }

    private void InitMarkTween()
    {
        // Adds 0.1 to the marker's scale and back every half second, looping forever. The tween is
        // kept alive and paused so ShowMarker can Restart it on each placement.
        _MarkTween = clickMarker.transform.DOScale(Vector3.one * 0.1f, 0.5f).SetRelative(true).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetAutoKill(false).Pause();
    }

    public override void Init(GameViewName name)
    {
        base.Init(name);
        AddListener();
        InitMarkTween();
    }

    public override void Open()
    {
        base.Open();
        // When PopUnReliable returns true, the view opens without resetting the step, the marker
        // or the music.
        if (UIRoot.Instance.PopUnReliable())
        {
            return;
        }

        ResetParms();
        HideMark();
        SetRiddleGamePlot(_currentPlayIndex);
        CheckGuide();
        EventCentre.Broadcast(GameEventType.OnEnterRiddleGame);
        SoundManager.Instance.PlayBGM(SoundName.bgm_level);
    }

    public override void Close()
    {
        base.Close();
        SoundManager.Instance.StopBGM();
    }

    /// <summary>
    /// 重置局内设计状态参数
    /// </summary>
    private void ResetParms()
    {
        _canExpose = false;
    }

    private void CheckGuide()
    {
        // The help panel appears only on level 1001 while the guide manager allows the riddle
        // guide. Its close button starts the guide and unhooks itself first.
        if (_curData.ID == 1001 && MonoSingleton<GuideManager>.Instance.CheckCanGuide(GuideID.Riddle))
        {
            help.gameObject.SetActive(true);
            helpCloseBtn.onClick.AddListener(StartGuideCallBack);
        }
    }

    private void StartGuideCallBack()
    {
        helpCloseBtn.onClick.RemoveListener(StartGuideCallBack);
        MonoSingleton<GuideManager>.Instance.StartGuide(GuideID.Riddle);
    }

    public void SetRiddleGamePlot(int index)
    {
        plotLabel.Clear();
        boradImage.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, string.Format("Level_{0}", _curData.ID));
        boradImage.color = Color.white;

        if (_curData == null)
        {
            DebugTools.LogNormal("进入解密关卡失败,没有数据");
            return;
        }

        if (index >= _curData.LevelCount)
        {
            DebugTools.LogWarning(string.Format("解密关卡数据越界 ,尝试访问index={0}, 当前关卡{1}数据数量{2}", index, _curData.ID, _curData.LevelCount));
        }

        // An out-of-range step falls back to the last one: with LevelCount 5, an index of 7 warns
        // and shows step 4 as "5.". With LevelCount 0, Mathf.Clamp returns -1 and the check below
        // stops.
        index = Mathf.Clamp(index, 0, _curData.LevelCount - 1);

        if (index < 0)
        {
            DebugTools.LogWarning(string.Format("解密界面 数据访问 , index= {0}", index));
            return;
        }
        // The progress follows the clamped index, so the answer reads the step shown.
        _curData._RiddleLevelState.PlayProgress = index;

        DebugTools.LogNormal(string.Format("进入解密关卡,ID = {0}", _curData.ID));
        // The text, the number shown and the trigger all use the clamped index.
        var plotAssetName = LanguageManager.Instance.GetText(_curData._RiddleTextConfigs[index].PlotID);
        plotLabel.SetMessage(string.Format("{0}.{1}", index + 1, plotAssetName));
        plotLabel.Play();

        if (null == boradImage.sprite)
        {
            Debug.LogError(string.Format("Load sprite Fail , ID ={0}", _curData.ID));
        }

        // Replaces the hidden target with the one configured for this step; Expose and
        // ShowMarkerRight both read it.
        UpdateTriggerTargetCol(_curData._RiddleTriggerConfig.events[index]);

        _canExpose = true;
    }

    private void PopHint()
    {
        MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Riddle_Hint>(PopWindowName.Pop_Riddle_Hint);
    }

    public void Expose()
    {
        if (!_canExpose)
        {
            return;
        }

        if (!IsMarked())
        {
            UIRoot.Instance.ShowMessageCenter("请先在上方的图片中点击正确的线索");
            return;
        }

        HideMark();

        // The HP check runs before the answer is known, so the player must be able to afford the
        // change even though only a wrong answer applies it.
        if (Singleton<GameDataManager>.Instance.HeartPoint + Singleton<GameDataManager>.Instance._GameConfig.HpChangeFirstEnterRiddleGame < 0)
        {
            UIRoot.Instance.ShowMessageCenter("体力不足 无法提交");
            MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Shop_HP>(PopWindowName.Pop_Shop_HP)._ShopOpenInfo = new Pop_Shop_HP.PopShopHpInfo("提交线索");
            return;
        }

        _canExpose = false;

        var tra = clickMarker.GetComponent<RectTransform>();
        var col = currentTriggerTarget.GetComponent<RectTransform>();
        // The result rests only on whether the marker's rectangle overlaps the step's target
        // rectangle.
        bool suc = tra.Overlaps(col);

        HideMark();

        if (suc)
        {
            _AnswerRight.gameObject.SetActive(true);
            _AnswerRight.Play("Flash");
            // The timer waits flashDuration, 1.5 s, so the flash animation plays before the sound
            // and the pop-up.
            MonoSingleton<TimerManager>.Instance.AddTimer("RiddleFlash_Right", flashDuration, AnswerRight);
        }
        else
        {
            Singleton<GameDataManager>.Instance.ChangeHP_By_Notice(Singleton<GameDataManager>.Instance._GameConfig.HpChangeFirstEnterRiddleGame);
            _AnswerError.gameObject.SetActive(true);
            _AnswerError.Play("Flash");
            MonoSingleton<TimerManager>.Instance.AddTimer("RiddleFlash_Error", flashDuration, AnswerError);
        }
    }

    private void AnswerRight()
    {
        SoundManager.Instance.PlayEffect(SoundName.right);
        _AnswerRight.gameObject.SetActive(false);
        if (Singleton<GameDataManager>.Instance._CurrentRiddleData.IsWholeData)
        {
            // The last step is the final index of the trigger events list; only that index leads
            // to AllRight.
            if (_currentPlayIndex == Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleTriggerConfig.events.Count - 1)
            {
                AllRight();
            }
            else
            {
                Pop_Riddle_Suc _pop_ = MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Riddle_Suc>(PopWindowName.Pop_Riddle_Suc);
                _pop_.onCloseDoOnce.AddListener(NextPlot);
                _pop_.popSucText.text = LanguageManager.Instance.GetText(_curData._RiddleTextConfigs[_currentPlayIndex].TureTextID);
                DebugTools.LogNormal(_pop_.popSucText.text);
            }
        }
        else
        {
            // When the level data is not whole, a right answer only logs and _canExpose stays
            // false.
            Debug.Log("当前关卡 非完整数据");
        }
    }

    private void AnswerError()
    {
        SoundManager.Instance.PlayEffect(SoundName.error);
        _AnswerError.gameObject.SetActive(false);
        var _pop_ = MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Riddle_Fail>(PopWindowName.Pop_Riddle_Fail);
        _pop_.onCloseDoOnce.AddListener(ReStarCurPlot);
        EventCentre.Broadcast(GameEventType.OnRiddleStepFail);
    }

    private void AllRight()
    {
        var _pop_ = MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Riddle_AllRight>(PopWindowName.Pop_Riddle_AllRight);
        _pop_._Txt_Show.text = LanguageManager.Instance.GetText(_curData._RiddleTextConfigs[_currentPlayIndex].TureTextID);
        // The first action returns to the map, and the second opens the educate chase.
        _pop_.SetWindow(BackToMap, Educate, true);
        EventCentre.Broadcast(GameEventType.OnCompleteRiddleGame);
    }

    private void BackToMap()
    {
        Close();
        // The pass bonus is paid once per level state. HasGetFreeHP blocks a second grant,
        // including when the ad reward in Pop_Educate_Bonus has already set it.
        if (!Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.HasGetFreeHP)
        {
            Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.HasGetFreeHP = true;
            Singleton<GameDataManager>.Instance.ChangeHP_By_Notice(Singleton<GameDataManager>.Instance._GameConfig.PassLvBonus);
        }
        WindowManager.Instance.OpenWindow<Window_ChooseLevel>(WindowName.Window_ChooseLevel);
    }

    private void Educate()
    {
        MonoSingleton<GameViewManager>.Instance.OpenWindow<GameView_Educate>(GameViewName.GameView_Educate);
    }

    public void PopEducateSuc()
    {
        var _pop_ = MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Educate_Bonus>(PopWindowName.Pop_Educate_Bonus);
        _pop_.SetWindow(BackToMap, BackToMap);
    }

    public void PopEducateFail()
    {
        var _pop_ = MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Educate_Fail>(PopWindowName.Pop_Educate_Fail);
        // Retry reopens the chase view, and giving up returns to the map.
        _pop_.SetWindow(Educate, BackToMap);
    }

    private void NextPlot()
    {
        //推进当前进度 并重置当前关卡状态
        EventCentre.Broadcast(GameEventType.OnRiddleStepComplete);
        // The index is read after the broadcast, so the step shown reflects any advance its
        // listeners make.
        SetRiddleGamePlot(_currentPlayIndex);
    }

    private void ReStarCurPlot()
    {
        _canExpose = true;
    }

    private void UpdateTriggerTargetCol(RiddleTrigger i)
    {
        if (null != currentTriggerTarget)
        {
            Destroy(currentTriggerTarget);
        }

        // A bare RectTransform under this view with no graphic, sized, rotated and placed from the
        // config; it only marks the target area.
        var newCol = new GameObject($"Col");
        var rect = newCol.AddComponent<RectTransform>();
        newCol.transform.SetParent(transform, false);
        rect.sizeDelta = i.colSize;
        rect.transform.rotation = Quaternion.Euler(new Vector3(0, 0, i.colAngleZ));
        rect.anchoredPosition = i.colPos;
        currentTriggerTarget = newCol;
    }

    private void Update()
    {
        // Clicks are ignored while any pop-up is open or submission is closed, so the marker
        // cannot move during a flash or a pop-up.
        if (Input.GetMouseButtonDown(0))
        {
            //检查当前是否有弹窗打开
            if (MonoSingleton<PopWindowManager>.Instance.openPopWindowCount > 0 || !_canExpose)
            {
                return;
            }

            // Only a UI hit on an object named board places the marker; a click elsewhere leaves
            // any current marker where it is.
            var _checkRes = UIRoot.Instance.MousePointCheck_UGUI().FirstOrDefault((x) => { return x.gameObject.name == "board"; });
            if (_checkRes.gameObject == null)
            {
                return;
            }
            ShowMarkerAtMousePos();
        }
    }

    private void HideMark()
    {
        clickMarker.gameObject.SetActive(false);
    }

    private void ShowMarkerAtMousePos()
    {
        ShowMarker(Camera.main.ScreenToWorldPoint(Input.mousePosition));
    }

    private void ShowMarker(Vector3 worldPos)
    {
        clickMarker.gameObject.SetActive(true);
        // Z is zeroed because ScreenToWorldPoint returns a point at the camera's depth.
        worldPos.z = 0;
        clickMarker.gameObject.transform.position = worldPos;

        if (_MarkTween != null)
        {
            _MarkTween.Restart();
        }
    }

    public void ShowMarkerRight()
    {
        if (null == currentTriggerTarget)
        {
            DebugTools.LogNormal("当前不存在可以标记的点", Color.red);
            return;
        }
        else
        {
            // Puts the marker at the target's position, so the next Expose finds it on the target.
            ShowMarker(currentTriggerTarget.transform.position);
        }
    }

    bool IsMarked()
    {
        // Expose treats an active marker as a placed answer; HideMark is what clears it.
        return clickMarker.gameObject.activeSelf;
    }
}
