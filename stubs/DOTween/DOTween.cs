// Stand-in for the DOTween package (DG.Tweening): tweens and sequences that move, scale, rotate
// and colour things over scaled time, with ids, OnComplete, Play/Pause/Restart and PauseAll.
// Easing is linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void DOSetter<T>(T pNewValue);

    public abstract class Tween
    {
        internal object m_Id;
        internal object m_Target;
        internal float m_Duration, m_Elapsed;
        internal bool m_Playing = true, m_Started, m_Completed;
        internal TweenCallback m_OnComplete;

        internal abstract void Startup();
        internal abstract void Apply(float elapsed);

        /// <summary>Moves the tween to a time; true once it has completed.</summary>
        internal bool Goto(float elapsed)
        {
            if (!m_Started)
            {
                m_Started = true;
                Startup();
            }
            m_Elapsed = Math.Min(elapsed, m_Duration);
            Apply(m_Elapsed);
            if (m_Elapsed >= m_Duration && !m_Completed)
            {
                m_Completed = true;
                if (m_OnComplete != null) m_OnComplete();
            }
            return m_Completed;
        }

        internal virtual void Rewind()
        {
            if (m_Started) Apply(0);
            m_Elapsed = 0;
            m_Completed = false;
        }
    }

    public class Tweener : Tween
    {
        readonly Action m_Startup;
        readonly Action<float> m_Apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            m_Target = target;
            m_Duration = duration;
            m_Startup = startup;
            m_Apply = apply;
            DOTween.s_Tweens.Add(this);
        }

        internal override void Startup() { m_Startup(); }
        internal override void Apply(float elapsed) { m_Apply(m_Duration <= 0 ? 1 : elapsed / m_Duration); }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> m_Items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { DOTween.s_Tweens.Add(this); }

        public Sequence Append(Tween t)
        {
            DOTween.s_Tweens.Remove(t);
            m_Items.Add(new KeyValuePair<float, Tween>(m_Duration, t));
            m_Duration += t.m_Duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            m_Duration += interval;
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(float elapsed)
        {
            foreach (var item in m_Items)
            {
                if (elapsed < item.Key || item.Value.m_Completed) continue;
                // Rounding must not leave a tween short of its end when the sequence ends.
                float local = elapsed - item.Key;
                item.Value.Goto(local >= item.Value.m_Duration - 1e-4f ? item.Value.m_Duration : local);
            }
        }

        internal override void Rewind()
        {
            foreach (var item in Enumerable.Reverse(m_Items)) item.Value.Rewind();
            base.Rewind();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();

        static DOTween() { Engine.OnReset += () => s_Tweens.Clear(); }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(null, duration, () => { }, t => setter(startValue + (endValue - startValue) * t));
        }

        public static Sequence Sequence() { return new Sequence(); }

        public static void Play(object id) { foreach (var t in WithId(id)) t.m_Playing = true; }
        public static void Pause(object id) { foreach (var t in WithId(id)) t.m_Playing = false; }
        public static void PauseAll() { foreach (var t in s_Tweens) t.m_Playing = false; }

        /// <summary>Rewinds the tweens with that id to their start and plays them.</summary>
        public static void Restart(object id)
        {
            foreach (var t in WithId(id))
            {
                t.Rewind();
                t.m_Playing = true;
            }
        }

        static Tween[] WithId(object id) { return s_Tweens.Where(t => Equals(t.m_Id, id)).ToArray(); }

        /// <summary>Advances every playing tween; the engine calls it once a frame.</summary>
        internal static void Tick(float dt)
        {
            foreach (var t in s_Tweens.ToArray())
            {
                var target = t.m_Target as UnityEngine.Object;
                if (t.m_Target != null && target == null) s_Tweens.Remove(t);
                else if (t.m_Playing && t.Goto(t.m_Elapsed + dt)) s_Tweens.Remove(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnComplete = action;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.m_Id = id;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Vector(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            var start = Vector3.zero;
            return new Tweener(target, duration, () => start = get(), t => set(Vector3.LerpUnclamped(start, end, t)));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.position.y, t =>
            {
                var p = target.position;
                p.y = start + (endValue - start) * t;
                target.position = p;
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            var start = Quaternion.identity;
            var end = Quaternion.Euler(endValue);
            return new Tweener(target, duration, () => start = target.rotation, t => target.rotation = Quaternion.Lerp(start, end, t));
        }

        /// <summary>Shakes the scale randomly, less and less, and ends on the original scale.</summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            var start = Vector3.zero;
            // vibrato and randomness are ignored here, and each frame takes a fresh random
            // direction; the real DOShakeScale uses vibrato to set how many shakes there are and
            // randomness to limit how far their direction varies.
            return new Tweener(target, duration, () => start = target.localScale, t =>
            {
                target.localScale = t >= 1 ? start : start + UnityEngine.Random.onUnitSphere * strength * (1 - t);
            });
        }

        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            var start = Color.white;
            return new Tweener(target, duration, () => start = target.GetColor(property), t => target.SetColor(property, Color.LerpUnclamped(start, endValue, t)));
        }
    }
}
