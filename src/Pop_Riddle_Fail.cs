/*
 * Riddle-failure popup. On open it hooks the hint button to open the hint popup, picks a text
 * variant from the config and shows a banner ad, which is hidden on close.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Pop_Riddle_Fail : PopWindowBase
{
    public UIButton hint;
    public DisplayChildSwitchTool difStyleText;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
    }
    public override void Open()
    {
        base.Open();
        AddBtnLsnOnCloseOnce(hint, OpenHintPop,false);
        // Shows child 1 when HpChangeFirstEnterRiddleGame is 0, and child 0 for any other value.
        difStyleText.Display(Singleton<GameDataManager>.Instance._GameConfig.HpChangeFirstEnterRiddleGame == 0 ? 1 : 0);
        AdPlayManager.Instance.PlayBanner();
    }

    protected override void OnClose()
    {
        base.OnClose();

        AdPlayManager.Instance.HideBanner();
    }
    private void OpenHintPop()
    {
        MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Riddle_Hint>(PopWindowName.Pop_Riddle_Hint);
    }
}
