/*
 * Offers the class committee boost through a rewarded ad. Open shows the first or second button
 * and text style depending on whether a patrol is running, and it fills in the configured patrol
 * time. The button closes the pop-up and plays the ad, whose completion fires onClickAD.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Pop_ClassCommittee : PopWindowBase
{
    public UIButton mainBtn;
    public DisplayChildSwitchTool btnStyle;
    public DisplayChildSwitchTool textStyle;
    public Text textIntroduce;
    public Text textProlong;
    public UnityEvent onClickAD;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
        mainBtn.onClick.AddListener(OnClickBtn);
    }
    public override void Open()
    {
        base.Open();

        var i = Singleton<GameDataManager>.Instance.m_IsClassCommitteePatroling ? 1 : 0;
        btnStyle.Display(i);
        textStyle.Display(i);

        textIntroduce.text = $"1.学生学习效率x2\n2.学生不会睡觉\n3.持续时间{Singleton<GameDataManager>.Instance._GameConfig.ClassCommitteePatrolTime}秒";
        textProlong.text = $"班委当前激活中，是否延长班委激活时间（延长{Singleton<GameDataManager>.Instance._GameConfig.ClassCommitteePatrolTime}秒）";
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    protected override void OnPauseToggle(bool pause)
    {
        base.OnPauseToggle(pause);
    }

    void OnClickBtn()
    {
        Close();
        Singleton<AdPlayManager>.Instance.PlayReward(OnClickAD);
    }

    void OnClickAD()
    {
        if(null != onClickAD)
        {
            onClickAD.Invoke();
            // Listeners are removed after firing, so each registered action runs once and must be
            // added again before the next use.
            onClickAD.RemoveAllListeners();
        }
    }
}
