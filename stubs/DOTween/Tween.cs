// Stand-in for DOTween (DG.Tweening): Tween, Tweener and Sequence, run over game time by the hidden
// StandInDriver each frame. A tween takes its start values when it first runs and Restart rewinds
// to them; a tween whose target was destroyed stops.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Unset,
        Linear,
        InOutSine,
        OutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool isStarted;
        internal bool isComplete;
        internal bool isKilled;
        internal bool isNested;
        internal float sequenceStart;
        internal float elapsed;
        internal float lastPosition = -1;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;

        internal Tween()
        {
            TweenManager.Add(this);
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        internal abstract void ApplyAt(float time);

        internal abstract bool TargetGone();

        /// <summary>
        /// Applies the tween at a position after its delay, loops included.
        /// </summary>
        internal void GotoPosition(float position)
        {
            if (position == lastPosition)
            {
                return;
            }
            lastPosition = position;
            int loop = 0;
            float time = 0;
            if (duration > 0)
            {
                if (position >= FullDuration)
                {
                    loop = loops - 1;
                    time = duration;
                }
                else
                {
                    loop = (int)(position / duration);
                    time = position - loop * duration;
                }
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                time = duration - time;
            }
            ApplyAt(time);
        }

        /// <summary>
        /// Applies a nested tween at a time from its place in the sequence; one that has not run yet
        /// is left alone until its time comes.
        /// </summary>
        internal void GotoNested(float time)
        {
            float position = time - delay;
            if (position < 0)
            {
                if (lastPosition < 0)
                {
                    return;
                }
                position = 0;
            }
            GotoPosition(Math.Min(position, FullDuration));
        }

        internal void Update(float deltaTime)
        {
            if (!isPlaying || isComplete || isKilled)
            {
                return;
            }
            if (TargetGone())
            {
                isKilled = true;
                return;
            }
            elapsed += deltaTime;
            if (elapsed < delay)
            {
                return;
            }
            if (!isStarted)
            {
                isStarted = true;
                onStart?.Invoke();
            }
            float position = elapsed - delay;
            if (position >= FullDuration)
            {
                Finish();
            }
            else
            {
                GotoPosition(position);
            }
        }

        internal void Finish()
        {
            GotoPosition(FullDuration);
            isComplete = true;
            onComplete?.Invoke();
            if (autoKill && isComplete)
            {
                isKilled = true;
            }
        }

        internal void Restart(bool includeDelay, float changeDelayTo)
        {
            if (isKilled)
            {
                return;
            }
            if (changeDelayTo >= 0)
            {
                delay = changeDelayTo;
            }
            if (lastPosition >= 0)
            {
                GotoPosition(0);
            }
            elapsed = includeDelay ? 0 : delay;
            isStarted = false;
            isComplete = false;
            isPlaying = true;
        }

        internal void Complete()
        {
            if (isKilled || loops < 0)
            {
                return;
            }
            if (!isStarted)
            {
                isStarted = true;
                onStart?.Invoke();
            }
            Finish();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutSine:
                    return -(MathF.Cos(MathF.PI * t) - 1) / 2;
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }

    /// <summary>
    /// Tweens a value of one to four floats (a number, a vector, a colour) through a getter and a
    /// setter; with a vibrato it shakes around its start by endValue instead.
    /// </summary>
    public class Tweener : Tween
    {
        internal Func<float[]> getter;
        internal Action<float[]> setter;
        internal float[] endValue;
        internal int vibrato;
        internal bool fadeOut;
        private float[] _from;
        private float[] _to;

        internal override bool TargetGone()
        {
            return target is UnityEngine.Object o && o == null;
        }

        internal override void ApplyAt(float time)
        {
            if (TargetGone())
            {
                return;
            }
            if (_from == null)
            {
                _from = getter();
                _to = new float[_from.Length];
                for (int i = 0; i < _from.Length; i++)
                {
                    _to[i] = isRelative ? _from[i] + endValue[i] : endValue[i];
                }
            }
            float r = duration > 0 ? Evaluate(ease, time / duration) : 1;
            float[] value = new float[_from.Length];
            for (int i = 0; i < value.Length; i++)
            {
                if (vibrato > 0)
                {
                    // Shakes follow a fixed sine wave along endValue, so a run repeats exactly,
                    // whereas DOTween's shakes pick random directions within a randomness angle.
                    // The vibrato count sets how many half-waves fit in the tween.
                    value[i] = _from[i] + endValue[i] * MathF.Sin(r * MathF.PI * vibrato) * (fadeOut ? 1 - r : 1);
                }
                else
                {
                    value[i] = _from[i] + (_to[i] - _from[i]) * r;
                }
            }
            setter(value);
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _children = new List<Tween>();
        private float _lastTime;

        internal void Add(float atPosition, Tween tween)
        {
            tween.isNested = true;
            tween.sequenceStart = atPosition;
            _children.Add(tween);
            duration = Math.Max(duration, atPosition + tween.delay + tween.FullDuration);
        }

        internal override bool TargetGone()
        {
            return _children.Exists(t => t.TargetGone());
        }

        internal override void ApplyAt(float time)
        {
            bool backwards = time < _lastTime;
            _lastTime = time;
            for (int i = 0; i < _children.Count; i++)
            {
                Tween child = _children[backwards ? _children.Count - 1 - i : i];
                child.GotoNested(time - child.sequenceStart);
            }
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            StandInDriver.Ensure();
            _tweens.Add(tween);
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                if (!tween.isNested)
                {
                    tween.Update(deltaTime);
                }
            }
            _tweens.RemoveAll(t => t.isKilled || t.isNested);
        }

        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in _tweens.ToArray())
            {
                if (!tween.isNested && !tween.isKilled && ReferenceEquals(tween.target, target))
                {
                    if (complete)
                    {
                        tween.Complete();
                    }
                    tween.isKilled = true;
                    count++;
                }
            }
            return count;
        }
    }
}
