/*
 * RiddleTriggerConfigs serializes a list of RiddleTriggerConfig and, after deserialization,
 * rebuilds DataDic so configs can be looked up by int ID. Each config names a map and lists its
 * triggers, each with an event ID and a 2D collider position, size and Z rotation.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

[Serializable]
public class RiddleTriggerConfigs: ISerializationCallbackReceiver 
{
    public Dictionary<int, RiddleTriggerConfig> DataDic;

    [SerializeField] private List<RiddleTriggerConfig> riddleTriggerConfigs;

    /// <summary>
    /// Returns null for an unknown id; DataDic is only filled once OnAfterDeserialize has run.
    /// </summary>
    public RiddleTriggerConfig Get(int id)
    {
        if (DataDic.TryGetValue(id, out var config))
        {
            return config;
        }
        return null;
    }

    public void OnAfterDeserialize()
    {
        GameDataBase.List2Dic(riddleTriggerConfigs,out DataDic);
    }

    public void OnBeforeSerialize()
    {
        GameDataBase.Dic2List(DataDic,out riddleTriggerConfigs);
    }
}

[Serializable]
public class RiddleTriggerConfig:GameDataBase
{
    public string map;
    public List<RiddleTrigger> events = new List<RiddleTrigger>();
}

[Serializable]
public class RiddleTrigger
{
    public string eventID;
    public Vector2 colPos;
    public Vector2 colSize;
    public float colAngleZ;
}
