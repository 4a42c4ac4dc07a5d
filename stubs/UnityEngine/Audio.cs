// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener: no sound, only play state over (unscaled) time.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip()
        {
        }

        public float length { get; private set; }

        /// <summary>
        /// Unity's AudioClip.Create takes a sample count, channel count and frequency; this stub
        /// takes the length in seconds.
        /// </summary>
        public static AudioClip Create(string name, float lengthSeconds) => new AudioClip { name = name, length = lengthSeconds };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        [NonSerialized] bool playing;
        [NonSerialized] double start;

        static double Now => EngineLoop.unscaledTime;

        double Duration(AudioClip c) => pitch == 0f ? double.PositiveInfinity : c.length / Math.Abs(pitch);

        public bool isPlaying => playing && clip != null && (loop || Now - start < Duration(clip));

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }
            playing = true;
            start = Now;
        }

        public void Stop()
        {
            playing = false;
        }

        void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        void OnDisable() => Stop();
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
