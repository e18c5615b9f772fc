/*
 * Shows a clickable bonus through NewBonus and hides it again when it is clicked or when its
 * lifetime runs out. The stored callback runs only on click. Hiding clears the callback, so each
 * NewBonus arms at most one invocation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励箭头
/// </summary>
public class BonusButton : MonoBehaviour
{
    public UIButton m_Button;

    public Image m_Icon;

    float m_lifeTime;

    System.Action m_CallBack;

    Tween aprearTween = null;
    private void Awake()
    {
        m_Button.onClick.AddListener(delegate
        {
            if (m_CallBack != null)
            {
                m_CallBack();
            }
            DeleteBonus();
        });
        InitTween();
    }
    void InitTween()
    {
    }

    void ToggleEffect(bool isVisible)
    {
        gameObject.SetActive(isVisible);
    }

    public void NewBonus(float lifeTime, System.Action callback)
    {
        m_lifeTime = lifeTime;
        m_CallBack = callback;
        ToggleEffect(true);

    }

    private void DeleteBonus()
    {
        m_CallBack = null;
        ToggleEffect(false);
    }

    /// <summary>
    /// A lifetime of zero or less passed to NewBonus never starts the countdown, so the button then
    /// stays visible until it is clicked.
    /// </summary>
    private void Update()
    {
        if (m_lifeTime > 0)
        {
            m_lifeTime -= Time.deltaTime;
            // A countdown that reaches 0 exactly hides the button too.
            if (m_lifeTime <= 0)
            {
                DeleteBonus();
            }
        }
    }
}
