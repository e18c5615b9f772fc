/*
 * Gives each MonoBehaviour subclass one lazily resolved instance. An existing scene object is used
 * first; otherwise the component is added to the game manager's object or, failing that, to a new
 * object named after the type.
 */
using UnityEngine;

/// <summary>
/// 单例类(MONO用这个)。
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour
where T : MonoSingleton<T>
{
    private static T _Instance = null;
    public static T Instance
    {
        get
        {
            if (null == _Instance)
            {
                _Instance = GameObject.FindObjectOfType<T>();
                if (null == _Instance)
                {
                    if (null != GameManager.Instance)
                    {
                        _Instance = GameManager.Instance.gameObject.AddComponent<T>();
                    }
                    else
                    {
                        _Instance = new GameObject(string.Format("[{0}]", typeof(T))).AddComponent<T>();  //如果全局找到这个脚本没有则动态创建一个空物体加脚本上
                    }
                }
                // OnCreateInstance runs once, when this getter first resolves the instance,
                // including when a scene object was found.
                _Instance.OnCreateInstance();
            }

            return _Instance;
        }
    }

    /// <summary>
    /// 录入单例
    /// </summary>
    protected virtual void OnCreateInstance()
    { }

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="value"></param>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private static void Print(string value)
    {
        Debug.Log(value);
    }
}
