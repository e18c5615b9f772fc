/*
 * Builds the scene transition: Init wraps the Image on _transitionTweenNode in a cross-fade and
 * prepares its tweens, and _transition stays null until then.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public class TransitionManager : MonoBehaviour 
{
    public Transform _transitionTweenNode;

    public ISceneTranstion _transition = null;

    /// <summary>
    /// 初始化淡入淡出过渡
    /// </summary>
    public void Init()
    {
        _transition = new SceneTransition_CrossFade(_transitionTweenNode.GetComponent<Image>());
        _transition.Init();
    }
}
