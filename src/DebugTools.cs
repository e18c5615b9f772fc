/*
 * Helpers build debug messages and hand them to the two-argument LogNormal, which uses a dark
 * green default colour except for warnings, which are yellow. DebugDrawRect2D separately outlines
 * a Rect with four Debug.DrawLine segments.
 */
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class DebugTools
{
    static Color defaultColor = new Color(.2f, .5f, .2f);

    public static void LogNormal(object info)
    {
        LogNormal(info, defaultColor);
    }

    public static void LogNormalFormat(params object[] info)
    {
        var sb = new StringBuilder();
        foreach (var i in info)
        {
            sb.Append(i);
            // Every argument gets a trailing space, so ("hp", 3) builds "hp 3 " with the final
            // space kept.
            sb.Append(" ");
        }
        LogNormal(sb, defaultColor);
    }

    public static void LogWithClass<T>(object info)
    {
        // LogWithClass<Window_HangUp>("pause True") builds "[<Color=#AA7755>Window_HangUp</Color>]
        // pause True".
        LogNormal(string.Format("[<Color=#AA7755>{0}</Color>] {1}", typeof(T).Name, info),defaultColor) ;
    }

    public static void LogNormal(object info, UnityEngine.Color _color)
    {
    }

    public static void LogWarning(object info)
    {
        LogNormal(string.Format("[Warning]:{0}", info), Color.yellow);
    }

    /// <summary>
    /// The corners sit at z = 0 in world space, and the lines show in the Scene view for duration
    /// seconds.
    /// </summary>
    public static void DebugDrawRect2D(Rect rect, Color color, float duration = .1f)
    {
        Debug.DrawLine(new Vector3(rect.xMin, rect.yMin),new Vector3(rect.xMax, rect.yMin), color,duration);
        Debug.DrawLine(new Vector3(rect.xMax, rect.yMin),new Vector3(rect.xMax, rect.yMax), color,duration);
        Debug.DrawLine(new Vector3(rect.xMax, rect.yMax),new Vector3(rect.xMin, rect.yMax), color,duration);
        Debug.DrawLine(new Vector3(rect.xMin, rect.yMax),new Vector3(rect.xMin, rect.yMin), color,duration);
    }
}
