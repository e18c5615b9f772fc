/// <summary>
/// Appear animation choice, where None is zero and Expand is one.
/// </summary>
public enum UIAppear
{
    None = 0,
    Expand
}
