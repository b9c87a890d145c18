// Stand-in for DOTween's tweens (DG.Tweening): a tween's timing, loops and ease, the value tween
// behind DOMove and DOScale, and the path tween behind DOPath.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Time, loops and ease of one tween. It starts in the frame it is made (at its start value)
    /// and then moves on by each frame's time, scaled or, after SetUpdate(true), unscaled.
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.Linear;
        internal bool independentUpdate;
        bool started;
        double elapsed;

        internal Tween(float duration)
        {
            this.duration = duration;
        }

        /// <summary>The object the tween is started on (DOKill's target).</summary>
        internal abstract UnityEngine.Object Target { get; }

        internal bool TargetGone
        {
            get { return Target == null; }
        }

        /// <summary>Takes the start value from the target.</summary>
        internal abstract void Begin();

        /// <summary>Sets the target to the eased share (0 start, 1 end); backward on the way back of a yoyo.</summary>
        internal abstract void Apply(float share, bool backward);

        /// <summary>One frame; true once the tween is over or its target is gone.</summary>
        internal bool Advance()
        {
            if (TargetGone)
            {
                return true;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            else
            {
                elapsed += independentUpdate ? Time.unscaledDelta : Time.deltaTime;
            }

            // A loop count below zero repeats forever; zero plays once, like one.
            int count = loops == 0 ? 1 : loops;
            double played = duration > 0f ? elapsed / duration : double.PositiveInfinity;
            if (count < 0 && duration <= 0f)
            {
                count = 1;
            }
            if (count > 0 && played >= count)
            {
                bool lastBackward = loopType == LoopType.Yoyo && (count - 1) % 2 == 1;
                Apply(Evaluate(ease, lastBackward ? 0f : 1f), lastBackward);
                return true;
            }
            double index = Math.Floor(played);
            float local = (float)(played - index);
            bool backward = loopType == LoopType.Yoyo && index % 2.0 == 1.0;
            Apply(Evaluate(ease, backward ? 1f - local : local), backward);
            return false;
        }

        /// <summary>Jumps to where the last loop ends (a tween looping forever: the first loop's end).</summary>
        internal void Complete()
        {
            if (TargetGone)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            int count = loops <= 0 ? 1 : loops;
            bool lastBackward = loopType == LoopType.Yoyo && (count - 1) % 2 == 1;
            Apply(Evaluate(ease, lastBackward ? 0f : 1f), lastBackward);
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                default:
                {
                    return t;
                }
            }
        }
    }

    /// <summary>A Vector3 value of a target from where it stands to an end value.</summary>
    public sealed class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        readonly bool snapping;
        Vector3 startValue;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, bool snapping) : base(duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.snapping = snapping;
        }

        internal override UnityEngine.Object Target
        {
            get { return target; }
        }

        internal override void Begin()
        {
            startValue = getter();
        }

        internal override void Apply(float share, bool backward)
        {
            Vector3 value = startValue + (endValue - startValue) * share;
            if (snapping)
            {
                value = new Vector3(Mathf.Round(value.x), Mathf.Round(value.y), Mathf.Round(value.z));
            }
            setter(value);
        }
    }

    /// <summary>
    /// Moves a body along a Catmull-Rom curve from where it stands through the waypoints, at an
    /// even speed along the curve. After SetLookAt it also faces a point a little further along.
    /// </summary>
    public sealed class PathTweener : Tween
    {
        readonly Component target;
        readonly Vector3[] waypoints;
        readonly int resolution;
        internal float lookAhead = -1f;
        PathCurve curve;

        internal PathTweener(Component target, Vector3[] waypoints, float duration, int resolution) : base(duration)
        {
            this.target = target;
            this.waypoints = waypoints == null ? new Vector3[0] : (Vector3[])waypoints.Clone();
            this.resolution = Math.Max(1, resolution);
        }

        internal override UnityEngine.Object Target
        {
            get { return target; }
        }

        internal override void Begin()
        {
            // The body's own position is the first point; a waypoint on the same spot is the same point.
            List<Vector3> points = new List<Vector3>();
            points.Add(target.transform.position);
            foreach (Vector3 p in waypoints)
            {
                if (p != points[points.Count - 1])
                {
                    points.Add(p);
                }
            }
            curve = new PathCurve(points.ToArray(), resolution);
        }

        internal override void Apply(float share, bool backward)
        {
            Transform t = target.transform;
            t.position = curve.PointAt(share);
            if (lookAhead <= 0f)
            {
                return;
            }
            // The look point is lookAhead of the path further on in the direction of travel; near
            // an end the last stretch of that size gives the heading.
            float from;
            float to;
            if (!backward)
            {
                to = Math.Min(1f, share + lookAhead);
                from = Math.Max(0f, to - lookAhead);
            }
            else
            {
                to = Math.Max(0f, share - lookAhead);
                from = Math.Min(1f, to + lookAhead);
            }
            Vector3 heading = curve.PointAt(to) - curve.PointAt(from);
            if (heading.sqrMagnitude > 1e-10f)
            {
                t.rotation = Quaternion.LookRotation(heading, Vector3.up);
            }
        }
    }

    /// <summary>
    /// A Catmull-Rom curve through every point with a length table of resolution samples a span,
    /// so that a share of the length maps to the point that far along. The ends continue the
    /// first and last spans; a path whose last point is its first closes smoothly.
    /// </summary>
    internal sealed class PathCurve
    {
        internal readonly Vector3[] points;
        readonly Vector3[] controls;
        readonly float[] lengthAt;
        readonly int steps;
        internal readonly float length;

        internal PathCurve(Vector3[] points, int steps)
        {
            this.points = points;
            this.steps = steps;
            int n = points.Length;
            if (n < 2)
            {
                return;
            }
            controls = new Vector3[n + 2];
            Array.Copy(points, 0, controls, 1, n);
            bool closed = n > 2 && points[0] == points[n - 1];
            controls[0] = closed ? points[n - 2] : 2f * points[0] - points[1];
            controls[n + 1] = closed ? points[1] : 2f * points[n - 1] - points[n - 2];

            int samples = (n - 1) * steps;
            lengthAt = new float[samples + 1];
            Vector3 previous = points[0];
            for (int k = 1; k <= samples; k++)
            {
                Vector3 p = Evaluate((float)k / steps);
                lengthAt[k] = lengthAt[k - 1] + (p - previous).magnitude;
                previous = p;
            }
            length = lengthAt[samples];
        }

        internal Vector3 PointAt(float share)
        {
            if (points.Length == 0)
            {
                return Vector3.zero;
            }
            if (points.Length == 1 || length <= 0f)
            {
                return points[0];
            }
            float wanted = Mathf.Clamp01(share) * length;
            int lo = 0;
            int hi = lengthAt.Length - 1;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) / 2;
                if (lengthAt[mid] <= wanted)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid;
                }
            }
            float span = lengthAt[hi] - lengthAt[lo];
            float f = span > 0f ? Mathf.Clamp01((wanted - lengthAt[lo]) / span) : 0f;
            return Evaluate((lo + f) / steps);
        }

        // s runs from 0 at the first point to n-1 at the last, one unit a span.
        Vector3 Evaluate(float s)
        {
            int i = Math.Max(0, Math.Min((int)Math.Floor(s), points.Length - 2));
            float u = s - i;
            Vector3 p0 = controls[i];
            Vector3 p1 = controls[i + 1];
            Vector3 p2 = controls[i + 2];
            Vector3 p3 = controls[i + 3];
            float u2 = u * u;
            float u3 = u2 * u;
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }
    }
}
