// Stand-in for DOTween's API (DG.Tweening): DOTween.Sequence/To, the settings and control extensions,
// and the shortcuts on Transform, RectTransform, Image, Text and TMP_Text that the game calls.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new DG.Tweening.Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Shortcuts.Make(null, () => new[] { getter() }, v => setter(v[0]), new[] { endValue }, duration);
        }
    }

    internal static class Shortcuts
    {
        internal static Tweener Make(object target, Func<float[]> getter, Action<float[]> setter, float[] endValue, float duration)
        {
            return new Tweener { target = target, getter = getter, setter = setter, endValue = endValue, duration = duration };
        }

        internal static float[] Floats(Color c)
        {
            return new[] { c.r, c.g, c.b, c.a };
        }

        internal static Tweener ColorTo(Graphic target, Color endValue, float duration)
        {
            return Make(target, () => Floats(target.color), v => target.color = new Color(v[0], v[1], v[2], v[3]), Floats(endValue), duration);
        }

        internal static Tweener FadeTo(Graphic target, float endValue, float duration)
        {
            return Make(target, () => new[] { target.color.a }, v =>
            {
                Color c = target.color;
                c.a = v[0];
                target.color = c;
            }, new[] { endValue }, duration);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here, as it is in DOAnchorPos and DOAnchorPosY below,
        /// unlike DOTween, which rounds the tweened values to whole numbers when snapping is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Shortcuts.Make(target, () => new[] { target.position.x, target.position.y, target.position.z },
                v => target.position = new Vector3(v[0], v[1], v[2]), new[] { endValue.x, endValue.y, endValue.z }, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Shortcuts.Make(target, () => new[] { target.localScale.x, target.localScale.y, target.localScale.z },
                v => target.localScale = new Vector3(v[0], v[1], v[2]), new[] { endValue.x, endValue.y, endValue.z }, duration);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.Kill(target, complete);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Shortcuts.Make(target, () => new[] { target.anchoredPosition.x, target.anchoredPosition.y },
                v => target.anchoredPosition = new Vector2(v[0], v[1]), new[] { endValue.x, endValue.y }, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Shortcuts.Make(target, () => new[] { target.anchoredPosition.y },
                v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v[0]), new[] { endValue }, duration);
        }

        /// <summary>
        /// This stub tweens anchoredPosition to strength as a plain end point and ignores
        /// randomness and snapping, unlike DOTween, which shakes around the start position by up to
        /// strength in random directions.
        /// </summary>
        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, Vector2 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Tweener t = DOAnchorPos(target, strength, duration);
            t.vibrato = Math.Max(1, vibrato);
            t.fadeOut = fadeOut;
            return t;
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return Shortcuts.ColorTo(target, endValue, duration);
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return Shortcuts.ColorTo(target, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Shortcuts.FadeTo(target, endValue, duration);
        }
    }

    public static class DOTweenModuleTMP
    {
        public static Tweener DOFade(this TMP_Text target, float endValue, float duration)
        {
            return Shortcuts.FadeTo(target, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.duration, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t);
            return s;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            return SetRelative(t, true);
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        public static void Complete(this Tween t)
        {
            t.Complete();
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            t.Restart(includeDelay, changeDelayTo);
        }
    }
}
