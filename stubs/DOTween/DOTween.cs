// Stand-in for the DOTween tween library (DG.Tweening): tweens start by themselves and advance with the engine's
// frames; delayed calls, sequences, paths at constant speed, moves, rotations and scales; Kill can complete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.PlayerLoop;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        /// <summary>
        /// The stub has only these two eases, while the library has many more. A tween that is
        /// given no ease uses OutQuad here, as in the library.
        /// </summary>
        Linear,
        OutQuad
    }

    public enum PathType
    {
        Linear,
        /// <summary>
        /// CatmullRom is accepted but ignored: this stub always moves along straight segments,
        /// while the library curves the path through the waypoints.
        /// </summary>
        CatmullRom
    }

    public enum PathMode
    {
        Full3D
    }

    public class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool isKilled;
        internal bool inSequence;
        private bool _started;
        protected float elapsed;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            DOTween.Running.Add(this);
        }

        /// <summary>Start values are read when the tween first runs, as the library does.</summary>
        protected virtual void OnStart() { }

        protected virtual void Apply(float t) { }

        internal void EnsureStarted()
        {
            if (_started) return;
            _started = true;
            OnStart();
        }

        /// <summary>Advances by dt; returns true once complete.</summary>
        internal virtual bool Advance(float dt)
        {
            if (isKilled || isComplete) return true;
            if (!isPlaying || !PassDelay(ref dt)) return false;
            EnsureStarted();
            elapsed += dt;
            if (elapsed < duration)
            {
                Apply(Eased(elapsed / duration));
                return false;
            }
            Complete();
            return true;
        }

        /// <summary>Spends dt on the delay first; false while the delay lasts.</summary>
        protected bool PassDelay(ref float dt)
        {
            if (delay <= 0) return true;
            delay -= dt;
            if (delay > 0) return false;
            dt = -delay;
            delay = 0;
            return true;
        }

        internal virtual void Complete()
        {
            if (isComplete || isKilled) return;
            EnsureStarted();
            elapsed = duration;
            Apply(1);
            isComplete = true;
            onComplete?.Invoke();
            if (!inSequence) Stop();
        }

        private float Eased(float t) => ease == Ease.Linear ? t : -t * (t - 2);

        internal void Stop()
        {
            isKilled = true;
            DOTween.Running.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Action<float>> _setup;
        private Action<float> _apply;

        /// <summary>setup reads the start values and gives the setter for a progress from 0 to 1.</summary>
        internal Tweener(Transform target, float duration, Func<Action<float>> setup) : base(target, duration)
        {
            _setup = setup;
        }

        protected override void OnStart() => _apply = _setup();

        protected override void Apply(float t) => _apply(t);
    }

    /// <summary>Goes through the waypoints at constant speed, starting from where the target is.</summary>
    public class PathTween : Tween
    {
        private readonly Transform _transform;
        private readonly Vector3[] _waypoints;
        private Vector3[] _points;
        private float[] _distances;
        private int _lastWaypoint = -1;
        internal TweenCallback<int> onWaypointChange;

        internal PathTween(Transform target, Vector3[] waypoints, float duration) : base(target, duration)
        {
            _transform = target;
            _waypoints = waypoints;
        }

        protected override void OnStart()
        {
            _points = new[] { _transform.position }.Concat(_waypoints).ToArray();
            _distances = new float[_points.Length];
            for (int i = 1; i < _points.Length; i++) _distances[i] = _distances[i - 1] + (_points[i] - _points[i - 1]).magnitude;
        }

        protected override void Apply(float t)
        {
            float distance = t * _distances[_distances.Length - 1];
            int index = 0;
            while (index < _points.Length - 1 && _distances[index + 1] <= distance) index++;
            for (int w = _lastWaypoint + 1; w <= index; w++) onWaypointChange?.Invoke(w);
            _lastWaypoint = Math.Max(_lastWaypoint, index);
            if (index >= _points.Length - 1)
            {
                _transform.position = _points[_points.Length - 1];
                return;
            }
            float length = _distances[index + 1] - _distances[index];
            _transform.position = Vector3.Lerp(_points[index], _points[index + 1], length > 0 ? (distance - _distances[index]) / length : 1);
        }

        internal void Goto(int waypointIndex, bool andPlay)
        {
            EnsureStarted();
            int index = Math.Min(waypointIndex, _points.Length - 1);
            float total = _distances[_distances.Length - 1];
            elapsed = total > 0 ? duration * _distances[index] / total : 0;
            _lastWaypoint = index - 1;
            Apply(duration > 0 ? elapsed / duration : 1);
            isPlaying = andPlay;
        }
    }

    /// <summary>Runs its appended tweens one after the other.</summary>
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        private int _current;

        internal Sequence() : base(null, 0) { }

        internal override bool Advance(float dt)
        {
            if (isKilled || isComplete) return true;
            if (!isPlaying || !PassDelay(ref dt)) return false;
            while (_current < items.Count && items[_current].Advance(dt))
            {
                _current++;
                dt = 0;
            }
            if (_current < items.Count) return false;
            Complete();
            return true;
        }

        internal override void Complete()
        {
            foreach (var item in items.Skip(_current)) item.Complete();
            _current = items.Count;
            base.Complete();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Running = new List<Tween>();

        static DOTween()
        {
            Engine.Updated += () =>
            {
                foreach (var tween in Running.ToArray())
                {
                    try
                    {
                        if (!tween.isKilled && !tween.inSequence) tween.Advance(Time.deltaTime);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e);
                    }
                }
            };
            Engine.SceneUnloaded += () => Running.Clear();
        }

        public static Sequence Sequence() => new Sequence();

        internal static int Kill(object target, bool complete)
        {
            var tweens = Running.Where(t => t.target == target).ToArray();
            foreach (var tween in tweens) TweenExtensions.Kill(tween, complete);
            return tweens.Length;
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// ignoreTimeScale is ignored here, and the call always counts scaled Time.deltaTime. In
        /// the library, true makes the delay run on unscaled time.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            new Tween(null, delay) { onComplete = callback, ease = Ease.Linear };
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Vector3 start = target.position;
                return t => target.position = new Vector3(target.position.x, target.position.y, start.z + (endValue - start.z) * t);
            });

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Vector3 start = target.localPosition;
                return t => target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y, start.z + (endValue - start.z) * t);
            });

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Quaternion start = target.localRotation;
                return t => target.localRotation = Quaternion.Slerp(start, Quaternion.Euler(endValue), t);
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return t => target.localScale = start + (endValue - start) * t;
            });

        /// <summary>
        /// pathType and pathMode are not read, so every path is linear at constant speed.
        /// </summary>
        public static PathTween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D) =>
            new PathTween(target, path, duration);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            // Calling OnComplete again adds to the earlier callback here. In the library each call
            // replaces the callback set before it.
            t.onComplete += action;
            return t;
        }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            if (t is PathTween path) path.onWaypointChange += action;
            return t;
        }

        /// <summary>The tween leaves the running list and plays inside the sequence, after those before it.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            t.inSequence = true;
            DOTween.Running.Remove(t);
            s.items.Add(t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && !t.isKilled) t.isPlaying = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null) t.isPlaying = false;
            return t;
        }

        /// <summary>A null or killed tween is left alone. With complete, the tween first jumps to its end and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.isKilled) return;
            if (complete) t.Complete();
            t.Stop();
        }

        public static void GotoWaypoint(this Tween t, int waypointIndex, bool andPlay = false)
        {
            if (t is PathTween path && !t.isKilled) path.Goto(waypointIndex, andPlay);
        }
    }
}
