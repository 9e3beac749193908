// Stand-in for the DOTween library (DG.Tweening): a small working replacement. Tweens really move values
// over scaled time, advanced each frame by a hidden updater behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only two eases exist here, and every ease other than Linear is evaluated as OutQuad; DOTween
    /// offers many more, with OutQuad as its default as well.
    /// </summary>
    public enum Ease { Linear, OutQuad }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        private static readonly List<Tween> s_Active = new List<Tween>();
        private static TweenUpdater s_Updater;

        internal object m_Target;
        internal int m_Loops = 1;
        internal LoopType m_LoopType;
        internal Ease m_Ease = Ease.OutQuad;
        internal bool m_AutoKill = true;
        internal bool m_Playing = true;
        internal bool m_Killed;
        internal bool m_Nested;
        internal bool m_Started;
        internal bool m_Completed;
        internal TweenCallback m_OnComplete;
        private float m_Position;

        protected Tween()
        {
            if (s_Updater == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Updater = go.AddComponent<TweenUpdater>();
            }
            s_Active.Add(this);
        }

        internal abstract float Duration { get; }

        // Applies the tween at this time within one loop.
        internal abstract void Apply(float time);

        internal float FullDuration { get { return m_Loops < 0 ? float.PositiveInfinity : Duration * m_Loops; } }

        internal void Goto(float position)
        {
            m_Started = true;
            m_Position = Math.Max(0, Math.Min(position, FullDuration));
            float duration = Duration;
            bool done = m_Position >= FullDuration;
            int loop = done ? Math.Max(m_Loops - 1, 0) : duration > 0 ? (int)(m_Position / duration) : 0;
            float time = done ? duration : m_Position - loop * duration;
            if (m_LoopType == LoopType.Yoyo && loop % 2 == 1) time = duration - time;
            Apply(time);
            if (done && !m_Completed)
            {
                m_Completed = true;
                if (m_OnComplete != null) m_OnComplete();
            }
            else if (!done) m_Completed = false;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            return ease == Ease.Linear ? t : -t * (t - 2);
        }

        public void Restart()
        {
            if (m_Killed) return;
            m_Playing = true;
            Goto(0);
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in s_Active.ToArray())
            {
                UnityEngine.Object target = tween.m_Target as UnityEngine.Object;
                if (tween.m_Nested || (!ReferenceEquals(target, null) && target == null)) tween.m_Killed = true;
                if (tween.m_Killed)
                {
                    s_Active.Remove(tween);
                    continue;
                }
                if (!tween.m_Playing || tween.m_Completed) continue;
                tween.Goto(tween.m_Position + deltaTime);
                if (tween.m_Completed && tween.m_AutoKill) tween.m_Killed = true;
            }
        }

        internal static int ForTarget(object target, Action<Tween> action)
        {
            int count = 0;
            foreach (Tween tween in s_Active.ToArray())
            {
                if (tween.m_Target != target || tween.m_Nested || tween.m_Killed) continue;
                action(tween);
                count++;
            }
            return count;
        }

        private class TweenUpdater : MonoBehaviour
        {
            private void Update() { Tween.Update(Time.deltaTime); }
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Vector3> m_Getter;
        private readonly Action<Vector3> m_Setter;
        private readonly Vector3 m_End;
        private readonly float m_Duration;
        private Vector3 m_Start;
        private bool m_HasStart;

        internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            m_Target = target;
            m_Getter = getter;
            m_Setter = setter;
            m_End = end;
            m_Duration = duration;
        }

        internal override float Duration { get { return m_Duration; } }

        internal override void Apply(float time)
        {
            if (!m_HasStart)
            {
                m_Start = m_Getter();
                m_HasStart = true;
            }
            float t = m_Duration > 0 ? time / m_Duration : 1;
            m_Setter(Vector3.LerpUnclamped(m_Start, m_End, Evaluate(m_Ease, t)));
        }
    }

    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> m_Items = new List<KeyValuePair<float, Tween>>();

        internal override float Duration
        {
            get
            {
                float duration = 0;
                foreach (KeyValuePair<float, Tween> item in m_Items) duration = Math.Max(duration, item.Key + item.Value.FullDuration);
                return duration;
            }
        }

        public Sequence Append(Tween t) { return Insert(Duration, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.m_Nested = true;
            m_Items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            return this;
        }

        internal override void Apply(float time)
        {
            foreach (KeyValuePair<float, Tween> item in m_Items)
            {
                if (time >= item.Key || item.Value.m_Started) item.Value.Goto(time - item.Key);
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here; DOTween would round the values to whole numbers when it is
        /// true.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        }

        /// <summary>
        /// snapping is ignored here as well, unlike DOTween.
        /// </summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.anchoredPosition, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.y), new Vector3(0, endValue, 0), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        // Jumps the target's tweens to their end.
        public static int DOComplete(this Component target)
        {
            return Tween.ForTarget(target, t =>
            {
                if (t.m_Loops >= 0) t.Goto(t.FullDuration);
                if (t.m_AutoKill) t.m_Killed = true;
            });
        }

        // Holds the target's tweens where they are.
        public static int DOPause(this Component target)
        {
            return Tween.ForTarget(target, t => t.m_Playing = false);
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_Ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.m_Loops = loops;
            t.m_LoopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnComplete = action;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.m_AutoKill = autoKillOnCompletion;
            return t;
        }

        // A tween that was never made is ignored.
        public static void Kill(this Tween t)
        {
            // Unlike DOTween's Kill, there is no option to complete the tween first.
            if (t != null) t.m_Killed = true;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.m_Playing = false;
            return t;
        }
    }
}
