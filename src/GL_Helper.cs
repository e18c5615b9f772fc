using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 工具类，使用GL绘制一些自定义图形
/// </summary>
public class GL_Helper
{
    /// <summary>
    /// 点的类型，原始点或者屏幕坐标
    /// </summary>
    public enum PointMode
    {
        GLPoint,
        ScreenPoint
    }

    /// <summary>
    /// 是否设置矩阵为正交矩阵, 如果画面设置正确为正确的话,就不应该设置正交投影方式了
    /// </summary>
    public static bool loadOrtho = false;

    /// <summary>
    /// 获取GL的材质，其实这里的关键是透明度的混合设置
    /// </summary>
    /// <returns></returns>
    public static Material GetDefaultMaterial()
    {
        // Alpha blending lets translucent colors mix with what is behind them, culling off draws
        // triangles of either winding, and no depth writes keeps the shapes from hiding later
        // geometry.
        Material material = new Material(Shader.Find("UI/Default"));
        material.hideFlags = HideFlags.HideAndDontSave;
        material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
        material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
        material.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
        material.SetInt("_ZWrite", 0);
        return material;
    }


    /// <summary>
    /// 屏幕坐标转换为GL的坐标
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    private static Vector2 ScreenToGLPoint(Vector2 point)
    {
        // Divides by screen size to get 0..1 coordinates, the space GL.LoadOrtho uses; (960, 540)
        // on a 1920x1080 screen becomes (0.5, 0.5).
        point.x /= Screen.width;
        point.y /= Screen.height;
        return point;
    }

    /// <summary>
    /// 绘制直线
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="color"></param>
    public static void DrawLine(Vector2 start, Vector2 end, Color color, PointMode pointMode = PointMode.ScreenPoint)
    {

        if (pointMode == PointMode.ScreenPoint)
        {
            start = ScreenToGLPoint(start);
            end = ScreenToGLPoint(end);
        }
        // Push and Pop keep LoadOrtho from changing the matrix for later GL drawing.
        GL.PushMatrix();
        if (loadOrtho)
        {
            GL.LoadOrtho();
        }
        GL.Begin(GL.LINES);
        GL.Color(color);
        GL.Vertex(start);
        GL.Vertex(end);
        GL.End();
        GL.PopMatrix();
    }
    /// <summary>
    /// 绘制一条折现
    /// </summary>
    /// <param name="points"></param>
    /// <param name="color"></param>
    public static void DrawLines(List<Vector2> points, Color color, PointMode pointMode = PointMode.ScreenPoint)
    {
        if (points == null || points.Count == 0)
        {
            return;
        }
        if (pointMode == PointMode.ScreenPoint)
        {
            for (var i = 0; i < points.Count; i++)
            {
                // Converted points are written back into the caller's list, so the same list
                // passed again is scaled a second time.
                points[i] = ScreenToGLPoint(points[i]);
            }
        }
        GL.PushMatrix();
        if (loadOrtho)
        {
            GL.LoadOrtho();
        }
        // GL.LINES pairs vertices, so points 0-1, 2-3 and so on are separate segments, not a
        // connected path.
        GL.Begin(GL.LINES);
        GL.Color(color);
        for (var i = 0; i < points.Count; i++)
        {
            GL.Vertex(points[i]);
        }
        GL.End();
        GL.PopMatrix();
    }

    /// <summary>
    /// 绘制一个多边形，支持凸、凹多边形
    /// </summary>
    /// <param name="points"></param>
    /// <param name="fillColor">填充的颜色</param>
    /// <param name="lineColor">轮廓线颜色</param>
    public static void DrawPolygon(List<Vector2> points, Color fillColor, Color lineColor, PointMode pointMode = PointMode.ScreenPoint)
    {
        if (points == null || points.Count == 0)
        {
            return;
        }
        if (pointMode == PointMode.ScreenPoint)
        {
            for (var i = 0; i < points.Count; i++)
            {
                points[i] = ScreenToGLPoint(points[i]);
            }
        }
        GL.PushMatrix();

        if (loadOrtho)
        {
            GL.LoadOrtho();
        }
        GL.Begin(GL.TRIANGLES);
        GL.Color(fillColor);
        for (var i = 0; i < points.Count; i++)
        {
            // Fans triangles out from points[0]: 5 points give (0,1,2), (0,2,3), (0,3,4), that is
            // n-2 triangles.
            if (i < points.Count - 2)
            {
                GL.Vertex(points[0]);
                GL.Vertex(points[i + 1]);
                GL.Vertex(points[i + 2]);
            }
        }
        GL.End();

        GL.Begin(GL.LINES);
        GL.Color(lineColor);
        // Emits each edge i to i+1; the vertex added after the loop pairs with the last point and
        // closes the outline.
        for (var i = 0; i < points.Count; i++)
        {
            GL.Vertex(points[i]);
            if (i != points.Count - 1)
            {
                GL.Vertex(points[i + 1]);
            }

        }
        GL.Vertex(points[0]);
        GL.End();
        GL.PopMatrix();
    }
}
