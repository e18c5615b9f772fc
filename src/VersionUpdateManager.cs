/*
 * Fetches version info from the update server once at Init and offers a newer build. The Request
 * coroutine parses the JSON reply into GetVersionInfo. CheckVersionUpdate later compares it with
 * the installed version code and opens the Pop_NewVersion popup. It does nothing if the reply has
 * not arrived, if the server's update flag is off, or if the popup was already shown in this run.
 */
using UnityEngine;
using System.Collections;

public class VersionUpdateManager : MonoSingleton<VersionUpdateManager>
{
    private string _url = "http://www.updates.example/api/teacher_getversion_fenrovio.php";
    private GetVersionInfo _info;

    public bool IsVersionInfoReady
    {
        get;
        private set;
    }

    /// <summary>
    /// 初始化请求数据
    /// </summary>
    public void Init()
    {
        StartCoroutine(Request());
    }

    IEnumerator Request()
    {
        WWW www = new WWW(_url);
        yield return www;

        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            string data = www.text;
            DebugTools.LogNormal(string.Format("Read version info {0}", data));
            // JsonUtility fills fields whose names match the JSON keys and leaves the others at
            // their defaults; invalid JSON throws and ends the coroutine before Dispose.
            GetVersionInfo info = JsonUtility.FromJson<GetVersionInfo>(data);
            if (null != info)
            {
                SetVersionInfo(info);
            }
        }

        // Request errors are only logged and their body is not read, so _info can stay null and
        // CheckVersionUpdate then returns early.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarning(string.Format("Version update request warning : www {0}", www.error));
        }
        www.Dispose();
    }

    private void SetVersionInfo(GetVersionInfo info)
    {
        IsVersionInfoReady = true;
        _info = info;
    }

    private bool _hasTriggerThisLifeTime = false;
    /// <summary>
    /// 被系统调用
    /// </summary>
    public void CheckVersionUpdate()
    {
        // Nothing here retries, so a call made before the request finishes shows nothing.
        if (null == _info)
        {
            Debug.Log("Can not ready update info from server");
            return;
        }

        if (!_info.update)
        {
            Debug.Log("server close update");
            return;
        }

        if (_hasTriggerThisLifeTime)
        {
            return;
        }

        //判断
        float lastVersion = GameManager.GetVersionCode();
        float version = _info.version;
        Debug.Log(string.Format("version {0} {1}", version, lastVersion));
        // Example: server 1.2 against installed 1.1 opens the popup; equal versions do not.
        if (version > lastVersion)
        {
            _hasTriggerThisLifeTime = true;
            DebugTools.LogNormal(string.Format("Find new version : last = {0} , new = {1}", lastVersion, version));
            PopWindowManager.Instance.OpenWindow<Pop_NewVersion>(PopWindowName.Pop_NewVersion).SetWindow(_info);
        }
        else
        {
            DebugTools.LogNormal(string.Format("need not new version : last = {0} , new = {1}", lastVersion, version));
        }
    }
}
