// The level prefabs, one per level-data id, as the Unity editor would hold them.
using UnityEngine;

public static class LevelPrefabs
{
    public static GameObject[] Build()
    {
        return new GameObject[0];
    }
}
