/*
 * Offline-earnings popup. InitBonus multiplies the offline minutes by item 1001's per-minute value
 * and shows the result. Both buttons end in Close, and OnClose grants the base bonus times
 * bonusScale, which the ad path raises to 2 first. After a grant, ResetParams empties the base
 * bonus and the offline timestamp is set to -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_OffLineBonus : PopWindowBase
{
    public Text _textOffline;			//离线时间
    public Text _textBonus;             //获得的奖励
    public UIButton _singleBonus;		//单倍按钮
    public UIButton _doubleBonus;		//双倍按钮


    private string _basicBonus;
    private string _bonusPerMin;
    private int _offLineMinu;


    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
        _singleBonus.onClick.AddListener(OnClickSingleBonus);
        _doubleBonus.onClick.AddListener(OnClickADButton);

    }

    private void OnClickSingleBonus()
    {
        EventCentre.Broadcast(GameEventType.AD_OffLine, new AD_OffLineArgs() { isAdBonus = false });
        Close();
    }

    private void OnClickADButton()
    {
        Singleton<AdPlayManager>.Instance.PlayReward(() =>
        {
            // OnClose reads bonusScale, so it is set before Close to double the grant.
            bonusScale = 2f;
            Close();
            EventCentre.Broadcast(GameEventType.AD_OffLine, new AD_OffLineArgs() { isAdBonus = true });       
        });
    }

    protected override void OnClose()
    {
        base.OnClose();

        // An empty base bonus (InitBonus never called, or a grant already made) skips the grant
        // and also leaves the timestamp untouched.
        if (string.IsNullOrEmpty(_basicBonus))
        {
            Debug.LogError("Null Bonus Error");
            return;
        }

        // Works on strings through BigDecimal. With a base of "300" and a scale of 2 the grant is
        // 600; 1f and 2f print as "1" and "2".
        string totalBons = BigDecimal.Mul(_basicBonus, bonusScale.ToString());
        Singleton<GameDataManager>.Instance.ChangeLearnPoint(totalBons);
        UIRoot.Instance.ShowMessage_Lp(totalBons);
        // Clearing _basicBonus here makes a later close without a new InitBonus stop at the empty
        // check above.
        ResetParams();
        //重置计算离线收益时间戳
        Singleton<GameDataManager>.Instance._PlayerData.offLineBonusFrom_Timestamp = -1;
    }

    public void InitBonus(int offLineMinu)
    {
        _offLineMinu = offLineMinu;
        _bonusPerMin = Singleton<GameDataManager>.Instance.GetItemBonusValue(1001).lastValue;
        // For example, 90 minutes at a per-minute value of "4" gives a base bonus of 360.
        _basicBonus = BigDecimal.Mul(_offLineMinu.ToString(), _bonusPerMin);

        DebugTools.LogNormal(string.Format("GET BONUS {0}*{1}", _offLineMinu, _bonusPerMin));

        UpdateUI();


    }

    //重置部分参数,为了保持初始化时把离线时长和单位时长产出正确,所以不重置时间和时间单位产出
    private void ResetParams()
    {
        bonusScale = 1f;
        _basicBonus = "";
    }

    public void UpdateUI()
    {
        if (!string.IsNullOrEmpty(_basicBonus))
        {
            // Splits the minutes into hours and remainder, so 135 minutes shows as 2h:15m.
            int hour = _offLineMinu / 60;
            int minu = _offLineMinu % 60;

            _textOffline.text = string.Format("{0}h:{1}m", hour,minu);

            string bonus = BigDecimal.ToScientific(_basicBonus);
            _textBonus.text = string.Format("x{0}", bonus);
        }
    }


    /// <summary>
    /// Multiplier read by OnClose; ResetParams returns it to 1 after each grant.
    /// </summary>
    float bonusScale = 1f;
}
