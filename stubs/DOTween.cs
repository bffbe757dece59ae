// Stand-in for DOTween (DG.Tweening): tweens that move each frame with real interpolation,
// driven by EngineHost.Frame. Only the shortcuts, settings and eases that the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutCubic }

    public enum RotateMode { Fast, LocalAxisAdd }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform m_target;
        internal Action m_start;
        internal Action<float, float> m_apply;   // (eased value before this step, after it)
        float m_duration, m_elapsed, m_eased;
        bool m_forward = true, m_playing = true, m_started, m_autoKill = true;
        Ease m_ease = Ease.OutCubic;   // DOTween's default ease is OutQuad; OutCubic is the closest one kept here
        TweenCallback m_onComplete;

        internal Tweener(Transform target, float duration)
        {
            m_target = target;
            m_duration = duration;
            DOTween.s_tweens.Add(this);
        }

        public Tweener SetAutoKill(bool autoKillOnCompletion) { m_autoKill = autoKillOnCompletion; return this; }
        public Tweener SetEase(Ease ease) { m_ease = ease; return this; }
        public Tweener OnComplete(TweenCallback action) { m_onComplete = action; return this; }
        public void PlayForward() { m_forward = true; m_playing = true; }
        public void PlayBackwards() { m_forward = false; m_playing = true; }

        internal void Step(float deltaTime)
        {
            if (!m_target) { DOTween.s_tweens.Remove(this); return; }
            if (!m_playing) return;
            if (!m_started) { m_started = true; m_start?.Invoke(); }
            m_elapsed = Math.Clamp(m_elapsed + (m_forward ? deltaTime : -deltaTime), 0, m_duration);
            float t = m_duration > 0 ? m_elapsed / m_duration : 1;
            float eased = m_ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t) * (1 - t);
            m_apply(m_eased, eased);
            m_eased = eased;
            if (m_forward ? m_elapsed < m_duration : m_elapsed > 0) return;
            m_playing = false;
            if (!m_forward) return;
            if (m_autoKill) DOTween.s_tweens.Remove(this);
            try { m_onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> s_tweens = new List<Tweener>();

        internal static void Step(float deltaTime)
        {
            foreach (Tweener tween in s_tweens.ToArray()) tween.Step(deltaTime);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Moves by the given amount, adding its own change each frame so tweens can blend.</summary>
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            var tween = new Tweener(target, duration);
            tween.m_apply = (from, to) => target.position += byValue * (to - from);
            return tween;
        }

        /// <summary>Fast: from the angles at start to endValue by the shortest way; LocalAxisAdd: adds endValue.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tween = new Tweener(target, duration);
            if (mode == RotateMode.LocalAxisAdd)
            {
                tween.m_apply = (from, to) => target.Rotate(endValue * (to - from));
                return tween;
            }
            Vector3 start = Vector3.zero, change = Vector3.zero;
            tween.m_start = () =>
            {
                start = target.eulerAngles;
                change = new Vector3(Shortest(start.x, endValue.x), Shortest(start.y, endValue.y), Shortest(start.z, endValue.z));
            };
            tween.m_apply = (from, to) => target.eulerAngles = start + change * to;
            return tween;
        }

        static float Shortest(float from, float to)
        {
            return ((to - from) % 360 + 540) % 360 - 180;
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>Only imported by the scripts.</summary>
    public class TweenerCore { }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Only imported by the scripts.</summary>
    public struct VectorOptions { }
}
