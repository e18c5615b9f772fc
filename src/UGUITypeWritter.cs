using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 打字机效果：把消息逐字显示到同节点的Text上，显示完整后回调onComplete
/// Without SetMessage, Play types the text the Text component held at first use.
/// Typing runs in Update, so Play may be called while the node is still hidden.
/// </summary>
[RequireComponent(typeof(Text))]
public class UGUITypeWritter : MonoBehaviour
{
    /// <summary>
    /// 每秒显示的字数
    /// </summary>
    public float charsPerSecond = 15;

    public UnityEvent onComplete = new UnityEvent();

    [HideInInspector]
    public bool _isComplete;

    private Text m_Text;
    private string m_Message;
    private float m_Speed;
    private float m_Progress;
    private bool m_IsPlaying;

    private Text Label
    {
        get
        {
            if (m_Text == null)
            {
                m_Text = GetComponent<Text>();
                if (m_Message == null)
                {
                    m_Message = m_Text.text;
                }
            }
            return m_Text;
        }
    }

    public void SetMessage(string message)
    {
        // Touching Label first keeps the initial text from overwriting this message later.
        Label.text = "";
        m_Message = message;
    }

    /// <summary>
    /// 从头开始打字
    /// </summary>
    public void Play()
    {
        Label.text = "";
        m_Progress = 0;
        m_Speed = charsPerSecond;
        _isComplete = false;
        m_IsPlaying = true;
    }

    /// <summary>
    /// 清空显示并停止打字
    /// </summary>
    public void Clear()
    {
        Label.text = "";
        m_IsPlaying = false;
        _isComplete = false;
    }

    /// <summary>
    /// 加速：本次打字改为每秒speed个字
    /// </summary>
    public void TextAccel(float speed)
    {
        if (m_IsPlaying)
        {
            m_Speed = speed;
        }
    }

    private void Update()
    {
        if (!m_IsPlaying)
        {
            return;
        }
        m_Progress += m_Speed * Time.deltaTime;
        int count = Mathf.Min(m_Message.Length, (int)m_Progress);
        Label.text = m_Message.Substring(0, count);
        if (count >= m_Message.Length)
        {
            m_IsPlaying = false;
            _isComplete = true;
            onComplete.Invoke();
        }
    }
}
