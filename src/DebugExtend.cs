/*
 * Formats a Unity Color as a six-digit hex RGB string with alpha dropped; (1, .5, 0) truncates to
 * 255, 127, 0, giving "FF7F00".
 */
using UnityEngine;
/// <summary>
///  调试类的拓展
/// </summary>

public static class DebugExtend
{

    /// <summary>
    /// 颜色转RGB16进制
    /// </summary>
    public static string Color2RGB16(this Color color)
    {
        return string.Format("{0}{1}{2}", 
            ((int)(color.r * 0xff)).ToString("X2"),
            ((int)(color.g * 0xff)).ToString("X2"),
            ((int)(color.b * 0xff)).ToString("X2"));
    }

}
