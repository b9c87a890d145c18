// Stand-in for UnityEngine.SceneManagement: loading a scene destroys what is not kept, makes the
// named scene active, asks the host to build it, then raises activeSceneChanged.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene("", -1);

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() { return active; }

        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            Engine.pendingOperation = op;
            return op;
        }

        internal static void RaiseLoaded(Scene old) { activeSceneChanged?.Invoke(old, active); }

        internal static void Reset()
        {
            active = new Scene("", -1);
            activeSceneChanged = null;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine
{
    /// <summary>A scene load: progress stops at 0.9 until allowSceneActivation, then the scene loads at
    /// the end of the frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal readonly string sceneName;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
            progress = 0.9f;
        }

        public bool allowSceneActivation { get; set; } = true;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal void Finish()
        {
            progress = 1f;
            isDone = true;
        }
    }
}
