/*
 * Chooses the back-end link set for the running channel. Init loads every ChannelUrlAssets under
 * Resources/Url, matches its type against ChannelString.GetChannelID and falls back as described
 * below. OpenChannel then reads one URL from the chosen asset by LinkType and opens it with
 * Application.OpenURL. OpenChannel returns false until Init has set _CurrentChannelUrl.
 */
using UnityEngine;

/// <summary>
/// 后台url信息管理器
/// </summary>
public class UrlManager : Singleton<UrlManager>
{
    public ChannelUrlAssets _CurrentChannelUrl;
    private ChannelUrlAssets[] _channelUrl;
    private ChannelUrlAssets _defaultChannelUrl;

    /// <summary>
    /// 初始化加载
    /// </summary>
    public void Init()
    {
        _channelUrl = Resources.LoadAll<ChannelUrlAssets>("Url");
        if (null == _channelUrl || _channelUrl.Length == 0)
        {
            Debug.LogError("Can not find url assets");
            // An empty asset keeps _CurrentChannelUrl non-null, so OpenChannel passes its null
            // check even after a failed load.
            _CurrentChannelUrl = new ChannelUrlAssets();
            return;
        }

        // This call throws if the last package segment starts with a digit or underscore. In the
        // editor, when the app is reliable, the package name is "chf-h": with no dot, the whole
        // string is the segment, it matches no case, and the type is NULL.
        ChannelType currentType = ChannelString.GetChannelID();
        Debug.Log(string.Format("LoadAllAssetsFrom Resources/Url , count = {0}", _channelUrl.Length));
        Debug.Log(string.Format("find url assets ,current type = {0}", currentType));
        //根据渠道类型读取数据
        ChannelUrlAssets temp = null;
        // Example on a first Init: assets [FenroVio, WanDouJia] with type NULL find no match, so
        // index 0 becomes the default and the FenroVio links are used.
        for (int i = 0, size = _channelUrl.Length; i < size; i++)
        {
            temp = _channelUrl[i];
            // The FenroVio asset is remembered as the fallback, but only if it appears before the
            // loop breaks on a match.
            if (temp.type == ChannelType.FenroVio)
            {
                _defaultChannelUrl = temp;
            }

            if (temp.type == currentType)
            {
                _CurrentChannelUrl = temp;
                break;
            }
        }

        // Fallback order is the matching channel, then the FenroVio asset, then an empty
        // ChannelUrlAssets.
        if (null == _CurrentChannelUrl)
        {
            Debug.LogError(string.Format("未能正确读取url配置, type={0}", currentType));
            if (null == _defaultChannelUrl)
            {
                Debug.LogError("未能获取默认url配置");
                _CurrentChannelUrl = new ChannelUrlAssets();
                return;
            }

            _CurrentChannelUrl = _defaultChannelUrl;
            return;
        }

        DebugTools.LogNormal(string.Format("UrlInit Suc ,cur type = {0}", _CurrentChannelUrl.type));
    }

    /// <summary>
    /// 需要UrlManagerInit之后才可使用
    /// </summary>
    public bool OpenChannel(LinkType type)
    {
        // This is null only before Init or if Init threw, since every other Init path assigns it.
        if (null == _CurrentChannelUrl)
        {
            return false;
        }

        string url = "";
        switch (type)
        {
            case LinkType.Channel_MainPage:
                url = _CurrentChannelUrl.mainPage;
                break;
            case LinkType.Channel_RateUs:
                url = _CurrentChannelUrl.rateUs;
                break;
            case LinkType.Channel_MoreGame1:
                url = _CurrentChannelUrl.moreGame1;
                break;
            case LinkType.Channel_MoreGame2:
                url = _CurrentChannelUrl.moreGame2;
                break;
            case LinkType.Channel_MoreGame3:
                url = _CurrentChannelUrl.moreGame3;
                break;
            case LinkType.Channel_MoreGame4:
                url = _CurrentChannelUrl.moreGame4;
                break;
            case LinkType.Channel_MoreGame5:
                url = _CurrentChannelUrl.moreGame5;
                break;
            case LinkType.Channel_MoreGame6:
                url = _CurrentChannelUrl.moreGame6;
                break;
            case LinkType.Channel_MoreGame7:
                url = _CurrentChannelUrl.moreGame7;
                break;
            case LinkType.Channel_MoreGame8:
                url = _CurrentChannelUrl.moreGame8;
                break;

            // Unhandled link types return false; handled ones return true even when their URL is
            // empty and nothing opens.
            default:
                return false;
        }

        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
        else
        {
            DebugTools.LogNormal(string.Format("OpenChannelLinkFail,type = {0}", type));
        }

        return true;
    }
}
