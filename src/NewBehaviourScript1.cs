using UnityEngine;

[System.Serializable]
public class NewBehaviourScript1 : MonoBehaviour {

	public float ttl = 0.2f;
	public float speed;
	
	// Use this for initialization
	void Start () {}
	// Update is called once per frame
	void Update () {
		Destroy(gameObject, ttl);
		transform.Translate(Vector3.forward*speed*Time.deltaTime);
		// Shrinks by deltaTime/ttl each frame; 0.02s at ttl 0.2 gives ×0.9.
		transform.localScale = transform.localScale * (1 - Time.deltaTime / ttl);
	}
}
