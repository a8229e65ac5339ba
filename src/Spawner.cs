using UnityEngine;

/// <summary>
/// Takes objects out of the scene for the scripts that hand them over.
/// </summary>
[System.Serializable]
public class Spawner : MonoBehaviour {
    public static new void Destroy(Object obj) {
        Object.Destroy(obj);
    }
}
