// Stand-in for DOTween (DG.Tweening): the tweens that the game starts (local rotations, Graphic fades,
// sequences) advance with the frames in scaled time and end on their target value. A hidden updater
// object, made on first need, runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each tween adds itself to DOTween.tweens when created, and a hidden updater steps that list
    /// every frame with Time.deltaTime. A tween is dropped once its Step returns true or its Unity
    /// object target is destroyed. A Sequence takes its appended tweens off that list and steps
    /// them itself, one after another.
    /// </summary>
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum LoopType { Restart, Yoyo }
    public enum Ease { Linear, InOutSine }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        /// <summary>Advances by dt; true once the tween has ended.</summary>
        internal abstract bool Step(float dt);
        /// <summary>
        /// complete is ignored, so the tween just stops where it stands. In DOTween, Kill(true)
        /// first jumps the tween to its end and calls OnComplete.
        /// </summary>
        public void Kill(bool complete = false) { DOTween.tweens.Remove(this); }
    }

    public class Tweener : Tween
    {
        readonly float duration;
        readonly Action begin;
        readonly Action<float> set;
        int loops = 1;
        LoopType loopType;
        /// <summary>
        /// Ease starts as Linear here, while DOTween's default ease is OutQuad.
        /// </summary>
        Ease ease;
        TweenCallback onComplete, onRewind;
        bool started;
        internal bool rewinding;
        float elapsed, pos;

        internal Tweener(object target, float duration, Action begin, Action<float> set)
        {
            this.target = target; this.duration = duration; this.begin = begin; this.set = set;
            DOTween.Add(this);
        }

        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener OnRewind(TweenCallback action) { onRewind = action; return this; }
        /// <summary>
        /// includeDelay and changeDelayTo are ignored, since no tween here has a delay.
        /// </summary>
        public void Restart(bool includeDelay = true, float changeDelayTo = -1) { elapsed = 0; rewinding = false; if (started) Apply(0); }

        void Apply(float p) { pos = p; set(ease == Ease.InOutSine ? (1 - (float)Math.Cos(Math.PI * p)) / 2 : p); }

        internal override bool Step(float dt)
        {
            if (!started) { started = true; begin(); }
            if (rewinding)
            {
                Apply(Math.Max(0, pos - (duration > 0 ? dt / duration : 1)));
                if (pos <= 0 && onRewind != null) onRewind();
                return pos <= 0;
            }
            elapsed += dt;
            if (duration <= 0 || (loops > 0 && elapsed >= duration * loops))
            {
                Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
                if (onComplete != null) onComplete();
                return true;
            }
            int loop = (int)(elapsed / duration);
            float p = elapsed / duration - loop;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p);
            return false;
        }
    }

    /// <summary>Plays its tweens and intervals one after another.</summary>
    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();

        internal Sequence() { DOTween.Add(this); }

        public Sequence Append(Tween t) { DOTween.tweens.Remove(t); items.Add(t); return this; }
        public Sequence AppendInterval(float interval) { return Append(new Tweener(null, interval, () => { }, f => { })); }

        internal override bool Step(float dt)
        {
            for (; items.Count > 0 && items[0].Step(dt); dt = 0) items.RemoveAt(0);
            return items.Count == 0;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenUpdater updater;

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween t)
        {
            if (updater == null)
            {
                // None yet, or its scene was cleared: the tweens left are of that scene.
                tweens.Clear();
                updater = new GameObject("[DOTween]").AddComponent<DOTweenUpdater>();
            }
            tweens.Add(t);
        }
    }

    class DOTweenUpdater : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween t in DOTween.tweens.ToArray())
                if ((t.target is UnityEngine.Object o && o == null) || t.Step(Time.deltaTime))
                    DOTween.tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Fast turns each local Euler angle the short way to endValue; LocalAxisAdd adds it on the local axes.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion from = Quaternion.identity;
            Vector3 start = Vector3.zero, delta = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                from = target.localRotation;
                start = target.localEulerAngles;
                delta = endValue - start + new Vector3(180, 180, 180);
                delta = new Vector3(Mathf.Repeat(delta.x, 360), Mathf.Repeat(delta.y, 360), Mathf.Repeat(delta.z, 360)) - new Vector3(180, 180, 180);
            }, f =>
            {
                if (mode == RotateMode.LocalAxisAdd) target.localRotation = from * Quaternion.Euler(endValue * f);
                else target.localEulerAngles = start + delta * f;
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.color.a, f =>
            {
                Color c = target.color; c.a = from + (endValue - from) * f; target.color = c;
            });
        }

        /// <summary>Plays the target's tweens backwards to where they started, then ends them.</summary>
        public static int DOSmoothRewind(this Component target)
        {
            Tweener[] found = DOTween.tweens.OfType<Tweener>().Where(t => t.target == (object)target).ToArray();
            foreach (Tweener t in found) t.rewinding = true;
            return found.Length;
        }
    }
}
