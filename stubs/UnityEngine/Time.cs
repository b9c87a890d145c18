// Stand-in for the Unity engine's Time and Debug: game time advanced by the host's frame step and
// scaled by timeScale; Debug.Log writes a line to standard output.
using System;

namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta, scale = 1f, fixedStep = 0.02f;
        internal static float fixedTime, levelStart, unscaledDelta;

        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float deltaTime => Engine.inFixedStep ? fixedStep : frameDelta;

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }

        public static float fixedDeltaTime
        {
            get { return fixedStep; }
            set { fixedStep = Math.Max(0.0001f, value); }
        }

        internal static void BeginFrame(float step)
        {
            realtimeSinceStartup += step;
            unscaledDelta = step;
            // Unlike Unity, whose Time.maximumDeltaTime caps deltaTime in a long frame, the scaled
            // step is never capped here.
            frameDelta = step * scale;
            time += frameDelta;
            if (time - fixedTime > 20f * fixedStep) fixedTime = time - 20f * fixedStep;
        }

        internal static void Reset()
        {
            time = realtimeSinceStartup = frameDelta = fixedTime = levelStart = unscaledDelta = 0f;
            scale = 1f;
            fixedStep = 0.02f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message)
        {
            // Unlike Unity, the text is also kept in Host.errors, as null for a null message.
            Host.errors.Add(message?.ToString());
            Console.WriteLine("ERROR: " + message);
        }

        internal static void LogException(Exception e)
        {
            LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>Nothing is drawn.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
