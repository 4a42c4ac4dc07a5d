// Stand-ins for UnityEngine.Animator and ParticleSystem: parameters and play state only, no clips or particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        public string CurrentState { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => CurrentState = stateName;

        T Get<T>(string name) => parameters.TryGetValue(name, out object v) && v is T t ? t : default;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        /// <summary>
        /// The trigger stays true until ResetTrigger, unlike Unity, where a transition clears a
        /// trigger when it uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => Get<float>(name);
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        [NonSerialized] bool paused;
        [NonSerialized] Color startColor = Color.white;

        public bool isPlaying => playing && !paused;
        /// <summary>
        /// This count stays 0 here because nothing is emitted, unlike Unity, where it rises while
        /// the system plays.
        /// </summary>
        public int particleCount { get; private set; }

        void Each(bool withChildren, Action<ParticleSystem> action) => Array.ForEach(withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }, action);

        public void Play(bool withChildren = true) => Each(withChildren, p => (p.playing, p.paused) = (true, false));
        public void Stop(bool withChildren = true) => Each(withChildren, p => (p.playing, p.paused) = (false, false));
        public void Pause(bool withChildren = true) => Each(withChildren, p => p.paused = p.playing);
        public void Clear(bool withChildren = true) => Each(withChildren, p => p.particleCount = 0);

        public MainModule main => new MainModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;

            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value.color; }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
        }
    }
}
