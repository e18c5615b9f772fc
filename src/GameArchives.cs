/*
 * Defines save-data shapes for the player, hangup items and riddle levels. RiddleGameData gathers
 * one level's trigger, text, level config and saved state from GameDataManager. The player
 * constructor takes its HP and day count from the game config, so the manager's config must be
 * loaded before a PlayerData is created. The riddle and hangup state lists use SerializationList,
 * so looking up a level or item with no saved entry creates one.
 */
using System.Collections.Generic;

#region Player
[System.Serializable]
public class PlayerData
{
    public int ID = 1001;
    public int heartPoint = 100;
    public string learnPoint = "1000";
    public float dayRemaining = 100;

    public List<ClassmateData> studentTotal;

    public float ClassCommitteePatrolTimeRemain;

    public int offLineBonusFrom_Timestamp;
    public int lastRecoverHP_Timestamp;

    public PlayerData()
    {
        heartPoint = Singleton<GameDataManager>.Instance._GameConfig.DefaultHP;
        dayRemaining = Singleton<GameDataManager>.Instance._GameConfig.MatriculateCycle;
        // A new player starts with exactly one classmate, with sex 0.
        studentTotal = new List<ClassmateData>() { new ClassmateData() { sex = 0 } };
    }
}

[System.Serializable]
public class ClassmateData
{
    public int sex;//0男生 1女生
    public int nowBookNumber;
}

[System.Serializable]
public class HangupItemStates : SerializationList<HangupItemState>
{

}

[System.Serializable]
public class HangupItemState : GameDataBase
{
    public string lv;

    public HangupItemState()
    {
        lv = "1";
    }
}
#endregion

#region Classes
[System.Serializable]
public class PlayState
{
    public PlayHangupStates PlayHangupStates = new PlayHangupStates();
    public PlayRiddleStates PlayRiddleStates = new PlayRiddleStates();
    public HangupItemStates HangupItemStates = new HangupItemStates();
}

[System.Serializable]
public class PlayHangupStates
{
    public int EnterHangUpGameTimes;
}

[System.Serializable]
public class PlayRiddleStates : SerializationList<RiddleLevelState>
{
    public PlayRiddleStates()
    {
        // Fresh state starts with level 1001 unlocked. This seed sits in the serialized list and
        // reaches DataDic only when OnAfterDeserialize runs.
        _List = new List<RiddleLevelState> { new RiddleLevelState { ID = 1001, IsUnlock = true } };
    }
}

[System.Serializable]
public class RiddleLevelState : GameDataBase
{
    public int PlayCount;
    public int ClearCount;
    public int EducateSucCount;
    public bool HasGetFreeHP;
    public bool IsUnlock;
    public int PlayProgress;
    public List<RiddleStepState> PlayStep;

    /// <summary>
    /// Grows PlayStep with default steps until PlayProgress is a valid index, so the getter does
    /// not run out of range for non-negative progress. For example, progress 2 with one stored step
    /// appends two steps and returns the third.
    /// </summary>
    public RiddleStepState CurStep
    {
        get
        {
            if (PlayStep == null)
            {
                PlayStep = new List<RiddleStepState>();
            }
            while (PlayProgress >= PlayStep.Count)
            {
                PlayStep.Add(new RiddleStepState());
            }
            return PlayStep[PlayProgress];
        }
    }
}

[System.Serializable]
public class RiddleStepState
{
    public bool HasPayHint;
}

#endregion

public class RiddleGameData
{
    public RiddleTriggerConfig _RiddleTriggerConfig;
    public List<RiddleTextConfig> _RiddleTextConfigs;
    public RiddleLevelConfig _RiddleLevelConfig;

    public RiddleLevelState _RiddleLevelState;

    public int ID { get; }
    public int LevelCount { get; }

    /// <summary>
    /// True only when level config, trigger config, a non-empty text list and level state are all
    /// present.
    /// </summary>
    public bool IsWholeData
    {
        get
        {
            return _RiddleLevelConfig != null && _RiddleTextConfigs != null && _RiddleTextConfigs.Count > 0 && _RiddleTriggerConfig != null && _RiddleLevelState != null;
        }
    }

    public RiddleGameData(int levelID)
    {
        ID = levelID;
        //触发配置
        _RiddleTriggerConfig = Singleton<GameDataManager>.Instance._RiddleTriggerConfigs.Get(levelID);

        //存档数据
        _RiddleLevelState = Singleton<GameDataManager>.Instance._PlayState.PlayRiddleStates.Get(levelID);

        //关卡配置
        _RiddleLevelConfig = Singleton<GameDataManager>.Instance._RiddleLevelConfigs.Get(levelID);
        //剧情配置
        _RiddleTextConfigs = _RiddleLevelConfig?.GetPlots();

        // LevelCount stays 0 when no trigger config exists.
        if (_RiddleTriggerConfig != null)
        {
            LevelCount = _RiddleTriggerConfig.events.Count;
            DebugTools.LogNormal(string.Format("关卡数据加载成功 , ID = {0}", levelID));
        }
        else
        {
            DebugTools.LogNormal(string.Format("关卡数据异常 , ID = {0}", levelID));
        }
    }

    /// <summary>
    /// Logs and returns an empty config instead of throwing when the texts are missing or the index
    /// runs past the end of the list.
    /// </summary>
    public RiddleTextConfig GetTextSafe(int index)
    {
        if (_RiddleTextConfigs == null || index >= _RiddleTextConfigs.Count)
        {
            UnityEngine.Debug.LogError(string.Format("ID = {0} 关卡异常 ,index = {1},请检查", ID, index));
            return new RiddleTextConfig();
        }
        return _RiddleTextConfigs[index];
    }
}
