/*
 * Popup shown while the server time is not synced. The relink button closes it if GameDataManager
 * reports the time as synced, and otherwise shows a failure message while the popup stays open.
 */
using UnityEngine;

public class Pop_SyncServerTime : PopWindowBase
{
    public UIButton ReLink;
    Coroutine _SyncCoroutine;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
        ReLink.onClick.AddListener(SyncServerTime);
    }

    public override void Open()
    {
        base.Open();
        // The scale is forced back to one on each open.
        transform.localScale = Vector3.one;
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    protected override void OnPauseToggle(bool pause)
    {
        base.OnPauseToggle(pause);
    }

    void SyncServerTime()
    {
        // Only reads the static sync flag; this method starts no sync itself.
        if (GameDataManager.IsServerTimeSynced)
        {
            Close();
        }
        else
        {
            UIRoot.Instance.ShowMessageCenter("连接服务器失败，请稍后重试");
        }
    }


}
