/*
 * Riddle hint popup with two paths. Paying HP reveals the step's text hint. Watching a rewarded ad
 * closes the popup and shows a marker in the riddle view. alreadyGetTextHint comes from the step's
 * saved HasPayHint, so a paid hint is never charged twice. _alreadyWatchHintAd is cleared when a
 * riddle game is entered or a step completes, so one ad unlocks the marker for the rest of that
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_Riddle_Hint : PopWindowBase
{
    public Button normalHintBtn;
    public Text normalHintText;
    public Transform originHint;

    public UIButton adHintBtn;

    public Text hpNeedValue;

    /// <summary>
    /// Set from the step's HasPayHint on each open, and set by ShowHint; when true, the normal
    /// button does nothing.
    /// </summary>
    bool alreadyGetTextHint = false;
    bool _alreadyWatchHintAd = false;
    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
        normalHintBtn.onClick.AddListener(OnClickNormalHint);
        adHintBtn.onClick.AddListener(OnClickAdHint);
        // Registered once in Init; entering a riddle game or completing a step both clear the ad
        // flag.
        EventCentre.AddListener(GameEventType.OnEnterRiddleGame, ResetWatchAdFlag);
        EventCentre.AddListener(GameEventType.OnRiddleStepComplete, ResetWatchAdFlag);
    }

    private void ResetWatchAdFlag()
    {
        DebugTools.LogNormal("ResetFlag");
        _alreadyWatchHintAd = false;
    }

    public override void Open()
    {
        base.Open();
        // The popup starts in the hidden-hint layout, and ReEnterCheck then switches it if the
        // step's hint is already paid.
        normalHintText.gameObject.SetActive(false);
        originHint.gameObject.SetActive(true);

        RiddleTextConfig text = Singleton<GameDataManager>.Instance._CurrentRiddleData.GetTextSafe(Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.PlayProgress);

        // When no text config is found for the progress, the label keeps its previous text.
        if (text != null)
        {
            normalHintText.text = LanguageManager.Instance.GetText(text.HintTextID);
        }

        hpNeedValue.text = "-"+Singleton<GameDataManager>.Instance._GameConfig.Pay_Hint.ToString();

        ReEnterCheck();
    }

    /// <summary>
    /// 为了防止看过提示还能继续看广告，检查是否已经看过提示
    /// </summary>
    private void ReEnterCheck()
    {
        alreadyGetTextHint = Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.CurStep.HasPayHint;
        if (alreadyGetTextHint)
        {
            ShowHint();
        }
    }

    void OnClickNormalHint()
    {
        if(alreadyGetTextHint)
        {
            return;
        }

        // The HP cost is negated. A false return means the change was refused, and the else branch
        // then sends the player to the HP shop.
        if (Singleton<GameDataManager>.Instance.ChangeHP_By_Notice(-1*Singleton<GameDataManager>.Instance._GameConfig.Pay_Hint))
        {
            ShowHint();
            EventCentre.Broadcast(GameEventType.PayHint, new PayHintArgs() { leveID = Singleton<GameDataManager>.Instance._CurrentRiddleData.ID.ToString(), step = Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.PlayProgress .ToString()});
        }
        else
        {
            Close();
            UIRoot.Instance.ShowMessageCenter("体力不足 无法看提示");
            // The shop info is assigned after OpenWindow returns, so it sets initiativeOpen to
            // false and records the source text for that shop visit.
            MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Shop_HP>(PopWindowName.Pop_Shop_HP)
                ._ShopOpenInfo = new Pop_Shop_HP.PopShopHpInfo("解密提示");
        }
    }

    void OnClickAdHint()
    {
        // A repeat press within the same step shows the marker again without another ad.
        if(_alreadyWatchHintAd)
        {
            DebugTools.LogNormal("Already Watch Ad");
            Close();
            ShowMarker();
            return;
        }
    
        Singleton<AdPlayManager>.Instance.PlayReward(() =>
        {
            _alreadyWatchHintAd = true;

            Close();
            ShowMarker();
            EventCentre.Broadcast(GameEventType.OnGetADHint, new OnGetADHintArgs() { LevelID = Singleton<GameDataManager>.Instance._CurrentRiddleData.ID, Progress = Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.PlayProgress });
        });
    }

    private void ShowMarker()
    {
        MonoSingleton<GameViewManager>.Instance.GetWindow<GameView_Riddle>(GameViewName.GameView_Riddle).ShowMarkerRight();
    }


    private void ShowHint()
    {
        originHint.gameObject.SetActive(false);
        normalHintText.gameObject.SetActive(true);

        // Keeps later normal clicks from charging HP again while this popup instance stays in use.
        alreadyGetTextHint = true;
    }
}
