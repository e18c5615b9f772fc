/// <summary>
/// UGUI is the only trigger kind, so it is also the default.
/// </summary>
public enum UIEventTriggerType
{
    UGUI
}
