/*
 * Failure pop-up for the chase. Open plays the fail sound, shows a banner and fills in the bonus
 * amounts. SetWindow makes Retry play a rewarded ad before running the retry action, while Give Up
 * broadcasts OnEducateFail with selectGiveup set and runs its own action.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输出视图 游戏失败弹窗
/// </summary>
public class Pop_Educate_Fail : PopWindowBase
{
    public UIButton _ReTry;
    public UIButton _GiveUp;
    public Transform _NormalBonus;
    public Text _Txt_NormalBonus;
    public Text _Txt_EducateBonus;

    public void SetWindow(UnityEngine.Events.UnityAction retry, UnityEngine.Events.UnityAction giveUp)
    {
        _ReTry.onClick.RemoveAllListeners();
        _GiveUp.onClick.RemoveAllListeners();
        _GiveUp.onClick.AddListener(() => { EventCentre.Broadcast<OnEducateFailArgs>(GameEventType.OnEducateFail, new OnEducateFailArgs() { selectGiveup = true }); });

        AddBtnLsnOnCloseOnce(_ReTry,
            () =>
            {
                // The retry action and the OnEducateFail broadcast with selectGiveup false run
                // only inside the ad's completion callback.
                Singleton<AdPlayManager>.Instance.PlayReward(() =>
                {
                    if (retry != null) retry();
                    EventCentre.Broadcast<OnEducateFailArgs>(GameEventType.OnEducateFail,
                        new OnEducateFailArgs()
                        {
                            selectGiveup = false
                        });
                });
            },
            false);
        AddBtnLsnOnCloseOnce(_GiveUp, giveUp);
    }

    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlayEffect(SoundName.educate_fail);
        UpdateText();
        Singleton<AdPlayManager>.Instance.PlayBanner();
    }

    protected override void OnClose()
    {
        base.OnClose();
        Singleton<AdPlayManager>.Instance.HideBanner();
    }

    void UpdateText()
    {
        // Uses the same sum as the rewards pop-up: the pass bonus is added only while the level's
        // free HP is unclaimed; otherwise its line is hidden and blanked.
        int bonus = Singleton<GameDataManager>.Instance._GameConfig.Bonus_Educate_Ad;
        if (!Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.HasGetFreeHP)
        {
            _NormalBonus.gameObject.SetActive(true);
            bonus += Singleton<GameDataManager>.Instance._GameConfig.PassLvBonus;
            _Txt_NormalBonus.text = "+" + Singleton<GameDataManager>.Instance._GameConfig.PassLvBonus;
        }
        else
        {
            _NormalBonus.gameObject.SetActive(false);
            _Txt_NormalBonus.text = "";
        }
        _Txt_EducateBonus.text = "+" + bonus;
    }
}
