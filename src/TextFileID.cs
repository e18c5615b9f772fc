/// <summary>
/// Identifies the riddle, UI and guide language text files, valued 0 to 2.
/// </summary>
public enum TextFileID
{
    LanguageRiddle,
    LanguageUI,
    LanguageGuide
}
