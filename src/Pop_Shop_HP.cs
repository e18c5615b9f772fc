/*
 * HP shop popup with one rewarded-ad button. When the ad finishes, it broadcasts whether the shop
 * was opened by the player or by a notice elsewhere, adds the configured HP and closes. Open
 * resets the open info to player-initiated, and callers that send the player here set it
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_Shop_HP : PopWindowBase
{
    public UIButton _Btn_Bonus_Ad;
    public Text _Txt_Bonus_Ad;

    /// <summary>
    /// Public so other windows can tag why the shop opened.
    /// </summary>
    public PopShopHpInfo _ShopOpenInfo = new PopShopHpInfo();

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
        _Btn_Bonus_Ad.onClick.AddListener(GetAdBonus);
    }

    public override void Open()
    {
        base.Open();
        _ShopOpenInfo.Reset();

        if (_Txt_Bonus_Ad)
        {
            _Txt_Bonus_Ad.text = string.Format("+{0}", Singleton<GameDataManager>.Instance._GameConfig.Bonus_Shop_Ad.ToString());
        }
    }


    void GetAdBonus()
    {
        Singleton<AdPlayManager>.Instance.PlayReward(()=> 
        {
            // initiativeOpen is true after Open's Reset, and false only when a caller assigns info
            // built with the string constructor.
            if(_ShopOpenInfo.initiativeOpen)
            {
                EventCentre.Broadcast(GameEventType.OnGetHpInShop, new OnGetHpInShopArgs {  });
            }
            else
            {
                EventCentre.Broadcast(GameEventType.OnNoticeGetHPInShop, new OnNoticeGetHPInShopArgs());
            }

            // The HP is added after the broadcast and before closing; its return value is not
            // checked.
            Singleton<GameDataManager>.Instance.ChangeHP_By_Notice(Singleton<GameDataManager>.Instance._GameConfig.Bonus_Shop_Ad);
            Close();
        });
    }

    /// <summary>
    /// Describes how the shop was opened: by the player (initiativeOpen true) or by another window,
    /// named in openFrom.
    /// </summary>
    [System.Serializable]
    public class PopShopHpInfo
    {
        public bool initiativeOpen;
        public string openFrom;

        public PopShopHpInfo()
        {

        }

        /// <summary>
        /// Marks the shop as opened from elsewhere and records where from.
        /// </summary>
        public PopShopHpInfo(string openFrom)
        {
            this.initiativeOpen = false;
            this.openFrom = openFrom;
        }

        /// <summary>
        /// Returns to the player-opened state with an empty source.
        /// </summary>
        public void Reset()
        {
            this.initiativeOpen = true;
            this.openFrom = "";
        }
    }
}
