/*
 * Popup for a fully correct riddle. Opening shows the pass bonus and the educate bonus and plays a
 * banner ad; closing hides the banner. SetWindow wires the two buttons: each broadcasts which one
 * was chosen and then runs the caller's action through the base helper.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Pop_Riddle_AllRight : PopWindowBase
{
    public Text _Txt_Show;
    public Text _Txt_NormalBonus;
    public Text _Txt_EducateBonus;
    public UIButton educate;
    public UIButton nextLevel;
    public Transform nextLevel_hp;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
    }

    public override void Open()
    {
        base.Open();
        // The free-HP marker shows only while the level has not yet given its free HP.
        nextLevel_hp.gameObject.SetActive(!Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.HasGetFreeHP);
        _Txt_NormalBonus.text = "+" + Singleton<GameDataManager>.Instance._GameConfig.PassLvBonus;
        int educateBonusValue = Singleton<GameDataManager>.Instance._GameConfig.Bonus_Educate_Ad;
        // When the free HP is still available, the educate option also includes the pass bonus.
        // With Bonus_Educate_Ad 10 and PassLvBonus 5 it shows +15; otherwise it shows +10.
        if (!Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.HasGetFreeHP)
        {
            educateBonusValue += Singleton<GameDataManager>.Instance._GameConfig.PassLvBonus;
        }
        _Txt_EducateBonus.text = "+" + educateBonusValue;

        AdPlayManager.Instance.PlayBanner();
    }

    protected override void OnClose()
    {
        base.OnClose();

        AdPlayManager.Instance.HideBanner();
    }

    public void SetWindow(UnityEngine.Events.UnityAction nextLevelAction, UnityEngine.Events.UnityAction educateAction, bool showTransition)
    {
        // All listeners are cleared first, so calling SetWindow again replaces the old handlers
        // instead of stacking them.
        nextLevel.onClick.RemoveAllListeners();
        educate.onClick.RemoveAllListeners();
        nextLevel.onClick.AddListener(() =>
        {
            EventCentre.Broadcast(GameEventType.OnAllRightSelect, new OnAllRightSelectArgs () { isNextLevel = true});
        });

        educate.onClick.AddListener(() =>
        {
            EventCentre.Broadcast(GameEventType.OnAllRightSelect, new OnAllRightSelectArgs() { isNextLevel = false });
        });

        // The caller's actions are registered after the broadcast listeners, together with the
        // showTransition flag.
        AddBtnLsnOnCloseOnce(nextLevel, nextLevelAction, showTransition);
        AddBtnLsnOnCloseOnce(educate, educateAction, showTransition);
    }

}
