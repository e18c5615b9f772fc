/*
 * Asks the Android package manager whether a particular client app is installed and, if it is,
 * opens that client's page for this app through a custom URL scheme.
 */
using System;
using UnityEngine;

public class ChannelFenroVio :Singleton<ChannelFenroVio>
{
    private string appID =  "YOUR_FENROVIO_APP_ID";
    public void Init() {
       
    }

    /// <summary>
    /// 判断是否安装TapTap 客户端
    /// </summary>
    public bool IsFenroVioInstalled()
    {
        bool flag = false;
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject appMgr = jo.GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getPackageManager");
        try
        {
            // getPackageInfo throws when the package is absent, and the catch turns that into
            // false. These Java calls work only on an Android device.
            AndroidJavaObject toast = appMgr.Call<AndroidJavaObject>("getPackageInfo", "com.fenrovio", 0);
            if (toast != null)
            {
                flag = true;
            }
        }
        catch (Exception)
        {
            flag = false;
        }
        return flag;

    }
    //打开Taptap 客户端
    public bool Open() {
        if (IsFenroVioInstalled())
        {
            Application.OpenURL(string.Format("fenrovio://fenrovio.com/app?app_id={0}&source=outer|update", appID));
            DebugTools.LogNormal("调用Taptap客户端");
            return true;
        }
        DebugTools.LogNormal("未安装taptap");
        return false;


    }
}
