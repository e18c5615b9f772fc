/// <summary>
/// Three view depth layers valued 0 to 2, from Bottom to Top.
/// </summary>
public enum GameViewDepth
{
    Bottom = 0,
    Center = 1,
    Top = 2
}
