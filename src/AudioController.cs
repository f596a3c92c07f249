/*
 * Keeps four AudioSources, one each for music, UI, the hero and other game effects, and plays
 * clips on them through the single Instance set in Awake. Two flags, m_isMusic and m_isSound, gate
 * every play call. Only SetMusic and SetSound change those flags, and they also mute or stop the
 * sources, so a toggle reaches sounds already playing. Calls through Instance need Awake to have
 * run first.
 */
using UnityEngine;

/// <summary>
/// Music and sounds. m_isMusic switches the background music, m_isSound the effects.
/// </summary>
public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    public bool m_isMusic = true;
    public bool m_isSound = true;

    public AudioSource m_backGroundAudioSource;
    public AudioSource m_uiAudioSource;
    public AudioSource m_bearAudioSource;
    public AudioSource m_gameAudioSource;

    public AudioClip m_ui_clickClip;
    public AudioClip m_ui_gameLoseClip;
    public AudioClip m_ui_starHitClip;
    public AudioClip m_kill_grassClip;
    public AudioClip JG_tanchuangClip;

    void Awake()
    {
        // Instance is whichever AudioController woke last, so a second one replaces the first.
        Instance = this;
        // Sources the scene does not give are made here, one per channel.
        if (m_backGroundAudioSource == null) m_backGroundAudioSource = gameObject.AddComponent<AudioSource>();
        if (m_uiAudioSource == null) m_uiAudioSource = gameObject.AddComponent<AudioSource>();
        if (m_bearAudioSource == null) m_bearAudioSource = gameObject.AddComponent<AudioSource>();
        if (m_gameAudioSource == null) m_gameAudioSource = gameObject.AddComponent<AudioSource>();
    }

    public void SetMusic()
    {
        // This toggles rather than sets, so two calls return to the starting state.
        m_isMusic = !m_isMusic;
        m_backGroundAudioSource.mute = !m_isMusic;
        if (m_isMusic)
        {
            // This resumes only a clip kept by PlayBackSound; with none set, nothing plays.
            if (m_backGroundAudioSource.clip != null) m_backGroundAudioSource.Play();
        }
        else
        {
            m_backGroundAudioSource.Stop();
        }
    }

    public void SetSound()
    {
        m_isSound = !m_isSound;
        m_uiAudioSource.mute = !m_isSound;
        m_bearAudioSource.mute = !m_isSound;
        m_gameAudioSource.mute = !m_isSound;
        // The hero channel is also stopped because PlayBearSound may loop on it; the other
        // channels only play one-shots, which the mute already silences.
        if (!m_isSound)
        {
            m_bearAudioSource.Stop();
        }
    }

    public void PlayUITouchSound()
    {
        PlayUiClickSound(m_ui_clickClip);
    }

    public void PlayUiClickSound(AudioClip clip)
    {
        // When sound is off the click is dropped, not queued, so it is not heard after SetSound
        // turns sound back on.
        if (!m_isSound) return;
        m_uiAudioSource.PlayOneShot(clip);
    }

    // Music channel: the clip is kept even when music is off, so switching it on plays it.
    public void PlayBackSound(AudioClip clip, bool isLoop)
    {
        m_backGroundAudioSource.clip = clip;
        m_backGroundAudioSource.loop = isLoop;
        if (!m_isMusic) return;
        m_backGroundAudioSource.Play();
    }

    public void PlayBearSound(AudioClip clip, bool isLoop)
    {
        // This returns before the clip is stored, unlike PlayBackSound, so a looping hero sound
        // asked for while sound is off will not start when sound comes back.
        if (!m_isSound) return;
        m_bearAudioSource.clip = clip;
        m_bearAudioSource.loop = isLoop;
        m_bearAudioSource.Play();
    }

    public void PlayGameSound(AudioClip clip)
    {
        if (!m_isSound) return;
        m_gameAudioSource.PlayOneShot(clip);
    }
}
