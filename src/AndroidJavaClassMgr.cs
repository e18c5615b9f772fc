/*
 * Caches the Android activity on first request and asks it for the app's package name;
 * GetPackageName goes through that cache, so only the first call looks up the UnityPlayer class.
 */
using UnityEngine;

/// <summary>
/// Android接口：当前Activity与包名
/// </summary>
public class AndroidJavaClassMgr : Singleton<AndroidJavaClassMgr>
{
    private AndroidJavaObject m_CurrentActivity;

    /// <summary>
    /// UnityPlayer.currentActivity, fetched once and kept.
    /// </summary>
    public AndroidJavaObject GetCurrentActivity()
    {
        if (m_CurrentActivity == null)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            m_CurrentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return m_CurrentActivity;
    }

    public string GetPackageName()
    {
        return GetCurrentActivity().Call<string>("getPackageName");
    }
}
