using EasyREST;using UnityEngine; using System.IO; using System; using System.Xml; using System.Xml.Serialization; using Object = UnityEngine.Object; using System.Text.RegularExpressions; using Debug = UnityEngine.Debug; using MiniJSON; using System.Collections; using System.Collections.Generic; using System.Runtime.Serialization.Formatters.Binary; using System.Text;

[System.Serializable]
public partial class LevelLoader : MonoBehaviour {
    public LevelLoader() {
    }

    /// <summary>
    /// The level name goes unchanged to MySceneLoader.LoadLevel.
    /// </summary>
    public virtual void Goto(string levelname) {
	global::MySceneLoader.LoadLevel(levelname);
    }

    /// <summary>
    /// This reloads through MySceneLoader rather than loading a level by name.
    /// </summary>
    public virtual void Restart() {
	global::MySceneLoader.Reload();
    }

    public virtual void Main() {
    }
}
