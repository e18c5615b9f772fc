/*
 * Seven-day sign-in popup. RefreshUI marks the days already signed and highlights the next one.
 * Either button calls TrySign; on success AfterSign grants HP for the current streak day, doubled
 * for the ad path, and closes after a timer. On failure the popup closes at once and no event is
 * broadcast.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_Sign : PopWindowBase
{
    public UIButton btnSign;
    public UIButton btnDoubleSign;
    public Transform bonusListAnchor;

    /// <summary>
    /// Cleared on every Open and set by the ad path before TrySign, so only an ad sign doubles the
    /// grant.
    /// </summary>
    public bool isDouble = false;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);

        btnSign.onClick.AddListener(NormalSign);
        btnDoubleSign.onClick.AddListener( AdSign);
    }

    public override void Open()
    {
        base.Open();
        isDouble = false;
        RefreshUI();
        
    }

    void NormalSign()
    {
        // Broadcast only when TrySign signed; on failure it only logs and closes.
        if (TrySign())
            EventCentre.Broadcast(GameEventType.OnSignSuc, new OnSignSucArgs() { continuesDay = SignManager.Instance.Get7DayContinue(), isAdBonus = false });
    }

    void AdSign()
    {
        Singleton<AdPlayManager>.Instance.PlayReward(()=> 
        {
            // Must be set before TrySign, because AfterSign reads it while it runs.
            isDouble = true;
            if (TrySign())
                EventCentre.Broadcast(GameEventType.OnSignSuc, new OnSignSucArgs() { continuesDay = SignManager.Instance.Get7DayContinue(), isAdBonus = true });
        });
    }

    bool TrySign()
    {
        if(SignManager.Instance.TrySign())
        {
            AfterSign();
            return true;
        }
        else
        {
            DebugTools.LogNormal("PopSign -> TrySign Error", Color.red);
            CloseImmediate();
            return false;
        } 
    }

    public void RefreshUI()
    {
        int continuesDay = SignManager.Instance.Get7DayContinue();
        // Child i stands for day i+1. With a streak of 3, days 1 to 3 show "gain" and day 4 gets
        // the current-day frame.
        for (int i = 0, count = bonusListAnchor.childCount; i < count; ++i)
        {
            Transform itemParent = bonusListAnchor.GetChild(i);
            int day = i + 1;
            int bonus = GetBonusValue(day);
            itemParent.Find("Content/Value").GetComponent<Text>().text = "+" + bonus;

            itemParent.Find( "gain").gameObject.SetActive(day <= continuesDay );
            itemParent.Find("currentRect").gameObject.SetActive(day == continuesDay+1);
        }
    }

    public void AfterSign()
    {
        RefreshUI();
        // The streak is read after signing, so the grant is for the day just signed.
        int continuesDay = SignManager.Instance.Get7DayContinue();
        int bonus = GetBonusValue(continuesDay);
        // The log text is built before doubling, so it records the base value.
        string getBonus = string.Format("玩家签到 连续:{0} bonus:{1}", continuesDay, bonus);

        if(isDouble)
        {
            // The day-7 bonus of 10 becomes 20 on the ad path.
            bonus *= 2;
        }

        DebugTools.LogWithClass<Pop_Sign>(getBonus);

        Singleton<GameDataManager>.Instance.ChangeHP_By_Notice(bonus);

        DelayClose();
    }

    void DelayClose()
    {
        // Closes on a timer named "CloseSignPop" with a delay of 1, after the refreshed marks have
        // been shown.
        MonoSingleton<TimerManager>.Instance.AddTimer("CloseSignPop", 1, () => 
        {
            Close();
        });
    }

    int GetBonusValue(int day)
    {
        switch (day)
        {
            case 1:
                return 5 ;
            case 2:
                return 5;
            case 3:
                return 5;
            case 4:
                return 5;
            case 5:
                return 5;
            case 6:
                return 5;
            case 7:
                return 10;
            // Any day outside 1 to 7, such as a streak of 0, gives 1.
            default:
                return 1;
        }
    }
}
