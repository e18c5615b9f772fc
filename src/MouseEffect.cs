using UnityEngine;

/// <summary>
/// 手指拖尾特效：按下时显示在指针处，按住时跟随，抬起后延时隐藏
/// The trail node and count-1 copies of it take turns, so a new press never cuts short the trail
/// still fading from the last one; each copy hides hideDelay seconds after its release.
/// </summary>
public class MouseEffect
{
    private Transform[] m_Effects;
    private float[] m_HideTimers;
    private float m_HideDelay;
    private int m_LastIndex = -1;
    // The copy following the pointer, or -1 while released.
    private int m_Current = -1;

    public MouseEffect(Transform effect, float hideDelay, int count)
    {
        m_HideDelay = hideDelay;
        m_Effects = new Transform[count];
        m_HideTimers = new float[m_Effects.Length];
        m_Effects[0] = effect;
        for (int i = 1; i < m_Effects.Length; i++)
        {
            m_Effects[i] = Object.Instantiate(effect.gameObject).transform;
            m_Effects[i].SetParent(effect.parent, false);
        }
        for (int i = 0; i < m_Effects.Length; i++)
        {
            m_Effects[i].gameObject.SetActive(false);
        }
    }

    public void MouseDown()
    {
        if (m_Current >= 0)
        {
            return;
        }
        m_Current = (m_LastIndex + 1) % m_Effects.Length;
        m_LastIndex = m_Current;
        m_HideTimers[m_Current] = 0;
        UIRoot.Instance.SetPosOnMouse(m_Effects[m_Current]);
        m_Effects[m_Current].gameObject.SetActive(true);
    }

    public void MouseUp()
    {
        if (m_Current < 0)
        {
            return;
        }
        m_HideTimers[m_Current] = m_HideDelay;
        m_Current = -1;
    }

    public void Update()
    {
        if (m_Current >= 0 && Input.GetMouseButton(0))
        {
            UIRoot.Instance.SetPosOnMouse(m_Effects[m_Current]);
        }

        for (int i = 0; i < m_Effects.Length; i++)
        {
            if (i == m_Current || !m_Effects[i].gameObject.activeSelf)
            {
                continue;
            }
            m_HideTimers[i] -= Time.deltaTime;
            if (m_HideTimers[i] <= 0)
            {
                m_Effects[i].gameObject.SetActive(false);
            }
        }
    }
}
