/*
 * Plays background music and sound effects through two AudioSources. These and an AudioListener
 * are added to the GameManager object the first time Instance is read. Clips are loaded by name
 * from the sounds bundle on first use and cached by SoundName for both music and effects. The
 * sound toggle is kept in the game settings and defaults to on: turning it off stops the music and
 * blocks new plays, and turning it on restarts the last music clip. Init must run before any
 * playback.
 */
using System.Collections.Generic;
using UnityEngine;
public class SoundManager : MonoBehaviour
{
    private static SoundManager m_Instance;
    public static SoundManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<SoundManager>();
            }
            return m_Instance;
        }
    }

    public AudioListener m_AudioListener;
    private AudioSource m_AudioSource_BGM;
    private AudioSource m_AudioSource_Effect;
    private Dictionary<SoundName, AudioClip> m_AudioClip_Dic = new Dictionary<SoundName, AudioClip>();

    public void Init()
    {
        m_AudioListener = gameObject.AddComponent<AudioListener>();
        m_AudioSource_BGM = gameObject.AddComponent<AudioSource>();
        m_AudioSource_Effect = gameObject.AddComponent<AudioSource>();

        // Music loops; the effect source's loop is set on each PlayEffect call.
        m_AudioSource_BGM.loop = true;
        m_AudioSource_Effect.playOnAwake = false;
        m_AudioSource_BGM.playOnAwake = false;
    }

    public static bool IsOpenSound
    {
        get { return GameDataManager.Instance.m_GameSettings.GetBool(GameSettingType.ToggleAudio, true);}
        set
        {
            GameDataManager.Instance.m_GameSettings.SetBool(GameSettingType.ToggleAudio, value);

            if (value)
            {
                Instance.RestartBGM();
            }
            else
            {
                Instance.StopBGM();
            }
        }
    }

    public void RestartBGM()
    {
        if (null == m_AudioSource_BGM)
        {
            Debug.LogError("sound manager has not init");
            return;
        }

        // With no music assigned yet, there is nothing to restart.
        if (null == m_AudioSource_BGM.clip)
            return;

        m_AudioSource_BGM.Play();
        DebugTools.LogNormal("Restart bgm");
    }

    public void PlayBGM(SoundName SoundName)
    {
        if (null == m_AudioSource_BGM)
        {
            Debug.LogError("sound manager has not init");
            return;
        }

        // While sound is off, the requested music is not assigned, so turning sound back on
        // restarts the earlier clip, if there is one.
        if (!IsOpenSound)
            return;

        AudioClip ac;
        if (!m_AudioClip_Dic.TryGetValue(SoundName, out ac))
        {
            ac = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, SoundName.ToString());
            m_AudioClip_Dic.Add(SoundName, ac);
        }
        // The same clip already playing is not restarted, so repeated calls do not reset the
        // track.
        if (m_AudioSource_BGM.isPlaying && m_AudioSource_BGM.clip == ac)
        {
            return;
        }
        m_AudioSource_BGM.clip = ac;
        m_AudioSource_BGM.Play();

        DebugTools.LogNormal("play bgm "+ SoundName, Color.blue);
    }

    public void PlayEffect(SoundName SoundName)
    {
        PlayEffect(SoundName, false);
    }

    public void PlayEffect(SoundName SoundName, bool loop)
    {
        if (!IsOpenSound)
            return;

        AudioClip ac;
        if (!m_AudioClip_Dic.TryGetValue(SoundName, out ac))
        {
            ac = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, SoundName.ToString());
            m_AudioClip_Dic.Add(SoundName, ac);
        }

        // A one-shot never loops, so a looping effect plays as the source's clip; a later effect
        // without loop lets that clip end.
        if (loop)
        {
            m_AudioSource_Effect.clip = ac;
            m_AudioSource_Effect.Play();
        }
        else
        {
            m_AudioSource_Effect.PlayOneShot(ac);
        }
        m_AudioSource_Effect.loop = loop;
    }

    public void StopBGM()
    {
        m_AudioSource_BGM.Stop();
    }
}
