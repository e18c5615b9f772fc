/// <summary>
/// 链接跳转：渠道链接交给UrlManager打开，更多游戏打开Pop_MoreGame弹窗
/// </summary>
public static class UrlHelper
{
    public static void OpenURL(LinkType type)
    {
        // More-game links open the in-game pop-up rather than a link; every other type goes to
        // UrlManager.
        if (type == LinkType.MoreGame)
        {
            MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_MoreGame>(PopWindowName.Pop_MoreGame);
            return;
        }
        // A false result from OpenChannel only logs a warning and does not stop the caller.
        if (!UrlManager.Instance.OpenChannel(type))
        {
            DebugTools.LogWarning(string.Format("OpenURL fail, type = {0}", type));
        }
    }
}
