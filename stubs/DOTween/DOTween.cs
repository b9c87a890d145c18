// Stand-in for DOTween (DG.Tweening): the settings enums and the tween manager, which advances
// every running tween once a frame from the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum PathType
    {
        CatmullRom
    }

    public enum PathMode
    {
        Full3D
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        /// <summary>
        /// Readies the manager. Tweens are never recycled here, a tween whose target is destroyed
        /// is dropped quietly (safe mode), and only errors are logged, so the settings change
        /// nothing.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            Hook();
        }

        internal static void Add(Tween tween)
        {
            running.Add(tween);
            Hook();
        }

        /// <summary>Stops the running tweens of the target, each first set to its end when complete; the count stopped.</summary>
        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            int killed = 0;
            foreach (Tween tween in running.ToArray())
            {
                if (!ReferenceEquals(tween.Target, target))
                {
                    continue;
                }
                if (complete)
                {
                    tween.Complete();
                }
                running.Remove(tween);
                killed++;
            }
            return killed;
        }

        // Engine.Reset clears the event, so the tick is hooked again (never twice) each time.
        static void Hook()
        {
            Engine.onUpdate -= Tick;
            Engine.onUpdate += Tick;
        }

        static void Tick()
        {
            foreach (Tween tween in running.ToArray())
            {
                bool done;
                try
                {
                    done = tween.Advance();
                }
                catch (Exception e)
                {
                    Debug.LogError("DOTween: a tween failed and was killed: " + e.Message);
                    done = true;
                }
                if (done)
                {
                    running.Remove(tween);
                }
            }
        }
    }
}
