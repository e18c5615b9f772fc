/*
 * Fetches a URL and passes the response to a callback as T: the body is Base64-decoded to UTF-8
 * JSON and parsed with JsonUtility. The component is added to the GameManager object the first
 * time Instance is read. Each request runs in its own coroutine that polls the WWW every frame.
 * After an error or a 10-second timeout, it can pass a default-built T to the callback and send
 * one retry.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class HttpRequestManager : MonoBehaviour
{
    private static HttpRequestManager m_Instance;
    public static HttpRequestManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<HttpRequestManager>();
            }
            return m_Instance;
        }
    }

    public void Request<T>(string URL,Action<T> FinishCallBack = null, bool FailedDefaultInit = true, bool FailedRequest = true)
    {
        StartCoroutine(RequestCoroutine<T>(URL, FinishCallBack, FailedDefaultInit, FailedRequest));
    }

    IEnumerator RequestCoroutine<T>(string url,Action<T> finishCallBack, bool FailedDefaultInit, bool FailedRequest)
    {
        float timer = 0;
        string error = string.Empty;
        WWW request = new WWW(url);
        while (true)
        {
            error = request.error;
            // The timeout is measured with Time.deltaTime, so it follows the game's time scale
            // rather than wall time.
            timer += Time.deltaTime;
            if (request.isDone || !string.IsNullOrEmpty(error))
            {
                break;
            }

            if (timer > 10)
            {
                error = "OverTime!";
                break;
            }

            yield return 0;
        }

        if (request.isDone && string.IsNullOrEmpty(error))
        {
            // The body must be Base64 text; FromBase64String throws on anything else.
            byte[] decodeBase64 = Convert.FromBase64String(request.text);
            var text = System.Text.Encoding.UTF8.GetString(decodeBase64);
            Debug.Log(string.Format("Receive:{0}", text));

            T data = JsonUtility.FromJson<T>(text);
            if (finishCallBack != null)
                finishCallBack(data);
        }
        else
        {
            Debug.LogError("Request Server Failled : " + error);

            if (FailedDefaultInit)
            {
                Type t = typeof(T);
                // Builds a new T by reflection from its own assembly, so the callback receives
                // default field values instead of nothing.
                T data = (T)t.Assembly.CreateInstance(t.FullName);
                if (finishCallBack != null)
                    finishCallBack(data);
            }

            // Retries once: the retry itself does not request again, so the callback fires at most
            // twice while the server stays down.
            if (FailedRequest)
                Request<T>(url, finishCallBack, FailedDefaultInit, false);
        }
        // Also aborts a request that timed out.
        request.Dispose();
    }
}
