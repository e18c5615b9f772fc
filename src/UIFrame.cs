using UnityEngine;

/// <summary>
/// 序列帧动画：子节点为每一帧的图片，每perTime秒切换显示下一个子节点，循环播放
/// </summary>
public class UIFrame : MonoBehaviour
{
    /// <summary>
    /// 每帧持续秒数
    /// </summary>
    public float perTime = 0.1f;

    private int m_FrameIndex;
    private float m_Timer;
    private bool m_IsPause;

    private void Awake()
    {
        ShowFrame(0);
    }

    /// <summary>
    /// A paused animation keeps showing its current frame.
    /// </summary>
    public void SetPause(bool pause)
    {
        m_IsPause = pause;
    }

    private void Update()
    {
        if (m_IsPause || transform.childCount == 0)
        {
            return;
        }
        m_Timer += Time.deltaTime;
        // A long frame may pass several short frames; perTime of zero or less stops the cycle.
        while (perTime > 0 && m_Timer >= perTime)
        {
            m_Timer -= perTime;
            ShowFrame((m_FrameIndex + 1) % transform.childCount);
        }
    }

    private void ShowFrame(int index)
    {
        m_FrameIndex = index;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }
}
