/*
 * Month-test popup. Opening resets the score creator, generates a bonus and shows the score
 * distribution. Both buttons end in Close, and OnClose grants the learning points. The ad button
 * sets the configured multiplier before closing, so that grant uses the multiplied creator.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_MonthTest : PopWindowBase
{
    public UIButton getBonus;
    public UIButton getBonusAD;
    public Transform _scoreTotal;
    public Text _averageScore;
    public Text _bonus;


    private ScoreCreator _Creator;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
        getBonus.onClick.AddListener(Bonus);
        getBonusAD.onClick.AddListener(AdBonus);

        // No argument here, while the final-test popup passes one.
        _Creator = new ScoreCreator();
    }

    public override void Open()
    {
        base.Open();
        _Creator.Reset();
        _Creator.CreateBonus();
        RefreshBonus();
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Every close grants the bonus, whichever button caused it.
        GetBonus();
    }

    private void GetBonus()
    {
        string totalBonus = RefreshBonus();
        Singleton<GameDataManager>.Instance.ChangeLearnPoint(totalBonus);
        UIRoot.Instance.ShowMessage_Lp(totalBonus);
    }

    public void Bonus()
    {
        EventCentre.Broadcast(GameEventType.AD_MonthTest, new AD_MonthTestArgs() { isAdBonus = false});
        Close();
    }

    void AdBonus()
    {
        Singleton<AdPlayManager>.Instance.PlayReward(() =>
        {
            // This must come before Close, because OnClose reads the creator when it grants.
            _Creator.SetBonusMult(Singleton<GameDataManager>.Instance._GameConfig.Reward_MonthTestMult);
            EventCentre.Broadcast(GameEventType.AD_MonthTest, new AD_MonthTestArgs() { isAdBonus = true });
            Close();
        });
    }

    private string RefreshBonus()
    {
        string totalBonus = _Creator.GetBonus();
        _bonus.text = string.Format(" {0}", BigDecimal.ToScientific(totalBonus));

        // Child label i shows _scoreDistribute[i], so the distribution needs at least as many
        // entries as there are children.
        for (int i = 0, count = _scoreTotal.childCount; i < count; ++i)
        {
            _scoreTotal.GetChild(i).GetComponent<Text>().text = string.Format("{0}人", _Creator.simulate._scoreDistribute[i]);
        }

        _averageScore.text = _Creator.simulate._averageScore.ToString();

        return totalBonus;
    }
}
