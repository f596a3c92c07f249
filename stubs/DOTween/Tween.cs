// Stand-in for DOTween's Tween, Tweener and Sequence: a delay, then the tween's own run, then OnComplete.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal Sequence parent;
        internal float delay, delayElapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool paused, done;

        // Consumes dt; true when the tween has completed (dt then holds the time left over).
        internal bool Advance(ref float dt)
        {
            if (done) return true;
            if (paused) { dt = 0; return false; }
            // A tween whose target was destroyed stops silently.
            if (target is object && target == null) { done = true; return false; }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) { dt = 0; return false; }
                dt = delayElapsed - delay;
            }
            if (!Run(ref dt)) return false;
            done = true;
            if (onComplete != null) onComplete();
            return true;
        }

        internal abstract bool Run(ref float dt);

        // Jumps to the end and calls OnComplete (Kill with complete).
        internal void Finish()
        {
            if (done) return;
            FinishRun();
            done = true;
            if (onComplete != null) onComplete();
        }

        internal abstract void FinishRun();
    }

    public class Tweener : Tween
    {
        internal float duration, elapsed;
        internal bool started;
        internal Action startup;
        internal Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
        }

        internal override bool Run(ref float dt)
        {
            // The start value is read at the first update after the delay.
            if (!started) { started = true; startup(); }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(DOTween.Evaluate(ease, t));
            if (t < 1) { dt = 0; return false; }
            dt = elapsed - duration;
            return true;
        }

        internal override void FinishRun()
        {
            if (!started) { started = true; startup(); }
            apply(1);
        }
    }

    public class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        int index;

        internal override bool Run(ref float dt)
        {
            // Appended tweens run one after another.
            for (; index < items.Count; index++)
                if (!items[index].Advance(ref dt)) return false;
            return true;
        }

        internal override void FinishRun()
        {
            for (; index < items.Count; index++) items[index].Finish();
        }
    }
}
