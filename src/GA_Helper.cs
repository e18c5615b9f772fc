/*
 * Builds TalkingData analytics events from key/value pairs. Values are converted to strings when a
 * pair is constructed, and placeholder text replaces empty keys or values before sending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GA_Helper
{
    public class GA_Struct
    {
        public string Key;
        public string Value;

        public GA_Struct(string key, object value)
        {
            this.Key = key;
            // ToString is called eagerly, so a null value throws here rather than reaching the
            // placeholder check.
            this.Value = value.ToString();
        }
    }

    public static void Send_GAEvent(string eventKey, List<GA_Struct> _GA_Structs)
    {
        if (_GA_Structs != null)
        {
            TalkingDataGA.OnEvent(eventKey, Get_GAEventDic(_GA_Structs));
        }
    }

    public static Dictionary<string, object> Get_GAEventDic(IList<GA_Struct> keyValues)
    {
        if (keyValues == null)
        {
            return null;
        }

        Dictionary<string, object> dict = new Dictionary<string, object>();
        foreach (GA_Struct item in keyValues)
        {
            if (string.IsNullOrEmpty(item.Key))
            {
                item.Key = "NullKey";
            }

            if (item.Value == null || string.IsNullOrEmpty(item.Value.ToString()))
            {
                item.Value = "NullValue";
            }

            // A later pair with the same key overwrites the earlier one.
            dict[item.Key] = item.Value;
        }

        return dict;
    }
}
