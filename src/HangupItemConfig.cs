/*
 * HangupItemConfigs keeps its entries as a serialized list, rebuilds an int-keyed dictionary from
 * it after Unity deserializes, and turns the dictionary back into the list before serializing.
 * HangupItemConfig holds its values as strings, and LocalItemBonusData holds three strings that
 * default to "0".
 */
using System;
using System.Collections.Generic; //IList接口
using UnityEngine;

[Serializable]
public class HangupItemConfigs : ISerializationCallbackReceiver
{
    public Dictionary<int, HangupItemConfig> DataDic;

    [SerializeField] private List<HangupItemConfig> hangupItemConfigs;

    public HangupItemConfig Get(int id)
    {
        // Returns null for an unknown ID rather than throwing; DataDic must first have been built
        // by OnAfterDeserialize.
        if (DataDic.TryGetValue(id, out var config))
        {
            return config;
        }
        return null;
    }

    public void OnAfterDeserialize()
    {
        GameDataBase.List2Dic(hangupItemConfigs, out DataDic);
    }

    public void OnBeforeSerialize()
    {
        GameDataBase.Dic2List(DataDic, out hangupItemConfigs);
    }
}

[Serializable]
public class HangupItemConfig : GameDataBase
{
    public string Type;
    public string MultLanguageNameID;
    public string MultLanguageDescribeID;
    public string UnlockNeed;
    public string LvUpConsume;
    public string BonusValue;
    public string BonusValue2;
}

public class LocalItemBonusData
{
    public string lastLv = "0";
    public string lastValue = "0";
    public string lastValue2 = "0";
}
