/*
 * Student-count popup whose overrides only defer to the base window behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_GetStudent : PopWindowBase
{
    public Text studentNumber;

    public override void Init(PopWindowName Name)
    {
        base.Init(Name);
    }

    public override void Open()
    {
        base.Open();
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    protected override void OnPauseToggle(bool pause)
    {
        base.OnPauseToggle(pause);
    }
}
