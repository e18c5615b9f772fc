/*
 * Plays a splash sequence. It fades the logo and channel images in, runs the shine effect once the
 * logo fade completes, then waits briefly and fades both images out. Finally it destroys this
 * window and opens the start window. IsShinyPlay gates the exit, so the fade-out can only begin
 * after the shine callback has fired.
 */
using Coffee.UIExtensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LogoTransition : WindowBase
{
    public UIShiny m_shiny;
    public Image m_LogoImage;    
    public Image m_ChannelImage;

    [HideInInspector]
    private bool IsShinyPlay;

    private void Start()
    {
        // The child lookups by name are only a fallback for empty Inspector fields; m_shiny has no
        // such fallback and must be assigned.
        if (null == m_LogoImage)
        {
            m_LogoImage = transform.Find("Image").gameObject.GetComponent<Image>();
        }

        if (null == m_ChannelImage)
        {
            m_ChannelImage = transform.Find("Channel").gameObject.GetComponent<Image>();
        }

        m_ChannelImage.DOFade(1, 1.0f);

        m_LogoImage.DOFade(1, 1.0f).OnComplete(ShowLight);

    }

    private void ShowLight() {
        m_shiny.Play(() => {
            IsShinyPlay = true;
            StartWindow();
            
        });
    }

    public void StartWindow()
    {
        if (IsShinyPlay)
        {
            // Timeline after the shine: a 0.8 s timer keyed "Logo", then a 1 s fade-out; the
            // object is destroyed only when the logo fade completes.
            TimerManager.Instance.AddTimer("Logo", 0.8f, () => {

                m_ChannelImage.DOFade(0, 1.0f);

                m_LogoImage.DOFade(0, 1.0f).OnComplete(()=> {
                    Destroy(this.gameObject);
                    WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
                });
            });
        }
        
    }


}
