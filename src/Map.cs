/// <summary>
/// The value type of NaviManager's maps dictionary. NaviManager only declares the dictionary and
/// neither stores nor reads a map, so no member is needed yet.
/// </summary>
[System.Serializable]
public class Map {
}
