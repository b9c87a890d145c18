// Stand-in for the Unity player's side of the engine: what the host program (example/, the tests)
// uses to register how scenes are built, make prefabs, set the input and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();

        /// <summary>The real time of one frame.</summary>
        public static float frameStep = 1f / 30f;

        /// <summary>Every Debug.LogError and script exception since the last Reset.</summary>
        public static readonly List<string> errors = new List<string>();

        public static bool quitRequested { get; internal set; }

        /// <summary>Registers how a scene is built, in build order.</summary>
        public static void Scene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static Action SceneBuilder(string name) { return scenes.FirstOrDefault(s => s.Key == name).Value; }
        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        /// <summary>A new object that is an asset, not in the scene: it gets no messages until cloned.</summary>
        public static GameObject Prefab(string name, Transform parent = null)
        {
            var go = new GameObject(name) { asset = parent == null };
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>Loads a scene at once, as the player does with the first scene.</summary>
        public static void Load(string name) { Engine.LoadScene(name); }

        public static string activeScene => SceneManager.GetActiveScene().name;

        public static void SetKey(KeyCode key, bool pressed) { Input.SetKey(key, pressed); }
        public static void SetMouse(Vector3 position) { Input.mousePosition = position; }

        public static void Frame() { Engine.Frame(frameStep); }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !quitRequested; i++) Frame();
        }

        /// <summary>Presses a key for one frame.</summary>
        public static void Press(KeyCode key)
        {
            Input.SetKey(key, true);
            Frame();
            Input.SetKey(key, false);
        }

        /// <summary>The active TextMeshes with a text, which is what the screen shows.</summary>
        public static List<TextMesh> Texts()
        {
            return Object.FindObjectsOfType<TextMesh>().Where(t => (t.GetComponent<Renderer>() == null || t.GetComponent<Renderer>().enabled)
                && !string.IsNullOrWhiteSpace(t.text)).ToList();
        }

        /// <summary>Forgets every object, the time, the input, the pads, the prefs held in memory and the
        /// sign-in store.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            SceneManager.Reset();
            PlayerPrefs.Forget();
            Social.Reset();
            InControl.InputManager.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            errors.Clear();
            quitRequested = false;
        }
    }
}
