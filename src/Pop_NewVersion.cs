/*
 * New-version popup. SetWindow fills the title and body and stores the server link. The download
 * button tries the channel's own opener first, then the stored link, then a fixed default address.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_NewVersion : PopWindowBase
{
    public Text _Topic;
    public Text _Content;
    public UIButton _Download;

    string _linkUrl;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
        _Download.onClick.AddListener(OnClickDownload);
    }

    public void SetWindow(GetVersionInfo info)
    {
        _Topic.text = info.title;
        _linkUrl = info.url;

        // Turns two-character backslash-n sequences in the received text into real line breaks.
        string replaceContent = info.content.Replace(@"\n", "\n");

        _Content.text = replaceContent;
    }

    private void OnClickDownload()
    {
        // When the channel singleton's Open returns true, nothing else is opened.
        if (Singleton<ChannelFenroVio>.Instance.Open())
        {
            DebugTools.LogNormal("在Taptap客户端打开链接");
            return;
        }

        // The server link is used only when it is non-empty; otherwise the hard-coded address is
        // opened.
        if (!string.IsNullOrEmpty(_linkUrl))
        {
            DebugTools.LogNormal("从服务器上获得链接");
            Application.OpenURL(_linkUrl);    
        }
        else
        {
            DebugTools.LogNormal("打开默认链接");
            Application.OpenURL("https://www.fenrovio.com/app/177897");
        }
      
    }

}
