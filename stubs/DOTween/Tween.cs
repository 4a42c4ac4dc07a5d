// Stand-in for DOTween (DG.Tweening): tweens and sequences advanced once per frame by the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public abstract class Tween
    {
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaledTime;
        internal bool active = true;
        internal bool nested;
        internal TweenCallback onComplete;
        private float _delayLeft = -1f;
        private float _elapsed;

        internal Tween()
        {
            TweenManager.Add(this);
        }

        // Delay plus every loop; infinite loops give infinity.
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        internal abstract bool TargetDestroyed();

        // Renders the tween at position p in [0, 1] of loop number loop (yoyo already applied).
        internal abstract void Render(float p, int loop);

        // Moves to time (after the delay) and renders; true once every loop has run.
        internal bool Goto(float time)
        {
            int loop;
            float t;
            bool done = false;
            if (duration <= 0f)
            {
                loop = Math.Max(loops, 1) - 1;
                t = 1f;
                done = true;
            }
            else
            {
                loop = (int)(time / duration);
                t = (time - loop * duration) / duration;
                if (loops >= 0 && loop >= loops)
                {
                    loop = loops - 1;
                    t = 1f;
                    done = true;
                }
            }
            bool backward = loopType == LoopType.Yoyo && loop % 2 == 1;
            Render(backward ? 1f - t : t, loop);
            return done;
        }

        internal void Update(float deltaTime)
        {
            if (_delayLeft < 0f)
            {
                _delayLeft = delay;
            }
            if (_delayLeft > 0f)
            {
                _delayLeft -= deltaTime;
                if (_delayLeft > 0f)
                {
                    return;
                }
                deltaTime = -_delayLeft;
                _delayLeft = 0f;
            }
            _elapsed += deltaTime;
            if (Goto(_elapsed))
            {
                active = false;
                onComplete?.Invoke();
            }
        }

        internal void Complete()
        {
            if (loops >= 0)
            {
                Goto(duration * loops);
                onComplete?.Invoke();
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return t * (2f - t);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                default:
                    return t;
            }
        }
    }

    // A tween of a few float values (a position, a scale, an alpha), read from and written to its target.
    public class Tweener : Tween
    {
        private readonly Func<float[]> _getter;
        private readonly Action<float[]> _setter;
        private readonly float[] _to;
        private readonly UnityEngine.Object _target;
        private float[] _from;

        internal Tweener(UnityEngine.Object target, Func<float[]> getter, Action<float[]> setter, float[] to, float duration)
        {
            _target = target;
            _getter = getter;
            _setter = setter;
            _to = to;
            this.duration = duration;
        }

        // Sets the start value instead of reading it when the tween first plays.
        internal float[] From
        {
            set { _from = value; }
        }

        internal override bool TargetDestroyed()
        {
            return (object)_target != null && _target == null;
        }

        internal override void Render(float p, int loop)
        {
            // The start value is read when the tween first plays, after its delay.
            if (_from == null)
            {
                _from = _getter();
            }
            float k = Evaluate(ease, p) + (loopType == LoopType.Incremental ? loop : 0);
            float[] value = new float[_to.Length];
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = _from[i] + (_to[i] - _from[i]) * k;
            }
            _setter(value);
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(Tween tween, float start)> _children = new List<(Tween, float)>();
        private float _position;
        private int _loop = -1;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal void Add(Tween tween)
        {
            tween.nested = true;
            float start = duration + tween.delay;
            _children.Add((tween, start));
            duration = start + tween.duration * Math.Max(tween.loops, 1);
        }

        internal override bool TargetDestroyed()
        {
            foreach ((Tween tween, float start) child in _children)
            {
                if (child.tween.TargetDestroyed())
                {
                    return true;
                }
            }
            return false;
        }

        internal override void Render(float p, int loop)
        {
            if (loop != _loop && _loop >= 0)
            {
                // Finish the loop that was playing, then restart from the beginning unless yoyo turns back here.
                bool wasBackward = loopType == LoopType.Yoyo && _loop % 2 == 1;
                MoveTo(wasBackward ? 0f : duration);
                if (loopType != LoopType.Yoyo)
                {
                    MoveTo(0f);
                }
            }
            _loop = loop;
            MoveTo(Evaluate(ease, p) * duration);
        }

        // Renders every child whose time span lies between the last position and the new one, in the
        // direction of travel, so the last one to touch a shared value wins.
        private void MoveTo(float position)
        {
            bool forward = position >= _position;
            float low = Math.Min(position, _position);
            float high = Math.Max(position, _position);
            for (int n = 0; n < _children.Count; n++)
            {
                (Tween tween, float start) child = _children[forward ? n : _children.Count - 1 - n];
                float end = child.start + child.tween.duration * Math.Max(child.tween.loops, 1);
                if (end < low || child.start > high)
                {
                    continue;
                }
                child.tween.Goto(Math.Clamp(position - child.start, 0f, end - child.start));
            }
            _position = position;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    // Keeps the playing tweens and advances them from the engine loop.
    internal static class TweenManager
    {
        private static readonly List<Tween> Tweens = new List<Tween>();

        static TweenManager()
        {
            EngineLoop.FrameUpdaters.Add(Update);
        }

        internal static void Add(Tween tween)
        {
            Tweens.Add(tween);
        }

        private static void Update()
        {
            foreach (Tween tween in Tweens.ToArray())
            {
                if (tween.nested || !tween.active)
                {
                    continue;
                }
                if (tween.TargetDestroyed())
                {
                    tween.active = false;
                    continue;
                }
                tween.Update(tween.unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            Tweens.RemoveAll(tween => tween.nested || !tween.active);
        }
    }
}
