// Replacement for DOTween (DG.Tweening), which no registry serves: tweens and sequences with the
// members the game calls, advanced with the game's scaled time by the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub offers only seven eases, and a tween whose ease is never set plays Linear, the
    /// first member, whereas DOTween's default ease is OutQuad.
    /// </summary>
    public enum Ease { Linear, InSine, OutSine, InOutSine, InCubic, OutCubic, OutBack }

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>();

        public static Sequence Sequence() { return Play(new Sequence()); }

        internal static T Play<T>(T tween) where T : Tween
        {
            playing.Add(tween);
            return tween;
        }

        internal static void Nest(Tween tween) { playing.Remove(tween); }

        internal static void KillAll() { playing.Clear(); }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in playing.ToArray())
                if (tween.Advance(deltaTime))
                    playing.Remove(tween);
        }
    }

    public abstract class Tween
    {
        internal float delay, duration;
        internal int loops = 1;
        internal Ease ease;
        float elapsed;

        internal float Full { get { return delay + duration * loops; } }

        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            Goto(elapsed);
            return elapsed >= Full;
        }

        // Plays the tween at this time from its start, delay included.
        internal void Goto(float time)
        {
            if (time < delay)
                return;
            float t = Math.Min(time - delay, duration * loops);
            int loop = duration > 0 ? Math.Min(loops - 1, (int)(t / duration)) : loops - 1;
            Play(loop, duration > 0 ? (t - loop * duration) / duration : 1);
        }

        protected abstract void Play(int loop, float progress);

        internal static float Eased(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.InSine: return 1 - (float)Math.Cos(p * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(p * Math.PI / 2);
                case Ease.InOutSine: return (float)(1 - Math.Cos(Math.PI * p)) / 2;
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: return 1 - (1 - p) * (1 - p) * (1 - p);
                case Ease.OutBack: return 1 + 2.70158f * (p - 1) * (p - 1) * (p - 1) + 1.70158f * (p - 1) * (p - 1);
                default: return p;
            }
        }
    }

    // Goes from the value its target has when it starts to the end value.
    public class Tweener : Tween
    {
        readonly Func<Action<float>> begin;
        Action<float> apply;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
        }

        protected override void Play(int loop, float progress)
        {
            if (apply == null)
                apply = begin();
            apply(Eased(ease, progress));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback call)> items = new List<(float, Tween, TweenCallback)>();
        float lastStart, played = -1;
        int loop;

        public Sequence Append(Tween tween)
        {
            lastStart = duration;
            return Insert(duration, tween);
        }

        public Sequence Join(Tween tween) { return Insert(lastStart, tween); }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        Sequence Insert(float at, Tween tween)
        {
            DOTween.Nest(tween);
            items.Add((at, tween, null));
            duration = Math.Max(duration, at + tween.Full);
            return this;
        }

        protected override void Play(int loop, float progress)
        {
            for (; this.loop < loop; this.loop++, played = -1)
                Run(duration);
            Run(progress * duration);
        }

        // Plays each item reached and not yet finished, and calls each callback passed since the last run.
        void Run(float position)
        {
            foreach ((float at, Tween tween, TweenCallback call) in items)
                if (at <= position && (tween == null ? at > played : at + tween.Full > played))
                {
                    if (tween != null)
                        tween.Goto(position - at);
                    else
                        call();
                }
            played = position;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween { tween.ease = ease; return tween; }
        public static T SetDelay<T>(this T tween, float delay) where T : Tween { tween.delay = delay; return tween; }
        /// <summary>
        /// DOTween reads a loop count of -1 as infinite; this stub has no such case and uses the
        /// number as given.
        /// </summary>
        public static T SetLoops<T>(this T tween, int loops) where T : Tween { tween.loops = loops; return tween; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(duration, () => { Vector3 from = target.localScale; return k => target.localScale = from + (endValue - from) * k; });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return To(duration, () => { Vector2 from = target.anchoredPosition; return k => target.anchoredPosition = from + (endValue - from) * k; });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(duration, () => { Color from = target.color; return k => target.color = from + (endValue - from) * k; });
        }

        static Tweener To(float duration, Func<Action<float>> begin) { return DOTween.Play(new Tweener(duration, begin)); }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }
}
