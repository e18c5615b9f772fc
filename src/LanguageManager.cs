/*
 * Holds localized strings from the LanguageText data in a dictionary keyed by ID. GetText finds an
 * entry, returns its text for the language currently stored in GameDataManager, and turns </n>
 * markers into newlines. Init must run before GetText so the dictionary exists; it also sets the
 * language when none is stored. ChangeLanguage stores the new language and broadcasts
 * OnLanguageChanged so views can refresh; each lookup reads the current language.
 */
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.Debug;

[System.Serializable]
public class LanguageData
{
    public Multi_Language_Text[] languageText;
}

public class LanguageManager
{
    private static LanguageManager m_Instance;
    public static LanguageManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new LanguageManager();
            }
            return m_Instance;
        }
    }

    private Dictionary<string, Multi_Language_Text> m_LanguageData;

    public void Init()
    {
        if (GameDataManager.Instance.Language == MultiLanguageType.None)
        {
            GameDataManager.Instance.Language = GetNowLanguage();
        }
        GetLanguageInfo();
    }

    public void GetLanguageInfo(string fileName = "LanguageText")
    {
        m_LanguageData = new Dictionary<string, Multi_Language_Text>();
        var text = GameDataManager.LoadDataFromAB<LanguageData>(fileName);
        if (null != text)
        {
            foreach (var item in text.languageText)
            {
                // Dictionary.Add throws on a duplicate key, so every ID in the data must be
                // unique.
                m_LanguageData.Add(item.ID.ToString(), item);
            }
        }
    }

    public string GetText(string id)
    {
        // A missing ID logs a warning and returns the ID itself; for example, GetText(1001)
        // returns "1001".
        if (!m_LanguageData.TryGetValue(id, out var data))
        {
            Debug.LogWarning($"ID = {id} Language Not Found");
        }
        if (data == null) return id;
        return data.Get().Replace("</n>", "\n");
    }

    public string GetText(int id)
    {
        return GetText(id.ToString());
    }

    public void ChangeLanguage(MultiLanguageType type)
    {
        DebugTools.LogNormal("Change Language " + type, Color.red);
        GameDataManager.Instance.Language = type;
        EventCentre.Broadcast(GameEventType.OnLanguageChanged);
    }

    /// <summary>
    /// Returns Chinese whatever the device language is.
    /// </summary>
    public MultiLanguageType GetNowLanguage()
    {
        DebugTools.LogNormal("Chinese Language");
        return MultiLanguageType.Chinese;
    }
}

[System.Serializable]
public class Multi_Language_Text
{
    public string ID;
    public string Chinese;
    public string English;
    public string German;
    public string Russian;
    public string French;
    public string Japanese;
    public string Korean;

    /// <summary>
    /// Passing no type uses the stored language.
    /// </summary>
    public string Get(MultiLanguageType? type = default(MultiLanguageType?))
    {
        if (type == null)
            type = GameDataManager.Instance.Language;

        // English is the fallback for a value no case handles, such as None.
        string str = English;
        switch (type)
        {
            case MultiLanguageType.Chinese: str = Chinese; break;
            case MultiLanguageType.English: str = English; break;
            case MultiLanguageType.German: str = German; break;
            case MultiLanguageType.Russian: str = Russian; break;
            case MultiLanguageType.French: str = French; break;
            case MultiLanguageType.Japanese: str = Japanese; break;
            case MultiLanguageType.Korean: str = Korean; break;
        }
        return str;
    }
}
