/*
 * Plays music and effects by name from Resources/Sound through two AudioSources added in Awake:
 * one holds the background clip, the other plays effects as one-shots. Clips are cached by name.
 * Every public method calls Init first, so the saved BGM and SE switches become the two mute flags
 * before anything plays.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
    AudioSource m_bgmSource;
    AudioSource m_seSource;
    Dictionary<string, AudioClip> m_clips = new Dictionary<string, AudioClip>();
    bool m_isInit;

    void Awake()
    {
        // Sets the singleton instance, since this Awake hides the base one.
        base.Awake();
        m_bgmSource = gameObject.AddComponent<AudioSource>();
        m_seSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// The saved settings are read on first use, since DataManager loads them in its own Start.
    /// </summary>
    void Init()
    {
        if (m_isInit)
            return;
        m_isInit = true;
        m_bgmSource.mute = !DataManager.Instance.m_gamePlayData.m_isBGM;
        m_seSource.mute = !DataManager.Instance.m_gamePlayData.m_isSE;
    }

    public void Play(string name, SoundType soundType, SoundPlayType playType, float volume = 1f, float pitch = 1f)
    {
        Init();
        AudioClip clip;
        if (!m_clips.TryGetValue(name, out clip))
        {
            clip = Resources.Load<AudioClip>("Sound/" + name);
            // A missing clip is cached as null as well, so it is not loaded again and Play returns
            // at the next check.
            m_clips.Add(name, clip);
        }
        if (clip == null)
            return;

        if (soundType == SoundType.Bgm)
        {
            m_bgmSource.clip = clip;
            // While BGM is muted the clip is only stored, so a later SetActiveBgm(true) starts it.
            if (!m_bgmSource.mute)
                m_bgmSource.Play();
        }
        else
        {
            if (m_seSource.mute)
                return;
            m_seSource.PlayOneShot(clip, volume);
        }
    }

    public void SetActiveBgm(bool active)
    {
        Init();
        if (active)
        {
            m_bgmSource.mute = false;
            if (m_bgmSource.clip != null && !m_bgmSource.isPlaying)
                m_bgmSource.Play();
        }
        else
        {
            m_bgmSource.Stop();
            m_bgmSource.mute = true;
        }
    }

    public void SetActiveSE(bool active)
    {
        Init();
        m_seSource.mute = !active;
    }
}
