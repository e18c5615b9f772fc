/// <summary>
/// Window layer: the value indexes UIRoot.m_WindowPanels, rising from Bottom to Top.
/// </summary>
public enum Depth
{
    Bottom = 0,
    Center = 1,
    Top = 2
}

namespace UI
{
}

namespace UI.ActiveButton
{
}
