/*
 * Counts ttl down by one each frame and passes target to Spawner.Destroy once ttl reaches zero, so
 * the lifetime is measured in frames.
 */
using UnityEngine;

[System.Serializable]
public class TimedDestroyer : MonoBehaviour {
    public GameObject target;
    public int ttl = 200;
    public void Start() {
    }

    public void Update() {
        ttl = ttl - 1;
        if (ttl <= 0)
            Spawner.Destroy(target);
    }
}
