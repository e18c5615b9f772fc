/*
 * Lets the player drag the pointer over seated classmates to trigger them. On each frame the
 * button is held, OverlapStudent finds colliders within 0.3 world units of the pointer. It calls
 * TriggerStudentByFinger once each time a classmate comes under the pointer, and it tracks
 * contacts in _overlaping until release clears it. Open fills the seats in seatOrder from the
 * player's student list, and the OnGetStudent event refills them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 按住鼠标挂机建立游戏界面
/// </summary>
public class GameView_HangUp : GameViewBase
{
    public Transform classmateAnchorNode;
    public ClassCommittee classCommittee;

    private ClassmateNode[] allClassmateNode;
    private bool _trailed;

    #region 拖动查询学生
    // 拖动延时
    private float _overlapTimer;

    #endregion

    public override void Init(GameViewName Name)
    {
        base.Init(Name);
        EventCentre.AddListener(GameEventType.OnGetStudent, UpdateClassmates);
    }

    public override void Open()
    {
        base.Open();
        InitClassmates();
        WindowManager.Instance.OpenWindow<Window_HangUp>(WindowName.Window_HangUp);
    }

    public override void Close()
    {
        base.Close();
        WindowManager.Instance.CloseWindow(WindowName.Window_HangUp);
    }


    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // On the press frame the held-button branch below also runs, so OverlapStudent runs
            // twice; the second pass finds every contact already flagged and triggers nothing new.
            _overlapTimer = 0;

            OverlapStudent();
        }

        if (Input.GetMouseButton(0))
        {
            OverlapStudent();
        }

        if (Input.GetMouseButtonUp(0))
        {
            FinishOverlapStudent();
        }
    }

    float pointRange = .3f;

    ClassmateNode classmateOverlapTemp;
    Collider2D[] overlapAllColsTemp;

    private class OverlapInfo
    {
        public bool isTriggeredCurrent;
        public bool hasTriggerBonus;
    }

    /// <summary>
    /// Per-collider contact record. hasTriggerBonus stays true while a classmate stays under the
    /// pointer, so it fires once on entry: under, under, away, under fires twice.
    /// </summary>
    Dictionary<Transform, OverlapInfo> _overlaping = new Dictionary<Transform, OverlapInfo>();

    private void OverlapStudent()
    {
        overlapAllColsTemp = Physics2D.OverlapCircleAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), pointRange);

        foreach (var o in _overlaping)
        {
            o.Value.isTriggeredCurrent = false;
        }

        for (int i = 0, j = overlapAllColsTemp.Length; i < j; i++)
        {
            // The first frame a press touches the object named TrailRange starts the pointer
            // effect and drops earlier contacts; _trailed limits this to once per press.
            if (!_trailed && overlapAllColsTemp[i].gameObject.name == "TrailRange")
            {
                _trailed = true;
                _overlaping.Clear();
                UIRoot.Instance.MouseEffectDown();
            }

            classmateOverlapTemp = overlapAllColsTemp[i].gameObject.GetComponent<ClassmateNode>();

            if (null != classmateOverlapTemp)
            {
                if (!_overlaping.ContainsKey(overlapAllColsTemp[i].transform))
                {
                    _overlaping[overlapAllColsTemp[i].transform] = new OverlapInfo()
                    {
                        isTriggeredCurrent = false,
                        hasTriggerBonus = false
                    };
                }

                if (!_overlaping[overlapAllColsTemp[i].transform].hasTriggerBonus)
                {
                    _overlaping[overlapAllColsTemp[i].transform].hasTriggerBonus = true;
                    classmateOverlapTemp.TriggerStudentByFinger();
                }

                _overlaping[overlapAllColsTemp[i].transform].isTriggeredCurrent = true;
            }
        }

        // Colliders not found this frame lose their flag, so moving off a classmate and back
        // triggers it again.
        foreach (var o in _overlaping)
        {
            o.Value.hasTriggerBonus = o.Value.isTriggeredCurrent;
        }
    }

    private void FinishOverlapStudent()
    {
        _trailed = false;
        UIRoot.Instance.MouseEffectUp();
        _overlaping.Clear();
    }

    private void InitClassmates()
    {
        allClassmateNode = classmateAnchorNode.GetComponentsInChildren<ClassmateNode>();
        allClassmateNode = allClassmateNode.OrderBy((x) => x.seatOrder).ToArray();
        UpdateClassmates();
    }

    private void UpdateClassmates()
    {
        var cmd = Singleton<GameDataManager>.Instance._PlayerData.studentTotal;
        for (int i = 0, j = allClassmateNode.Length; i < j; i++)
        {
            ClassmateData data = null;
            // Seats beyond the end of the student list get null data.
            if (i < cmd.Count) data = cmd[i];
            allClassmateNode[i].SetData(data);
        }
    }
}
