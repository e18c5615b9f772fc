/*
 * Stores game settings as a serializable list of string key/value pairs. Typed getters and setters
 * turn enum keys into their names and values into strings. Set adds an entry the first time a key
 * is used. Lookups scan the list in order and use the first match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 无设置时，key为""，value为""
/// </summary>
[System.Serializable]
public class KeyPairValue_String
{
    public string key;
    public string value;
    public KeyPairValue_String(string key, string value)
    {
        this.key = key;
        this.value = value;
        // A null value is stored as an empty string.
        if (string.IsNullOrEmpty(this.value))
        {
            this.value = "";
        }
    }
}

/// <summary>
/// 游戏设置表
/// </summary>
[System.Serializable]
public class GameSettings {

    public List<KeyPairValue_String> localSettings = new List<KeyPairValue_String>();

    private KeyPairValue_String GetSetting(string key)
    {
        string strKey = key.ToString();
        // Gives null when no entry has the key; if a key appears twice, only the first entry is
        // read or written.
        return localSettings.FirstOrDefault(x => x.key == strKey);
    }

    public void Set(GameSettingType key, string value)
    {
        Set(key.ToString(), value);
    }

    public void Set(string key, string value)
    {
        var setting = GetSetting(key);
        // A missing key is appended, so a later Get finds this same entry.
        if(setting == null)
        {
            setting = new KeyPairValue_String(key.ToString(), "");
            localSettings.Add(setting);
        }
        setting.value = value;
    }

    public string Get(GameSettingType key)
    {
         return Get(key.ToString());
    }

    public string Get(string key)
    {
        var setting = GetSetting(key);
        if (setting != null)
        {
            return setting.value.ToString();
        }
        // An unknown key reads as "", which GetBool treats as unset and answers with the default.
        return "";
    }

    public string GetString(GameSettingType key)
    {
        return Get(key);
    }

    public void SetString(GameSettingType key, string value)
    {
        Set(key, value);
    }

    public bool GetBool(GameSettingType key, bool defulatValue)
    {
        var boolStr = Get( key);
        if(string.IsNullOrEmpty(boolStr))
        {
            return defulatValue;
        }
        // Only the exact text "TRUE" reads as true, so "true", "FALSE" or any other non-empty
        // value gives false.
        return boolStr == "TRUE";
    }

    public void SetBool(GameSettingType key, bool value)
    {
        Set(key, value ? "TRUE" : "FALSE");
    }

    public bool GetFloat(GameSettingType key, out float value)
    {
        // Returns false with value 0 when the key is missing or the text does not parse; parsing
        // and SetFloat's ToString both use the current culture.
        return float.TryParse(Get(key), out value);
    }

    public void SetFloat(GameSettingType key, float value)
    {
        Set(key, value.ToString());
    }

}
