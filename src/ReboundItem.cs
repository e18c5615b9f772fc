/*
 * Moves a UI element in a straight line while spinning it. LateUpdate turns it back toward
 * moveRect when its anchored position leaves that area, and a 2D physics collision with another
 * ReboundItem reflects its heading. Init must run before the first LateUpdate because the bounds
 * check reads the cached RectTransform. Enabled instances register in a shared static list that
 * only the obsolete overlap scan reads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 反弹球
/// </summary>
public class ReboundItem : MonoBehaviour
{
    //所有球的列表
    static List<ReboundItem> activeRebounds = new List<ReboundItem>();
    //移动速度
    public float moveSpeed;
    //旋转速度
    public float rotateBase;
    //旋转速度实际值
    private float rotateAngleSpeed { get { return rotateBase * rotateMult; } }
    //移动范围
    public RectTransform moveRect;
    /// <summary>
    /// Rotation is in degrees per frame: rotateBase 2 gives 30 degrees each frame, scaled again by
    /// moveScaleFactor.
    /// </summary>
    const float rotateMult = 15F;
    //当前方向
    Vector2 currentDirection;
    public float moveScaleFactor = 1f;
    RectTransform m_rt;

    public void Init()
    {
        m_rt = GetComponent<RectTransform>();
        GetRandDirection();
    }
    /// <summary>
    /// 该对像添加时候加入到数组
    /// </summary>
    void OnEnable()
    {
        activeRebounds.Add(this);
    }
    /// <summary>
    /// 该对像不活动了 ,需要重列表列除
    /// </summary>
    void OnDisable()
    {
        activeRebounds.Remove(this);
    }
    /// <summary>
    /// 获取随机方向
    /// </summary>
    void GetRandDirection()
    {
        // Both components are drawn from 0 to 1, so the starting heading always points right and
        // up, or along one of those axes.
        currentDirection = new Vector2(
            Random.Range(0f, 1f),
            Random.Range(0f, 1f)
            ).normalized;
    }
    void Update()
    {
        MoveUpdate();
        RotateUpdate();
    }

    void LateUpdate()
    {
        OutBoundCheck();
    }

    //记录当前帧中重叠的对象
    List<ReboundItem> curOverlapings = new List<ReboundItem>();
    //记录两个球碰撞后，还重叠的对象，直到两个球各自反弹完成，这个list才被清空
    List<ReboundItem> stillOverlapings = new List<ReboundItem>();


    void MoveUpdate()
    {
        velocity = currentDirection * moveSpeed * moveScaleFactor;
        // The Vector2 heading widens to a Vector3 with zero z, and the step is applied in world
        // space scaled by frame time.
        transform.position += velocity * UnityEngine.Time.deltaTime;
    }
    Vector3 velocity;

    void RotateUpdate()
    {
        transform.Rotate(Vector3.forward * rotateAngleSpeed * moveScaleFactor);
    }
    /// <summary>
    /// 遍历列表寻找碰撞，反弹方向为两者位置差方向 
    /// </summary>
    [System.Obsolete("尽量用Col2d去检测")]
    void ReboundTogether()
    {
        curOverlapings.Clear();
        ReboundItem mR = null;
        //每个泡泡遍历其它所有的泡泡、寻找碰撞
        for (int i = 0, imax = activeRebounds.Count; i < imax; i++)
        {
            mR = activeRebounds[i];
            if (
                mR != null
                && m_rt.Overlaps(mR.m_rt)
                )
            {
                curOverlapings.Add(mR);
                //如果当前没有出现在持续碰撞的列表里，说明二者第一次碰撞
                if (!stillOverlapings.Contains(mR))
                {
                    //加到列表
                    stillOverlapings.Add(mR);
                    //离开碰撞方向为二者当前距离的方向
                    Vector3 otherVector = m_rt.position - mR.m_rt.position;
                    currentDirection = (-otherVector).normalized;
                    //这样就能保持这个泡泡不再反弹,只有当这两个泡泡各自反弹完成之后，才允许碰撞反弹
                    break;
                }
            }
        }
        //修剪重叠列表
        stillOverlapings.RemoveAll(x => !curOverlapings.Contains(x));
    }
    void OutBoundCheck()
    {
        Vector2 moveRPos = moveRect.anchoredPosition;
        Vector2 moveRSDel = moveRect.sizeDelta;
        Vector2 oldDir = currentDirection;
        // Each axis is pointed inward rather than negated, so an item still outside next frame
        // keeps heading back instead of flipping again; the vector is not renormalised, so (0.6,
        // 0.8) past the right edge becomes (-1, 0.8).
        if (m_rt.anchoredPosition.x > moveRPos.x + (moveRSDel.x / 2))
        {
            currentDirection.x = -1;
        }

        if (m_rt.anchoredPosition.x < moveRPos.x - (moveRSDel.x / 2))
        {
            currentDirection.x = 1;
        }

        if (m_rt.anchoredPosition.y > moveRPos.y + (moveRSDel.y / 2))
        {
            currentDirection.y = -1;
        }

        if (m_rt.anchoredPosition.y < moveRPos.y - (moveRSDel.y / 2))
        {
            currentDirection.y = 1;
        }

        if (oldDir != currentDirection)
            OnDirectionChanged();
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        ReboundItem mR = other.transform.GetComponent<ReboundItem>();
        if (mR != null)
        {
            ContactPoint2D hit = other.GetContact(0);
            // Only the first contact normal is used; normalizing restores unit length after a
            // bounds bounce may have lengthened the heading.
            currentDirection = Vector3.Reflect(currentDirection, hit.normal).normalized;
        }
    }
    void OnDirectionChanged()
    {

    }
}
