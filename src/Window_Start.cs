/*
 * Start screen. Open enables the tap area and schedules the switch from the intro animation to the
 * standby animation after the intro state's length plus 0.3 seconds. A tap before then jumps
 * straight to standby. In standby, a tap starts the game, unless asset bundles are loading or the
 * network is not visible, in which case a server-time sync popup opens instead.
 */
using DG.Tweening;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class Window_Start : WindowBase
{
    public Animator 
        _enterAnimator, 
        _standby;
    public Text clickToStart;
    public Button clickStartRange;

    private bool isStandby = false;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        clickStartRange.onClick.AddListener(OnClick);
        // Stays off until Open enables it, so taps before then are ignored.
        clickStartRange.enabled = false;
    }

    public override void Open()
    {
        base.Open();
        ToggleClickEnable(true);

        //动画完成后  enter 隐藏standby 现实正常显示
        var time = _enterAnimator.GetCurrentAnimatorStateInfo(0).length;
        // The length is that of whichever state layer 0 is in when Open runs, in seconds.
        MonoSingleton<TimerManager>.Instance.AddTimer("anim toggle", time + .3f, ()=> 
        {
            ShowStandby();
        });

        SoundManager.Instance.PlayBGM(SoundName.bgm_start);
    }

    public override void Close()
    {
        base.Close();
    }

    void ShowStandby()
    {
        isStandby = true;
        _enterAnimator.gameObject.SetActive(false);
        _standby.gameObject.SetActive(true);
        ToggleClickNotice(true);
    }


    void ToggleClickEnable(bool isEnable)
    {
        clickStartRange.enabled = isEnable;
        clickToStart.enabled = isEnable;
    }

    void ToggleClickNotice(bool isEnable)
    {
        if (isEnable)
        {
            clickToStart.color = new Color(1,1,1,0);
            // Fades the prompt's alpha from 0 to 1 over 1.5 seconds and back, looping until
            // DOKill.
            clickToStart.DOColor(new Color(1, 1, 1, 1), 1.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        }
        else
        {
            clickToStart.DOKill();
        }
    }

    void OnClick()
    {       
        if (!isStandby)
        {
            // The intro timer is broken, so standby is not shown a second time.
            MonoSingleton<TimerManager>.Instance.BreakTimer("anim toggle");
            ShowStandby();
        }
        else
        {
            // Taps during an asset bundle load are dropped rather than queued.
            if (AssetBundleManager.Instance.IsLoadAseetBundle)
            {
                DebugTools.LogNormal("AB now loading");
                return;
            }

            if(!TimeHelp.NetVisible)
            {
                MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_SyncServerTime>(PopWindowName.Pop_SyncServerTime);
            }
            else
            {
                StartGame();
            }          
        }
    }


    void StartGame()
    {
        UIRoot.Instance.ShowTransition(() =>
        {
            WindowManager.Instance.OpenWindow<Window_ChooseLevel>(WindowName.Window_ChooseLevel);
            WindowManager.Instance.CloseWindow(WindowName.Window_Start);
        });
    }
}
