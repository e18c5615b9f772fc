using System.Collections.Generic;
using UnityEngine;

namespace DataCenter
{
}

/// <summary>
/// 游戏数据中心。Config tables come from the configs bundle and the saves from LocalDataManager;
/// Init must run after the bundles are loaded, and before anything reads the data.
/// </summary>
public class GameDataManager : Singleton<GameDataManager>
{
    public static bool IsServerTimeSynced { get; set; }

    //配置
    public GameConfig _GameConfig;
    public RiddleLevelConfigs _RiddleLevelConfigs;
    public RiddleTextConfigs _RiddleTextConfigs;
    public RiddleTriggerConfigs _RiddleTriggerConfigs;
    public HangupItemConfigs _HangupItemConfigs;
    public ScoreSimulateConfigs _ScoreSimulateConfigs;

    //存档
    public PlayerData _PlayerData;
    public PlayState _PlayState;
    public GameSettings m_GameSettings;

    //运行时状态
    public RiddleGameData _CurrentRiddleData;
    public bool m_IsClassCommitteePatroling;
    public int _StudentNumberLastCheck;
    public int m_HangupLevelUpTimes = 1;
    public float bookCreateDelay = 3f;  //每本书的生成秒数

    public MultiLanguageType Language { get; set; }

    public int HeartPoint { get { return _PlayerData.heartPoint; } }
    public string LearnPoint { get { return _PlayerData.learnPoint; } }

    /// <summary>
    /// Bonus values per item id, recomputed when the item's level differs from lastLv.
    /// </summary>
    private Dictionary<int, LocalItemBonusData> _ItemBonusDic = new Dictionary<int, LocalItemBonusData>();

    public void Init()
    {
        // The game config goes first: PlayerData's constructor reads it.
        _GameConfig = LoadDataFromAB<GameConfigs>("GameConfigs").gameConfigs[0];
        _RiddleLevelConfigs = LoadDataFromAB<RiddleLevelConfigs>("RiddleLevelConfigs");
        _RiddleTextConfigs = LoadDataFromAB<RiddleTextConfigs>("RiddleTextConfigs");
        _RiddleTriggerConfigs = LoadDataFromAB<RiddleTriggerConfigs>("RiddleTriggerConfigs");
        _HangupItemConfigs = LoadDataFromAB<HangupItemConfigs>("HangupItemConfigs");
        _ScoreSimulateConfigs = LoadDataFromAB<ScoreSimulateConfigs>("ScoreSimulateConfigs");

        m_GameSettings = LocalDataManager.Load<GameSettings>();
        _PlayerData = LocalDataManager.Load<PlayerData>();
        _PlayState = LocalDataManager.Load<PlayState>();
        // A new PlayState was never deserialized, so the list its constructor fills (level 1001
        // unlocked) has not reached DataDic yet.
        if (_PlayState.PlayRiddleStates.DataDic.Count == 0)
        {
            _PlayState.PlayRiddleStates.OnAfterDeserialize();
        }
    }

    /// <summary>
    /// Reads the TextAsset named fileName in the configs bundle as JSON; null when it is missing.
    /// </summary>
    public static T LoadDataFromAB<T>(string fileName)
    {
        TextAsset textAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.configs, fileName);
        if (textAsset == null)
        {
            Debug.LogError("Config not found : " + fileName);
            return default(T);
        }
        return JsonUtility.FromJson<T>(textAsset.text);
    }

    #region 存档
    public void SavePlayerData()
    {
        LocalDataManager.Save(_PlayerData);
    }

    public void SaveLevelPlayStatus()
    {
        LocalDataManager.Save(_PlayState);
    }

    public void SaveSetting()
    {
        LocalDataManager.Save(m_GameSettings);
    }
    #endregion

    #region 体力
    public void ChangeHP(int value)
    {
        _PlayerData.heartPoint = value;
        EventCentre.Broadcast(GameEventType.OnGetHeartPoint);
        SavePlayerData();
    }

    public void ChangeHP_By(int value)
    {
        ChangeHP(_PlayerData.heartPoint + value);
    }

    /// <summary>
    /// Refuses, changing nothing, when HP would fall below 0; otherwise changes it and shows the
    /// change.
    /// </summary>
    public bool ChangeHP_By_Notice(int value)
    {
        if (_PlayerData.heartPoint + value < 0)
        {
            return false;
        }
        ChangeHP_By(value);
        UIRoot.Instance.ShowMessage_HP(value);
        return true;
    }
    #endregion

    #region 学识点
    /// <summary>
    /// value is a signed decimal text. Refuses, changing nothing, when the result would be below 0.
    /// </summary>
    public bool ChangeLearnPoint(string value)
    {
        string result = BigDecimal.Add(_PlayerData.learnPoint, value);
        if (!BigDecimal.IsBiggerOrEqualThan(result, "0"))
        {
            return false;
        }
        _PlayerData.learnPoint = result;
        EventCentre.Broadcast(GameEventType.OnChangeLearnPoint, new OnChangeLearnPointArgs() { appendValue = value });
        SavePlayerData();
        return true;
    }

    /// <summary>
    /// One collected book pays the bonus value of item 1002, the exercise book.
    /// </summary>
    public void GetHangUp_LP_Bonus()
    {
        ChangeLearnPoint(GetItemBonusValue(1002).lastValue);
    }
    #endregion

    #region 解谜关卡
    public void LoadLevel(int levelID)
    {
        _CurrentRiddleData = new RiddleGameData(levelID);
    }

    /// <summary>
    /// The first play of a level costs HpChangeFirstEnterRiddleGame (see GameStatistics). Without it a
    /// message shows and the shop opens.
    /// </summary>
    public bool CanPayForLevel()
    {
        if (_CurrentRiddleData._RiddleLevelState.PlayCount == 0 && _PlayerData.heartPoint + _GameConfig.HpChangeFirstEnterRiddleGame < 0)
        {
            UIRoot.Instance.ShowMessageCenter("体力不足 无法进入关卡");
            MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Shop_HP>(PopWindowName.Pop_Shop_HP)
                ._ShopOpenInfo = new Pop_Shop_HP.PopShopHpInfo("进入关卡");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads DataDic directly, so asking about a level adds no entry for it.
    /// </summary>
    public bool IsLevelUnlock(int levelID)
    {
        RiddleLevelState state;
        return _PlayState.PlayRiddleStates.DataDic.TryGetValue(levelID, out state) && state.IsUnlock;
    }

    public void UnlockLevel(int levelID)
    {
        _PlayState.PlayRiddleStates.Get(levelID).IsUnlock = true;
        SaveLevelPlayStatus();
    }

    /// <summary>
    /// The highest unlocked level id.
    /// </summary>
    public int GetLastUnlockLevelID()
    {
        int lastID = 0;
        foreach (var state in _PlayState.PlayRiddleStates.DataDic.Values)
        {
            if (state.IsUnlock && state.ID > lastID)
            {
                lastID = state.ID;
            }
        }
        return lastID;
    }
    #endregion

    #region 挂机
    public void AddStudent()
    {
        _PlayerData.studentTotal.Add(new ClassmateData() { sex = Random.Range(0, 2) });
        EventCentre.Broadcast(GameEventType.OnGetStudent);
        SavePlayerData();
    }

    public HangupItemState GetItemState(int itemID)
    {
        return _PlayState.HangupItemStates.Get(itemID);
    }

    public string GetItemLvUpConsume(int itemID)
    {
        return EvaluateFormula(_HangupItemConfigs.Get(itemID).LvUpConsume, GetItemState(itemID).lv);
    }

    public LocalItemBonusData GetItemBonusValue(int itemID)
    {
        string lv = GetItemState(itemID).lv;
        LocalItemBonusData data;
        if (!_ItemBonusDic.TryGetValue(itemID, out data))
        {
            data = new LocalItemBonusData();
            _ItemBonusDic.Add(itemID, data);
        }
        if (data.lastLv != lv)
        {
            HangupItemConfig config = _HangupItemConfigs.Get(itemID);
            data.lastValue = EvaluateFormula(config.BonusValue, lv);
            data.lastValue2 = EvaluateFormula(config.BonusValue2, lv);
            data.lastLv = lv;
        }
        return data;
    }

    /// <summary>
    /// Students still needed to unlock the item, never below 0.
    /// </summary>
    public int ItemUnlockNeed(int itemID)
    {
        int need = int.Parse(_HangupItemConfigs.Get(itemID).UnlockNeed);
        return Mathf.Max(0, need - _PlayerData.studentTotal.Count);
    }

    /// <summary>
    /// A config formula with {0} standing for the level, e.g. "10*1.15^{0}". An empty or broken
    /// formula is logged and counts as 0.
    /// </summary>
    private string EvaluateFormula(string formula, string lv)
    {
        if (string.IsNullOrEmpty(formula))
        {
            return "0";
        }
        string expression = string.Format(formula, lv);
        RPN rpn = new RPN();
        if (!rpn.Parse(expression))
        {
            Debug.LogError(string.Format("公式解析失败:{0}", expression));
            return "0";
        }
        return rpn.Evaluate().ToString();
    }
    #endregion

    #region 离线收益
    public void RecordOffLineTime()
    {
        _PlayerData.offLineBonusFrom_Timestamp = TimeHelp.NowTimeStampTicks;
        SavePlayerData();
    }

    /// <summary>
    /// Whole minutes since the recorded time; 0 when none is recorded (0 before the first record,
    /// -1 after a bonus was paid).
    /// </summary>
    private int GetOffLineMinutes()
    {
        if (_PlayerData.offLineBonusFrom_Timestamp <= 0)
        {
            return 0;
        }
        return (TimeHelp.NowTimeStampTicks - _PlayerData.offLineBonusFrom_Timestamp) / 60;
    }

    public void CheckOfflineBonus()
    {
        int minutes = GetOffLineMinutes();
        if (minutes < 1)
        {
            return;
        }
        MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_OffLineBonus>(PopWindowName.Pop_OffLineBonus)
            .InitBonus(Mathf.Min(minutes, _GameConfig.LimitOutlineBonus));
    }

    public bool IsFullOutLineBonus()
    {
        return GetOffLineMinutes() >= _GameConfig.LimitOutlineBonus;
    }
    #endregion
}
