// Stand-in for the iTween asset: path maths through a row of transforms (a smooth curve through
// every point, walked evenly by arc length), MoveBy and RotateBy as tweens driven by the frame
// loop, and DrawPath, which draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class iTween
{
    // Length samples taken on each span between two neighbouring points.
    const int StepsPerSpan = 24;

    // Used when the arguments name no "time".
    const float DefaultTime = 1f;

    // The curve is the DOTween stand-in's: the same Catmull-Rom path walked by arc length.
    static readonly ConditionalWeakTable<Transform[], DG.Tweening.PathCurve> pathCache = new ConditionalWeakTable<Transform[], DG.Tweening.PathCurve>();
    static readonly List<ByTween> running = new List<ByTween>();

    // ---- arguments ----

    /// <summary>Pairs of name and value into a table: ("x", 2, "delay", .1) holds x = 2 and delay = 0.1.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        if (args == null)
        {
            return table;
        }
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween.Hash: the arguments must come in name and value pairs.");
        }
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    // ---- paths ----

    /// <summary>The point at the given share (0 to 1) of the curve's length; shares outside 0..1 are clamped.</summary>
    public static Vector3 PointOnPath(Transform[] path, float percent)
    {
        return CurveFor(path).PointAt(percent);
    }

    /// <summary>Length of the same curve that PointOnPath walks.</summary>
    public static float PathLength(Transform[] path)
    {
        return CurveFor(path).length;
    }

    /// <summary>A gizmo in the editor; nothing is drawn here.</summary>
    public static void DrawPath(Transform[] path, Color color)
    {
    }

    static DG.Tweening.PathCurve CurveFor(Transform[] path)
    {
        if (path == null)
        {
            return new DG.Tweening.PathCurve(new Vector3[0], 1);
        }
        Vector3[] points = new Vector3[path.Length];
        for (int i = 0; i < path.Length; i++)
        {
            points[i] = path[i].position;
        }
        // The curve is rebuilt only when a point of the array has moved.
        DG.Tweening.PathCurve cached;
        if (pathCache.TryGetValue(path, out cached) && System.Linq.Enumerable.SequenceEqual(cached.points, points))
        {
            return cached;
        }
        DG.Tweening.PathCurve built = new DG.Tweening.PathCurve(points, StepsPerSpan);
        pathCache.AddOrUpdate(path, built);
        return built;
    }

    // ---- tweens ----

    /// <summary>Moves the object by x/y/z along its own axes over "time" seconds, after "delay".</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Add(target, args, false);
    }

    /// <summary>Turns the object by x/y/z whole turns (0.25 is 90 degrees) around its own axes.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Add(target, args, true);
    }

    static void Add(GameObject target, Hashtable args, bool rotate)
    {
        if (target == null)
        {
            return;
        }
        if (args == null)
        {
            args = new Hashtable();
        }
        ByTween tween = new ByTween();
        tween.target = target;
        tween.rotate = rotate;
        tween.amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
        if (rotate)
        {
            tween.amount *= 360f;
        }
        tween.time = Number(args, "time", DefaultTime);
        tween.delay = Number(args, "delay", 0f);
        tween.ease = args["easeType"] as string;
        tween.pingPong = (args["loopType"] as string) == "pingPong";
        running.Add(tween);
        // Engine.Reset clears the event, so the tick is hooked again (never twice) on each add.
        Engine.onUpdate -= Tick;
        Engine.onUpdate += Tick;
    }

    static float Number(Hashtable args, string name, float fallback)
    {
        object value = args[name];
        if (value == null)
        {
            return fallback;
        }
        return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    static void Tick()
    {
        foreach (ByTween tween in running.ToArray())
        {
            if (tween.target == null)
            {
                running.Remove(tween);
                continue;
            }
            // Like a component, a tween on an inactive object waits.
            if (!tween.target.activeInHierarchy)
            {
                continue;
            }
            if (tween.started)
            {
                tween.elapsed += Time.deltaTime;
            }
            tween.started = true;
            if (tween.Step())
            {
                running.Remove(tween);
            }
        }
    }

    // The shape of easeType over one leg: 0 at the start, 1 at the end.
    static float Ease(string name, float t)
    {
        switch (name)
        {
            case "easeInOutExpo":
            {
                if (t <= 0f)
                {
                    return 0f;
                }
                if (t >= 1f)
                {
                    return 1f;
                }
                if (t < 0.5f)
                {
                    return 0.5f * Mathf.Pow(2f, 20f * t - 10f);
                }
                return 1f - 0.5f * Mathf.Pow(2f, 10f - 20f * t);
            }
            case "easeInOutBack":
            {
                // Pulls back about 10% before setting off and passes the end by as much before
                // settling.
                const float s = 1.70158f * 1.525f;
                float u = t * 2f;
                if (u < 1f)
                {
                    return 0.5f * (u * u * ((s + 1f) * u - s));
                }
                u -= 2f;
                return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
            }
            default:
            {
                return t;
            }
        }
    }

    /// <summary>One MoveBy or RotateBy. The offset is applied in steps, so other motion of the object adds to it.</summary>
    sealed class ByTween
    {
        public GameObject target;
        public bool rotate;
        public Vector3 amount;
        public float time;
        public float delay;
        public string ease;
        public bool pingPong;
        public bool started;
        public double elapsed;
        float applied;

        /// <summary>Moves the object to where the tween stands now; true once it has ended.</summary>
        public bool Step()
        {
            double run = elapsed - delay;
            if (run < 0.0)
            {
                return false;
            }
            bool done = false;
            float t;
            if (time <= 0f)
            {
                t = 1f;
                done = true;
            }
            else if (pingPong)
            {
                // One leg out, one leg back, endlessly.
                double legs = run / time;
                double cycle = legs - 2.0 * Math.Floor(legs / 2.0);
                t = (float)(cycle <= 1.0 ? cycle : 2.0 - cycle);
            }
            else
            {
                t = (float)Math.Min(1.0, run / time);
                done = t >= 1f;
            }
            float value = Ease(ease, t);
            float change = value - applied;
            applied = value;
            if (rotate)
            {
                target.transform.Rotate(amount * change, Space.Self);
            }
            else
            {
                target.transform.Translate(amount * change, Space.Self);
            }
            return done;
        }
    }
}
