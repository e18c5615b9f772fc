/*
 * Runs a timed tap chase: a countdown, then the player taps a button to push the teacher's
 * progress bar up while the student's bar rises on its own and the teacher's bar slides back. Open
 * restarts the Ready coroutine, which resets the fields from the game config, counts down and then
 * sets _gameState to 1. Update and Chase act only in that state. Update ends the round through
 * Fail or Suc, which set state 3 or 2 and, one second later, ask the riddle view for a result
 * pop-up and close this view.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输出视图 游戏视图
/// </summary>
public class GameView_Educate : GameViewBase
{
    #region Private Var

    private const float runawayTime = 1f;

    /// <summary>
    /// Round state: 0 while counting down, 1 while playing, 2 after a catch, 3 after the student
    /// escapes; Update and Chase do nothing outside 1.
    /// </summary>
    private int _gameState;

    private int _ChaseCountDown;

    private float _TeacherProgress;
    private float _TeacherSpeed;
    private float _StudentProgress;

    /// <summary>
    /// Tap energy that Chase raises by 0.2 and Update drains by one per second. Mathf.Lerp clamps
    /// it to 0..1 when it picks the teacher's frame time, so 0.5 gives a perTime of 0.065.
    /// </summary>
    private float animFrameSpeed;


    private float fastFrame = 0.03f;
    private float slowFrame = 0.10f;

    private float _releaseSpeed;

    /// <summary>
    /// The student starts 30% along and reaches 1 after _studentMoveTime seconds, so at 2.5 s its
    /// progress is 0.3 + 0.7 × 0.5 = 0.65.
    /// </summary>
    private float _studentProgressBegine = 0.3f;
    private float _studentMoveTimer;
    private const float _studentMoveTime = 5f;


    public Slider student;
    public DisplayChildSwitchTool studentShowStyle;
    public UIFrame studentSheet;
    public Slider teacher;
    public UIButton btnChase;
    public DisplayChildSwitchTool teacherShowStyle;
    public UIFrame teacherSheet;

    #endregion

    private Coroutine _Ready;

    public override void Init(GameViewName Name)
    {
        base.Init(Name);
        AddListener();
    }

    private void AddListener()
    {
        btnChase.onClick.AddListener(Chase);
    }

    public override void Open()
    {
        base.Open();
        // Stops a countdown still running from an earlier Open, so two coroutines never drive the
        // same round.
        if (_Ready != null) StopCoroutine(_Ready);
        _Ready = StartCoroutine(Ready());
    }

    IEnumerator Ready()
    {
        SoundManager.Instance.StopBGM();
        SetPausePose(true);
        ResetPararms();
        //开始UI
        UpdateProgressBar();
        ResetPose();

        // Counts from ChaseCountDown down to 0, one second per step; with a value of 3 the player
        // sees 3, 2, 1, Start! over four seconds before play begins.
        for (int i = _ChaseCountDown; i >= 0; i--)
        {
            if (i == 0) SoundManager.Instance.PlayEffect(SoundName.countdown_start);
            else SoundManager.Instance.PlayEffect(SoundName.countdown_second);
            UIRoot.Instance.ShowCenterFocusTxt(i == 0 ? "Start!" : i.ToString());
            yield return new WaitForSeconds(1f);
        }
        SetPausePose(false);
        OnStartGame();
    }

    private void ResetPose()
    {
        studentShowStyle.Display(0);
        teacherShowStyle.Display(0);
        // Puts back the student graphic that Fail slid 500 units to the right.
        studentShowStyle.GetComponentInChildren<RectTransform>().anchoredPosition = Vector2.zero;
    }

    private void SetPausePose(bool pause)
    {
        studentSheet.SetPause(pause);
        teacherSheet.SetPause(pause);
    }

    private void ResetPararms()
    {
        _releaseSpeed = Singleton<GameDataManager>.Instance._GameConfig.TeacherChaseReleaseSpeed;
        _ChaseCountDown = Singleton<GameDataManager>.Instance._GameConfig.ChaseCountDown;

        _gameState = 0;
        _TeacherProgress = 0f;
        _StudentProgress = _studentProgressBegine;
        _studentMoveTimer = 0f;
        _TeacherSpeed = 0.05f;
    }



    void OnStartGame()
    {
        _gameState = 1;

        SoundManager.Instance.PlayBGM(SoundName.bgm_educate);
    }

    void OnFinishGame()
    {
        SoundManager.Instance.StopBGM();
    }
    #region 点击回调
    void Chase()
    {
        if (_gameState != 1)
            return;
        // Each tap adds the 0.05 set in ResetPararms. Against a release of 0.1 per second, the
        // player must tap more than twice a second to gain ground.
        _TeacherProgress += _TeacherSpeed;
        animFrameSpeed += 0.2f;
    }

    #endregion
    void Update()
    {
        if (_gameState != 1) return;

        _studentMoveTimer += Time.deltaTime;
        animFrameSpeed -= Time.deltaTime;
        animFrameSpeed = Mathf.Max(0, animFrameSpeed);
        teacherSheet.perTime = Mathf.Lerp(slowFrame, fastFrame, animFrameSpeed);

        _TeacherSpeed = Mathf.Max(0, _TeacherSpeed);

        _StudentProgress = _studentProgressBegine + (1 - _studentProgressBegine) * (_studentMoveTimer / _studentMoveTime);

        // The teacher drifts back at _releaseSpeed per second and stops at zero.
        _TeacherProgress -= _releaseSpeed * Time.deltaTime;
        _TeacherProgress = Mathf.Max(0, _TeacherProgress);

        UpdateProgressBar();
        // Only one result per round: if the student reaches the end in the frame it is also
        // caught, Fail fires and Suc does not.
        if (_StudentProgress >= 1)
        {
            Fail();
        }
        else if (_TeacherProgress >= _StudentProgress)
        {
            Suc();
        }
    }

    private void Suc()
    {
        _gameState = 2;
        studentShowStyle.Display(1);
        teacherShowStyle.Display(1);
        OnFinishGame();
        SoundManager.Instance.PlayEffect(SoundName.educate_suc);
        SoundManager.Instance.PlayEffect(SoundName.educate,false);
        // The one-second delay lets the catch poses and sounds play before the riddle view shows
        // its reward pop-up and this view closes.
        MonoSingleton<TimerManager>.Instance.AddTimer("EducateResult_Suc", 1f, () =>
        {
            MonoSingleton<GameViewManager>.Instance.GetWindow<GameView_Riddle>(GameViewName.GameView_Riddle).PopEducateSuc();
            Close();
            return;
        });
    }

    private void Fail()
    {
        _gameState = 3;
        studentShowStyle.GetComponentInChildren<RectTransform>().DOAnchorPos(new Vector2(500, 0), runawayTime);
        OnFinishGame();
        MonoSingleton<TimerManager>.Instance.AddTimer("EducateResult_Fail", 1f, () =>
        {
            MonoSingleton<GameViewManager>.Instance.GetWindow<GameView_Riddle>(GameViewName.GameView_Riddle).PopEducateFail();
            Close();
            return;
        });
    }

    private void UpdateProgressBar()
    {
        teacher.value = _TeacherProgress;
        student.value = _StudentProgress;
    }

}
