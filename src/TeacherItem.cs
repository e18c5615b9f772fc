/*
 * A shop entry for one teacher item: on wake it loads config, finds the in-game item with the same
 * ID, and subscribes to click, student-gain, per-second and level-up events. A click levels up by
 * the configured batch count, paying learn points for each level. Success refreshes the text,
 * broadcasts the level-up, plays a scale pulse and saves. Lock state follows how many more
 * students are needed and also shows or hides the linked game item. The icon turns grey whenever
 * learn points are below the next level's cost.
 */
using System;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TeacherItem : GameBase
{
	public int itemID;

	public TextMeshProUGUI txtName;

	public TextMeshProUGUI txtLv;

	public TextMeshProUGUI txtDescribe;

	public TextMeshProUGUI txtLearnPoint;

	public Text lockText;

	public Image icon;

	public Transform lockShow;

	private Tween _lvUp_LvTxt_Tween;

	[HideInInspector]
	public TeacherGameItem linkItem;

	private UIButton gameItemLsn;

	private HangupItemConfig itemConfig;

	private bool isLocked;

	private string consume;

	[SerializeField]
	private Image[] _greyThisNode;

	private Material _greyMat;

	private Material _normalMat;

	private int _localGreyStyle;

	private HangupItemState itemState;

	public string iconTextureName { get; private set; }

	protected override void OnAwake()
	{
		Init();
		InitTweens();
		AddListener();
		UpdateItem();
		UpdateLockState();
		UpdateConsumeState();
	}

	protected override void OnGameObjectDestroy()
	{
		base.OnGameObjectDestroy();
		gameItemLsn.onClick.RemoveAllListeners();
	}

	private void AddListener()
	{
		gameItemLsn.onClick.AddListener(OnClick);
		EventCentre.AddListener(GameEventType.OnGetStudent, UpdateLockState);
		EventCentre.AddListener<OnChangeLearnPointArgs>(GameEventType.OnChangeLearnPoint, OnGetLearnPoint);
		EventCentre.AddListener(GameEventType.PerSecond, UpdateConsumeState);
		EventCentre.AddListener<OnItemLvUpArgs>(GameEventType.OnItemLvUp, OnSomeItemLvUp);
	}

	private void InitTweens()
	{
		// Scales the level text up by 0.5 relative and back over two yoyo loops. The tween starts
		// paused and is kept after completion, so Restart can replay it.
		_lvUp_LvTxt_Tween = txtLv.transform.DOScale(Vector3.one * 0.5f, 0.3f).SetRelative().SetLoops(2, LoopType.Yoyo)
			.Pause()
			.SetAutoKill(autoKillOnCompletion: false);
	}

	private void Init()
	{
		gameItemLsn = GetComponent<UIButton>();
		// With no images assigned, every child Image is greyed.
		if (_greyThisNode == null || _greyThisNode.Length == 0)
		{
			_greyThisNode = GetComponentsInChildren<Image>();
		}
		_greyMat = Singleton<MaterialManager>.Instance.GetMaterial(MaterialType.ImageGrey);
		_normalMat = Singleton<MaterialManager>.Instance.GetMaterial(MaterialType.UIDefault);
		InitItem();
	}

	private void InitItem()
	{
		itemConfig = Singleton<GameDataManager>.Instance._HangupItemConfigs.Get(itemID);
		// Links to the first scene item with the same ID, or null if there is none.
		linkItem = UnityEngine.Object.FindObjectsOfType<TeacherGameItem>().FirstOrDefault((TeacherGameItem x) => x.itemID == itemID);
		txtName.text = LanguageManager.Instance.GetText(itemConfig.MultLanguageNameID);
		iconTextureName = string.Format("TeacherItem_{0}", itemID);
		icon.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, iconTextureName);
		icon.SetNativeSize();
	}

	private void OnClick()
	{
		if (!isLocked)
		{
			LevelUp(Singleton<GameDataManager>.Instance.m_HangupLevelUpTimes);
		}
		else
		{
			UIRoot.Instance.ShowMessageCenter(string.Format("关卡中寻找更多学生后解锁"));
		}
		// Holding Space while clicking also adds 100 levels without payment.
		if (Input.GetKey(KeyCode.Space))
		{
			UnityEngine.Debug.Log("Test cheat no pay level up");
			LevelUp(100, pay: false);
		}
	}

	private bool PayForLevelUp()
	{
		consume = Singleton<GameDataManager>.Instance.GetItemLvUpConsume(itemID);
		// The cost is negated by prefixing "-" to its decimal string, and the result tells whether
		// the learn-point change went through.
		return Singleton<GameDataManager>.Instance.ChangeLearnPoint(consume.Insert(0, "-"));
	}

	public void LevelUp(int lvUp, bool pay = true)
	{
		int num = Mathf.Max(1, lvUp);
		itemState = Singleton<GameDataManager>.Instance.GetItemState(itemID);
		int num2 = int.Parse(itemState.lv);
		int num3 = 0;
		if (pay)
		{
			// Runs up to num times, stops at the first failed payment and writes the level after
			// each paid step. The cost is re-read on each pass. Example: a batch of 5 with funds
			// for 3 adds 3 levels.
			while (--num >= 0)
			{
				if (!PayForLevelUp())
				{
					break;
				}
				num3++;
				itemState.lv = (num2 + num3).ToString();
			}
		}
		else
		{
			// The unpaid path adds lvUp directly, without the minimum of 1 applied to num.
			itemState.lv = (num2 + lvUp).ToString();
			num3 = lvUp;
		}
		if (num3 != 0)
		{
			AfterLevelUpSuc();
		}
	}

	private void AfterLevelUpSuc()
	{
		int num = int.Parse(Singleton<GameDataManager>.Instance.GetItemState(itemID).lv);
		// Only the final level is checked, so going from 8 to 12 in one batch opens no pop-up.
		if (num % 10 == 0)
		{
			MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_LvUpBonus>(PopWindowName.Pop_LvUpBonus).UpdateField(this);
		}
		UpdateItem();
		EventCentre.Broadcast(GameEventType.OnItemLvUp, new OnItemLvUpArgs
		{
			itemID = itemID.ToString(),
			itemLv = num.ToString()
		});
		if (_lvUp_LvTxt_Tween != null)
		{
			_lvUp_LvTxt_Tween.Restart();
		}
		Singleton<GameDataManager>.Instance.SaveLevelPlayStatus();
	}

	private void UpdateItem()
	{
		string lv = Singleton<GameDataManager>.Instance.GetItemState(itemID).lv;
		txtLv.text = string.Format("Lv.{0}", lv);
		consume = Singleton<GameDataManager>.Instance.GetItemLvUpConsume(itemID);
		txtLearnPoint.text = BigDecimal.ToScientific(consume);
		string value = BigDecimal.ToScientific(Singleton<GameDataManager>.Instance.GetItemBonusValue(itemID).lastValue);
		string text = LanguageManager.Instance.GetText(itemConfig.MultLanguageDescribeID);
		txtDescribe.text = string.Format(text, value);
	}

	private void UpdateLockState()
	{
		int num = Singleton<GameDataManager>.Instance.ItemUnlockNeed(itemID);
		lockText.text = string.Format("还需{0}人解锁", num);
		// A need of zero or below unlocks the item.
		isLocked = num > 0;
		lockShow.gameObject.SetActive(isLocked);
		if ((bool)linkItem)
		{
			linkItem.ToggleVisible(!isLocked);
		}
	}

	private void OnGetLearnPoint(OnChangeLearnPointArgs args)
	{
	}

	private void OnSomeItemLvUp(OnItemLvUpArgs args)
	{
		UpdateConsumeState();
	}

	private void UpdateConsumeState()
	{
		// Greys the icon when learn points are below the cost last cached by UpdateItem or
		// PayForLevelUp.
		SetIconGrey(!BigDecimal.IsBiggerOrEqualThan(Singleton<GameDataManager>.Instance.LearnPoint, consume));
	}

	private void SetIconGrey(bool isGrey)
	{
		// _localGreyStyle 0 means never applied, 1 normal and 2 grey; materials are reassigned
		// only on the first call or when the state changes.
		int num = (isGrey ? 2 : 1);
		switch (_localGreyStyle)
		{
		case 0:
			_localGreyStyle = num;
			break;
		case 1:
		case 2:
			if (_localGreyStyle == num)
			{
				return;
			}
			_localGreyStyle = num;
			break;
		}
		int i = 0;
		for (int num2 = _greyThisNode.Length; i < num2; i++)
		{
			_greyThisNode[i].material = (isGrey ? _greyMat : _normalMat);
		}
	}
}
