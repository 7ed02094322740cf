// Stand-in for UnityEngine's AudioClip and AudioSource: no sound; Play and PlayOneShot print
// `[sound] play NAME` (mute is only kept: SoundManager checks it before playing), Stop prints
// `[sound] stop NAME` when it was playing.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        string m_playing;

        public bool isPlaying
        {
            get { return m_playing != null; }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            m_playing = clip.name;
            Console.WriteLine("[sound] play " + clip.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null)
            {
                Console.WriteLine("[sound] play " + clip.name);
            }
        }

        public void Stop()
        {
            if (m_playing != null)
            {
                Console.WriteLine("[sound] stop " + m_playing);
                m_playing = null;
            }
        }
    }
}
