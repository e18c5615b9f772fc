/// <summary>
/// Standby animation choice, where None is zero, then Breath and ShakeRotate.
/// </summary>
public enum UIStandby
{
    None = 0,
    Breath,
    ShakeRotate,
}
