/*
 * Riddle-success popup that shows a banner ad while open and hides it on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_Riddle_Suc : PopWindowBase
{
    public Text popSucText;

    public override void Open()
    {
        base.Open();

        AdPlayManager.Instance.PlayBanner();
    }

    protected override void OnClose()
    {
        base.OnClose();

        AdPlayManager.Instance.HideBanner();
    }
}
