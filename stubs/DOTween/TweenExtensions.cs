// Stand-in for DOTween's extension methods (DG.Tweening): the shortcuts that start or kill a tween on a
// Transform or Rigidbody, and the settings chained onto a tween.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenShortcuts
    {
        /// <summary>Moves the world position to endValue; snapping rounds each axis to whole units.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            Tweener tween = new Tweener(target, () => target.position, v => target.position = v, endValue, duration, snapping);
            DOTween.Add(tween);
            return tween;
        }

        /// <summary>Scales the local scale evenly to endValue on every axis.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Tweener tween = new Tweener(target, () => target.localScale, v => target.localScale = v, Vector3.one * endValue, duration, false);
            DOTween.Add(tween);
            return tween;
        }

        /// <summary>Kills the target's tweens; complete: each jumps to its end first. The count killed.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>
        /// Moves the body along a Catmull-Rom curve through the waypoints in duration seconds.
        /// resolution is the length samples a span; the gizmo colour is not drawn.
        /// </summary>
        public static PathTweener DOPath(this Rigidbody target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color gizmoColor)
        {
            PathTweener tween = new PathTweener(target, path, duration, resolution);
            DOTween.Add(tween);
            return tween;
        }
    }

    public static class TweenSettings
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        /// <summary>Plays loops times (-1: forever), each loop starting over.</summary>
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }

        /// <summary>Plays loops times (-1: forever); Yoyo plays every second loop backwards.</summary>
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        /// <summary>true: runs on unscaled time, so it plays on while timeScale is 0.</summary>
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.independentUpdate = isIndependentUpdate;
            return tween;
        }

        /// <summary>Faces the point lookAhead (a share of the path) further along the path.</summary>
        public static PathTweener SetLookAt(this PathTweener tween, float lookAhead)
        {
            tween.lookAhead = lookAhead;
            return tween;
        }
    }
}
