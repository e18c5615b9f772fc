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
    /// 叉积：b 在 o->a 左侧为正，右侧为负，共线为 0
    /// </summary>
    private static float Cross(Vector2 o, Vector2 a, Vector2 b)
    {
        return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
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
            // Converted in a copy, so the caller's list keeps its screen points and can be passed
            // again.
            points = new List<Vector2>(points);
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
        // GL.LINES pairs vertices, so each segment i to i+1 gives both its ends and the segments
        // join into one path.
        GL.Begin(GL.LINES);
        GL.Color(color);
        for (var i = 0; i < points.Count - 1; i++)
        {
            GL.Vertex(points[i]);
            GL.Vertex(points[i + 1]);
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
            points = new List<Vector2>(points);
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
        // Ear clipping: each triangle cuts off a corner that turns the way the outline winds (the
        // sign of area) and holds no other point, so a concave polygon is filled only inside; n
        // points give n-2 triangles. When a whole round finds no such corner (an outline that
        // crosses itself), the next corner is cut anyway.
        List<int> rest = new List<int>();
        float area = 0;
        for (var i = 0; i < points.Count; i++)
        {
            rest.Add(i);
            area += Cross(Vector2.zero, points[i], points[(i + 1) % points.Count]);
        }
        for (int i = 0, tries = 0; rest.Count > 2; i = (i + 1) % rest.Count)
        {
            Vector2 a = points[rest[(i + rest.Count - 1) % rest.Count]];
            Vector2 b = points[rest[i]];
            Vector2 c = points[rest[(i + 1) % rest.Count]];
            bool ear = Cross(a, b, c) * area > 0 || tries > rest.Count;
            for (var j = 0; ear && tries <= rest.Count && j < rest.Count; j++)
            {
                Vector2 p = points[rest[j]];
                ear = p == a || p == b || p == c || Cross(a, b, p) * area < 0 || Cross(b, c, p) * area < 0 || Cross(c, a, p) * area < 0;
            }
            if (ear)
            {
                GL.Vertex(a);
                GL.Vertex(b);
                GL.Vertex(c);
                rest.RemoveAt(i);
                tries = 0;
            }
            else
            {
                tries++;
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
