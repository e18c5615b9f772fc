/*
 * Offers an extra level-up for a teacher item. UpdateField stores the item and shows its current
 * level and the level after plus levels. The get button plays a rewarded ad, then levels the item
 * up and broadcasts with isAdBonus true; cancel broadcasts with isAdBonus false.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_LvUpBonus : PopWindowBase
{
    public UIButton _Btn_Cancel;
    public UIButton _Btn_Get;
    public Image _Img_Icon;
    public Text _Txt_Intro;
    public Text _Txt_FromLV;
    public Text _Txt_ToLv;

    /// <summary>
    /// The number of bonus levels, used both for the displayed text and for LevelUp.
    /// </summary>
    int plus = 3;

    TeacherItem itemForPlus;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);

        _Btn_Get.onClick.AddListener(OnClickBtn);
        _Btn_Cancel.onClick.AddListener(CancelBonus);
    }

    private void CancelBonus()
    {
        // itemForPlus is read here without a check, so UpdateField must run before the popup can
        // be cancelled.
        EventCentre.Broadcast(GameEventType.AD_ItemLevelUpContinue, new AD_ItemLevelUpContinueArgs() { continueLevelUpItemID = itemForPlus.itemID,isAdBonus = false});
        Close();
    }

    void OnClickBtn()
    {
        if (null == itemForPlus)
        {
            return;
        }

        Singleton<AdPlayManager>.Instance.PlayReward(() =>
        {
            // The second LevelUp argument is passed as false for this ad-granted upgrade.
            itemForPlus.LevelUp(plus, false);
            EventCentre.Broadcast(GameEventType.AD_ItemLevelUpContinue, new AD_ItemLevelUpContinueArgs() { continueLevelUpItemID = itemForPlus.itemID, isAdBonus = true });
            Close();
        });

    }

    public void UpdateField(TeacherItem itemForPlus)
    {
        _Img_Icon.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, itemForPlus.iconTextureName);
        _Img_Icon.SetNativeSize();
        var itemState = Singleton<GameDataManager>.Instance.GetItemState(itemForPlus.itemID);
     
        _Txt_Intro.text = string.Format("获得免费连升{0}级的机会！", plus);
        _Txt_FromLV.text = string.Format("LV.{0}", itemState.lv);
        // The level is stored as a string and parsed here, so a current level of "7" with plus 3
        // shows LV.10. A non-numeric level makes int.Parse throw.
        _Txt_ToLv.text = string.Format("LV.{0}", int.Parse(itemState.lv) + plus);
        this.itemForPlus = itemForPlus;

    }
 
}
