// Stand-in for DOTween's extension classes: the shortcuts that make tweens and the settings and controls on them.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target,
                () => new[] { target.localScale.x, target.localScale.y, target.localScale.z },
                v => target.localScale = new Vector3(v[0], v[1], v[2]),
                new[] { endValue.x, endValue.y, endValue.z }, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target,
                () => new[] { target.anchoredPosition.x, target.anchoredPosition.y },
                v => target.anchoredPosition = snapping
                    ? new Vector2(Mathf.Round(v[0]), Mathf.Round(v[1]))
                    : new Vector2(v[0], v[1]),
                new[] { endValue.x, endValue.y }, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        internal static Tweener Fade(Graphic target, float endValue, float duration)
        {
            return new Tweener(target,
                () => new[] { target.color.a },
                v => target.color = new Color(target.color.r, target.color.g, target.color.b, v[0]),
                new[] { endValue }, duration);
        }
    }

    public static class ShortcutExtensionsTMPText
    {
        public static Tweener DOFade(this TMP_Text target, float endValue, float duration)
        {
            return DOTweenModuleUI.Fade(target, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // true: the tween runs on unscaled time, so it keeps going while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaledTime = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        // Stops the tween; with complete, it first jumps to its end and calls OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            t.active = false;
            if (complete)
            {
                t.Complete();
            }
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        // Tweens play by themselves from the frame they are made in, and nothing pauses them.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }
}
