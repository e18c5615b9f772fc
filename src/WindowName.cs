/// <summary>
/// Main window names with explicit values from 0 to 2.
/// </summary>
public enum WindowName
{
    Window_Start = 0,
    Window_ChooseLevel = 1,
    Window_HangUp = 2,
}
