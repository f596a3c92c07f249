// Stand-in for DOTween's settings and shortcut extension methods (Transform, and the uGUI module's Image / RectTransform).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        // The appended tween leaves the running list and runs inside the sequence after the ones before it.
        public static Sequence Append(this Sequence s, Tween t)
        {
            t.parent = s;
            s.items.Add(t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        // Sequences start by themselves; Play resumes a paused tween.
        public static T Play<T>(this T t) where T : Tween { t.paused = false; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.position, v => target.position = v, endValue, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, snapping);
        }

        // Each angle turns the short way round, as DOTween's RotateMode.Fast does.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            // Unlike DOTween, whose DOLocalRotate also takes a RotateMode that defaults to Fast,
            // this stub has no mode argument, so every rotation it makes turns the short way.
            Vector3 start = Vector3.zero, change = Vector3.zero;
            Tweener t = new Tweener(target, duration);
            t.startup = () =>
            {
                start = target.localEulerAngles;
                change = new Vector3(Turn(endValue.x - start.x), Turn(endValue.y - start.y), Turn(endValue.z - start.z));
            };
            t.apply = e => target.localEulerAngles = start + change * e;
            return DOTween.Add(t);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue, false);
        }

        // Shakes the local position about its start, the swings dying out, and ends where it started.
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            int swings = Math.Max(2, (int)(vibrato * duration));
            Tweener t = new Tweener(target, duration);
            t.startup = () => start = target.localPosition;
            t.apply = e =>
            {
                float wave = (float)Math.Sin(Math.PI * swings * e);
                if (wave < 0) wave *= elasticity;
                target.localPosition = Snap(start + punch * (wave * (1 - e)), snapping);
            };
            return DOTween.Add(t);
        }

        static float Turn(float angle)
        {
            angle %= 360;
            return angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle;
        }

        internal static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, bool snapping)
        {
            Vector3 start = Vector3.zero;
            Tweener t = new Tweener(target, duration);
            t.startup = () => start = get();
            t.apply = e => set(Snap(start + (end - start) * e, snapping));
            return DOTween.Add(t);
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end, bool snapping)
        {
            float start = 0;
            Tweener t = new Tweener(target, duration);
            t.startup = () => start = get();
            t.apply = e =>
            {
                float v = start + (end - start) * e;
                set(snapping ? (float)Math.Round(v) : v);
            };
            return DOTween.Add(t);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = endValue;
            Tweener t = new Tweener(target, duration);
            t.startup = () => start = target.color;
            t.apply = e => target.color = new Color(start.r + (endValue.r - start.r) * e, start.g + (endValue.g - start.g) * e,
                start.b + (endValue.b - start.b) * e, start.a + (endValue.a - start.a) * e);
            return DOTween.Add(t);
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.To(target, duration, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue, snapping);
        }
    }
}
