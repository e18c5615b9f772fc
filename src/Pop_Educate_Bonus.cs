/*
 * Rewards pop-up shown after the chase is won. Open broadcasts OnEducateSuc, shows a banner ad and
 * fills in the two amounts. SetWindow wires a plain button and a rewarded-ad button, and it also
 * ties each one to a caller action through AddBtnLsnOnCloseOnce.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输出视图 游戏奖励弹窗
/// </summary>
public class Pop_Educate_Bonus : PopWindowBase
{
    public UIButton bonus;

    public UIButton adBonus;

    public Transform bonus_hp;

    public Text bonusHpText;

    public Text adBonusHpText;

    public DisplayChildSwitchTool adBonusPic;

    public override void Open()
    {
        base.Open();

        EventCentre.Broadcast(GameEventType.OnEducateSuc);

        int bonus = Singleton<GameDataManager>.Instance._GameConfig.Bonus_Educate_Ad;
        // While the level's free HP is unclaimed, the ad amount includes the pass bonus: with
        // Bonus_Educate_Ad 10 and PassLvBonus 5, the plain line shows "+5" and the ad line shows
        // "+15".
        if (!Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.HasGetFreeHP)
        {
            bonus_hp.gameObject.SetActive(true);
            bonus += Singleton<GameDataManager>.Instance._GameConfig.PassLvBonus;

            adBonusPic.Display(1);
        }
        else
        {
            bonus_hp.gameObject.SetActive(false);

            adBonusPic.Display(0);
        }
        bonusHpText.text = "+" + Singleton<GameDataManager>.Instance._GameConfig.PassLvBonus;
        adBonusHpText.text = "+" + bonus;

        Singleton<AdPlayManager>.Instance.PlayBanner();
    }

    protected override void OnClose()
    {
        base.OnClose();
        Singleton<AdPlayManager>.Instance.HideBanner();
    }

    public void SetWindow(UnityEngine.Events.UnityAction bonusAction, UnityEngine.Events.UnityAction adBonusAction)
    {
        // Clears earlier wiring so repeated SetWindow calls do not stack listeners.
        bonus.onClick.RemoveAllListeners();
        adBonus.onClick.RemoveAllListeners();
        bonus.onClick.AddListener(() =>
        {
            EventCentre.Broadcast(GameEventType.EducateBonusHP, new EducateBonusArgs() { isAdBonus = false });
        });
        adBonus.onClick.AddListener(() =>
        {
            Singleton<AdPlayManager>.Instance.PlayReward(() =>
            {
                int bonus = Singleton<GameDataManager>.Instance._GameConfig.Bonus_Educate_Ad;
                // Setting HasGetFreeHP here makes a later BackToMap skip its own PassLvBonus
                // grant, so the pass bonus is not paid twice.
                if (!Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.HasGetFreeHP)
                {
                    Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.HasGetFreeHP = true;
                    bonus += Singleton<GameDataManager>.Instance._GameConfig.PassLvBonus;
                }
                Singleton<GameDataManager>.Instance.ChangeHP_By_Notice(bonus);
                EventCentre.Broadcast(GameEventType.EducateBonusHP, new EducateBonusArgs() { isAdBonus = true });
            });
        });

        AddBtnLsnOnCloseOnce(bonus, bonusAction);
        AddBtnLsnOnCloseOnce(adBonus, adBonusAction);
    }
}
