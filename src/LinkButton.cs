/*
 * Forwards a button press to UrlHelper with the link chosen in linkType.
 */
using UnityEngine;

/// <summary>
/// 链接按钮：按钮的onClick调用OpenURL，打开所设的链接
/// </summary>
public class LinkButton : MonoBehaviour
{
    public LinkType linkType;

    public void OpenURL()
    {
        UrlHelper.OpenURL(linkType);
    }
}
