/*
 * Holds configuration and save containers that Unity serializes as lists and the game reads as
 * ID-keyed dictionaries. The riddle containers and SerializationList rebuild their dictionary from
 * the list after deserialization, and the list from the dictionary before serialization. Both
 * directions go through GameDataBase's helpers, which log repeated IDs and skip them. Riddle level
 * entries resolve their text IDs into text configs lazily. SerializationList creates missing
 * entries on lookup instead of returning null.
 */
using System.Collections.Generic;
using UnityEngine;

public class RiddleLevelConfigs : ISerializationCallbackReceiver
{
    public Dictionary<int, RiddleLevelConfig> DataDic;

    [SerializeField]
    List<RiddleLevelConfig> riddleLevelConfigs;

    /// <summary>
    /// Returns null when the ID is absent, unlike SerializationList.Get.
    /// </summary>
    public RiddleLevelConfig Get(int id)
    {
        RiddleLevelConfig data;
        if (DataDic.TryGetValue(id, out data))
        {
            return data;
        }
        return null;
    }

    public void OnAfterDeserialize()
    {
        GameDataBase.List2Dic(riddleLevelConfigs, out DataDic);
    }

    public void OnBeforeSerialize()
    {
        GameDataBase.Dic2List(DataDic, out riddleLevelConfigs);
    }
}

[System.Serializable]
public class RiddleLevelConfig : GameDataBase
{
    public int Lv;
    public int TitleID;

    public string[] TextsID;


    [System.NonSerialized]
    private List<RiddleTextConfig> _PlotsConfigs;
    /// <summary>
    /// Parses each text ID and looks it up in the riddle text table, silently dropping entries that
    /// are not integers or have no config. For example, {"5","x","7"} with no config 7 yields just
    /// config 5. The result is cached after the loop even when it is empty, but a null or empty
    /// TextsID returns a new empty list without caching.
    /// </summary>
    public List<RiddleTextConfig> GetPlots()
    {
        if (_PlotsConfigs != null)
        {
            return _PlotsConfigs;
        }
        List<RiddleTextConfig> plotConfigs = new List<RiddleTextConfig>();

        if (TextsID == null || TextsID.Length == 0)
        {
            return plotConfigs;
        }
        foreach (var item in TextsID)
        {
            int plotID = 0;
            if (int.TryParse(item, out plotID))
            {
                RiddleTextConfig config = Singleton<GameDataManager>.Instance._RiddleTextConfigs.Get(plotID);
                if (config != null)
                {
                    plotConfigs.Add(config);
                }
            }
        }
        _PlotsConfigs = plotConfigs;
        return plotConfigs;
    }
}

[System.Serializable]
public class RiddleTextConfigs : ISerializationCallbackReceiver
{
    public Dictionary<int, RiddleTextConfig> DataDic;

    [SerializeField]
    List<RiddleTextConfig> riddleTextConfigs;

    public RiddleTextConfig Get(int id)
    {
        RiddleTextConfig data;
        if (DataDic.TryGetValue(id, out data))
        {
            return data;
        }
        return null;
    }

    public void OnAfterDeserialize()
    {
        GameDataBase.List2Dic(riddleTextConfigs, out DataDic);
    }
    public void OnBeforeSerialize()
    {
        GameDataBase.Dic2List(DataDic, out riddleTextConfigs);
    }

}
[System.Serializable]
public class RiddleTextConfig : GameDataBase
{
    public int PlotID;
    public int HintTextID;
    public int TureTextID;
}

public class ScoreSimulateConfigs
{
    public List<ScoreSimulateConfig> scoreSimulateConfigs;
}

[System.Serializable]
public class ScoreSimulateConfig : GameDataBase, ISerializationCallbackReceiver
{
    public float[] scoreArray;
    public float ScoreLevel1;
    public float ScoreLevel2;
    public float ScoreLevel3;
    public float ScoreLevel4;
    public float ScoreLevel5;
    public float ScoreLevel6;
    public float ScoreLevel7;
    public float ScoreLevel8;

    //数据创立成功后将字段值赋值给数组 方便使用
    public void OnAfterDeserialize()
    {
        // The array follows the fixed field order, so index 0 is ScoreLevel1 and index 7 is
        // ScoreLevel8.
        scoreArray = new float[] { ScoreLevel1, ScoreLevel2, ScoreLevel3, ScoreLevel4, ScoreLevel5, ScoreLevel6, ScoreLevel7, ScoreLevel8 };
    }

    public void OnBeforeSerialize()
    {
        
    }
}

public class GameDataBase
{
    public int ID;

    /// <summary>
    /// 将List转换为Dic
    /// </summary>
    public static void List2Dic<T>(List<T> list, out Dictionary<int, T> dic) where T : GameDataBase
    {
        // A null list still yields an empty dictionary, so later lookups do not hit a null
        // dictionary. On a repeated ID, the first entry wins.
        dic = new Dictionary<int, T>();
        if (list == null)
        {
            Debug.LogError("GameData List Convert Error");
            return;
        }
        T item = default(T);
        for (int i = 0, max = list.Count; i < max; i++)
        {
            item = list[i];
            if (dic.ContainsKey(item.ID))
            {
                Debug.LogError("Convert List 2 Dic Error ,ID Repeat " + item.ID);
            }
            else
            {
                dic.Add(item.ID, item);
            }
        }
    }

    /// <summary>
    /// 将Dic转换为List
    /// </summary>
    public static void Dic2List<T>(Dictionary<int, T> dic, out List<T> list) where T : GameDataBase
    {
        // The list order follows the dictionary's enumeration order.
        list = new List<T>();
        if (dic == null)
        {
            Debug.LogError("GameData Dic Convert Error");
            return;
        }
        foreach (var item in dic)
        {
            list.Add(item.Value);
        }
    }
}

[System.Serializable]
public abstract class SerializationList<T> : ISerializationCallbackReceiver where T : GameDataBase, new()
{
    public Dictionary<int, T> DataDic = new Dictionary<int, T>();

    [SerializeField]
    protected List<T> _List = new List<T>();

    /// <summary>
    /// Never returns null: an unknown ID creates a default entry with that ID and stores it, so the
    /// entry is written out on the next serialization.
    /// </summary>
    public T Get(int id)
    {
        if (!DataDic.ContainsKey(id))
        {
            DataDic[id] = new T();
            DataDic[id].ID = id;
        }
        return DataDic[id];
    }

    public void OnAfterDeserialize()
    {
        GameDataBase.List2Dic(_List, out DataDic);
    }

    public void OnBeforeSerialize()
    {
        GameDataBase.Dic2List(DataDic, out _List);
    }

}
