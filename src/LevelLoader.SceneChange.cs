/*
 * Forwards scene requests to MySceneLoader: Goto loads the named level and Restart calls Reload.
 */
using UnityEngine;

[System.Serializable]
public partial class LevelLoader : MonoBehaviour {
    public virtual void Goto(string levelname) {
	MySceneLoader.LoadLevel(levelname);
    }

    public virtual void Restart() {
	MySceneLoader.Reload();
    }
}
