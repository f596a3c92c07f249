// Stand-in for the DOTween tween engine: a small working replacement running on game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InBack, OutBack, InExpo, InOutQuad, OutQuad, OutCubic, OutQuint }

    public static class DOTween
    {
        static DOTweenComponent s_runner;
        static readonly List<Tween> s_tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // Pauses the running tweens of this target (or id); answers how many.
        public static int Pause(object targetOrId)
        {
            int count = 0;
            foreach (Tween t in Find(targetOrId)) { if (!t.paused) { t.paused = true; count++; } }
            return count;
        }

        // Kills the running tweens of this target (or id), first completing them if asked; answers how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> found = Find(targetOrId);
            foreach (Tween t in found)
            {
                if (complete) t.Finish();
                t.done = true;
            }
            return found.Count;
        }

        static List<Tween> Find(object targetOrId)
        {
            return s_tweens.FindAll(t => !t.done && t.parent == null && t.target is object && t.target.Equals(targetOrId));
        }

        // Every new tween joins the list; the runner is made on first use and again after it was destroyed.
        internal static T Add<T>(T tween) where T : Tween
        {
            if (s_runner == null)
            {
                s_tweens.Clear();
                s_runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            s_tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in s_tweens.ToArray())
            {
                if (t.done || t.parent != null) continue;
                float dt = deltaTime;
                if (t.Advance(ref dt)) t.done = true;
            }
            s_tweens.RemoveAll(t => t.done || t.parent != null);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                case Ease.OutQuint: t -= 1; return t * t * t * t * t + 1;
                default: return -t * (t - 2);
            }
        }
    }

    // The runner: advances every tween on scaled game time.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
