/*
 * One level cell in the level-select grid. Reset clears listeners, visuals and the bound ID;
 * UpdateLevelData binds a level ID and fills the cover image and title; SetLock greys the image
 * and hides the text; SetState switches the state overlay and, for PlayNotice, starts a looping
 * pulse on the hand tip.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelRenderNode : MonoBehaviour
{
    public string BindDataID { get; private set; }

    public UIButton button;
    public Text _Text;
    public Image image;
    public Transform lvState;
    public Transform handTip;

    /// <summary>
    /// Called before each re-render so that old click handlers and the previous level's look do not
    /// carry over to the new binding.
    /// </summary>
    public void Reset()
    {
        button.onClick.RemoveAllListeners();
        button.enabled = true;
        image.color = Color.clear;
        image.material = null;
        _Text.text = "";
        BindDataID = "";
        SetLock(false);
        SetState(PerLevelIcon_State.NONE);
    }

    public void UpdateLevelData(int lvID)
    {
        BindDataID = lvID.ToString();
        // Indexing the dictionary throws KeyNotFoundException when lvID has no riddle config.
        RiddleLevelConfig config = Singleton<GameDataManager>.Instance._RiddleLevelConfigs.DataDic[lvID];

        image.color = Color.white;
        image.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, string.Format("Level_Cover_{0}", lvID));
        // The shown number is offset by 1000, so level 1003 displays as "Lv:3" above its
        // translated title.
        _Text.text = string.Format("Lv:{0}\n{1}", lvID - 1000, LanguageManager.Instance.GetText(config.TitleID));
        image.transform.localPosition = Vector3.zero;
        image.SetNativeSize();
    }

    public void SetLock(bool isLock)
    {
        if (isLock)
        {
            image.material = Singleton<MaterialManager>.Instance.GetMaterial(MaterialType.ImageGrey);
        }
        else
        {
            image.material = null;
        }
        _Text.gameObject.SetActive(!isLock);
        // Only locking forces the Locked state; SetLock(false) leaves the current overlay as it
        // is, which is why Reset follows it with SetState(NONE).
        if (isLock)
        {
            SetState(PerLevelIcon_State.Locked);
        }
    }

    public void SetState(PerLevelIcon_State state)
    {
        lvState.gameObject.GetComponent<DisplayChildSwitchTool>().Display((int)state);
        if (state == PerLevelIcon_State.PlayNotice)
        {
            // Killing earlier tweens first keeps pulses from stacking when PlayNotice is set
            // again; the scale then yoyos between 1 and 1.1 every 0.5 s without end.
            handTip.transform.DOKill();
            handTip.transform.localScale = Vector3.one;
            handTip.DOScale(Vector3.one * 1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
