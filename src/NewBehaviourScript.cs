/*
 * Spawns one bullet per frame at this object's position and rotation, parents it and scales it by
 * scale, then hands speed and lifetime to its NewBehaviourScript1, which the prefab must carry.
 */
using UnityEngine;

[System.Serializable]
public class NewBehaviourScript : MonoBehaviour {

	public Rigidbody BulletPrefab;
	public float BulletSpeed = 80;
	public float ttl = 0.2f;
	public float scale = 0.5f;
	public Transform parent;
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		Rigidbody rootGO = Instantiate(BulletPrefab, transform.position, transform.rotation) as Rigidbody;
		rootGO.transform.parent = parent;
		rootGO.transform.localScale = rootGO.transform.localScale * scale;
		rootGO.GetComponent<NewBehaviourScript1>().speed = BulletSpeed;
		rootGO.GetComponent<NewBehaviourScript1>().ttl = ttl;
	}
}
