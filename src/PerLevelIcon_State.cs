/// <summary>
/// Display states for a per-level icon, with NONE as the default zero.
/// </summary>
public enum PerLevelIcon_State
{
    NONE,
    AdButton,
    Done,
    Locked,
    PlayNotice,
}
