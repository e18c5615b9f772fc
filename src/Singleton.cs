/// <summary>
/// 单例类。
/// </summary>
public abstract class Singleton<T> where T : new()
{
    private static T _Instance;
    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                // Created on first access. The cast then runs OnCreateInstance once for types
                // derived from this class and is skipped for any other T.
                _Instance = new T();

                (_Instance as Singleton<T>)?.OnCreateInstance();
            }

            return _Instance;
        }
    }

    /// <summary>
    /// 录入单例
    /// </summary>
    protected virtual void OnCreateInstance()
    { }
}
