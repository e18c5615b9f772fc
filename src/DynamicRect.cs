/*
 * Pairs a Unity Rect with its item's position in a list, so overlap tests between item rectangles
 * still tell which item each rectangle belongs to.
 */
using UnityEngine;

public class DynamicRect{

    private Rect mRect;
    public Rect Rect
    {
        get { return mRect;}
    }

    //在列表中的序号位置(0,1,2,3...)
    public int Index;

    public DynamicRect(float x, float y, float width, float height,int index)
    {
        Index = index;
        mRect = new Rect(x, y, width, height);
    }
    /// <summary>
    /// 是否与另一个矩形相交
    /// </summary>
    /// <param name="otherRect"></param>
    /// <returns></returns>
    public bool Overlaps(DynamicRect otherRect)
    {
        // Unity's overlap test is strict, so rectangles that only share an edge do not count as
        // overlapping.
        return mRect.Overlaps(otherRect.mRect);
    }

    public bool Overlaps(Rect otherRect)
    {
        return mRect.Overlaps(otherRect);
    }
    public override string ToString()
    {
        return string.Format("index:{0},x:{1},y:{2},w:{3},h:{4}", Index, mRect.x, mRect.y, mRect.width, mRect.height);
    }
}
