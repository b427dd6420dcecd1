// Stand-in for the Unity engine's audio: nothing is heard. A source plays for its clip's length,
// and what starts is logged with the volume it would be heard at.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public static class AudioListener
    {
        /// <summary>Scales every source; 0 silences all audio.</summary>
        public static float volume = 1f;
    }

    /// <summary>Plays for its clip's length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float m_Time;
        bool m_Playing, m_Paused;

        public bool isPlaying { get { return m_Playing && !m_Paused; } }

        public void Play()
        {
            m_Time = 0;
            m_Playing = clip != null;
            m_Paused = false;
            if (m_Playing) Engine.Print("audio: play " + clip.name + (AudioListener.volume == 0 ? " (muted)" : ""));
        }

        public void Stop() { m_Playing = false; }
        public void Pause() { m_Paused = true; }
        public void UnPause() { m_Paused = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Engine.Print(string.Format("audio: sound {0} at volume {1:0.##}", clip.name, volumeScale * volume * AudioListener.volume));
        }

        void Update()
        {
            if (!isPlaying) return;
            m_Time += Time.unscaledDeltaTime;
            if (m_Time >= clip.length) m_Playing = false;
        }
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    /// <summary>Plays one clip at a time; an event of the clip calls its method on the object.
    /// clips stands in for the animator controller.</summary>
    public class Animator : Behaviour
    {
        public AnimationClip[] clips = new AnimationClip[0];
        public float speed = 1f;
        AnimationClip m_Clip;
        float m_Time;

        public static int StringToHash(string name) { return name.GetHashCode(); }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Play(StringToHash(stateName), layer, normalizedTime); }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            m_Clip = System.Array.Find(clips, c => StringToHash(c.name) == stateNameHash);
            m_Time = m_Clip == null ? 0 : normalizedTime * m_Clip.length;
        }

        void Update()
        {
            if (m_Clip == null || speed == 0) return;
            float from = m_Time;
            m_Time += Time.deltaTime * speed;
            var clip = m_Clip;
            if (m_Time >= clip.length) m_Clip = null;
            foreach (var e in clip.events)
                if (e.time > from && e.time <= m_Time) Engine.SendMessage(gameObject, e.functionName);
        }
    }
}
