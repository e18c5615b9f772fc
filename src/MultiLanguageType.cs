/// <summary>
/// Language choices, with None first so it is the default zero.
/// </summary>
public enum MultiLanguageType
{
    None,
    Chinese,
    English,
    German,
    Russian,
    French,
    Japanese,
    Korean,
}
