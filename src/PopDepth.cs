/// <summary>
/// A single pop-up depth, SimplePop, which is also the default value.
/// </summary>
public enum PopDepth
{
    SimplePop
}
