// Stands in for the Unity engine: audio sources, clips and the listener. No sound is made; a
// source plays for its clip's length in real time (Time.realtimeSinceStartup), as the engine's
// audio does regardless of Time.timeScale.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        float m_Length;

        // For the host: a placeholder clip of that name and length in seconds.
        public AudioClip(string name, float length)
        {
            this.name = name;
            m_Length = length;
        }

        public float length { get { return m_Length; } }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        bool m_Playing;
        bool m_Paused;
        // Real time at which playback position 0 was (or would have been) passed.
        float m_StartTime;
        float m_PausedAt;

        // Changing the clip stops the source.
        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (m_Clip == value) return;
                m_Clip = value;
                m_Playing = false;
                m_Paused = false;
            }
        }

        float Elapsed { get { return m_Paused ? m_PausedAt : Time.realtimeSinceStartup - m_StartTime; } }

        public bool isPlaying
        {
            get { return m_Playing && !m_Paused && m_Clip != null && (loop || Elapsed < m_Clip.length); }
        }

        // Playback position in seconds.
        public float time
        {
            get
            {
                if (!m_Playing || m_Clip == null || m_Clip.length <= 0f) return 0f;
                float elapsed = Elapsed;
                if (loop) return elapsed % m_Clip.length;
                return elapsed < m_Clip.length ? elapsed : 0f;
            }
        }

        // Resumes a paused source, otherwise starts the clip from the beginning.
        public void Play()
        {
            if (m_Playing && m_Paused)
            {
                m_StartTime = Time.realtimeSinceStartup - m_PausedAt;
                m_Paused = false;
                return;
            }
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Time.realtimeSinceStartup;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            m_PausedAt = Elapsed;
            m_Paused = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
