/*
 * Turns and moves its object each frame like a free-look camera: mouse motion pitches and yaws it
 * by rotatespeed per axis unit, and W, S, A and D slide it along its local axes at speed units per
 * second.
 */
using UnityEngine;

[System.Serializable]
public class CameraMove : MonoBehaviour {
    public float speed = 5;
    public float rotatespeed = 3;

    public void Start() {
    }

    public void Update() {

        transform.Rotate(Input.GetAxis("Mouse Y") * -rotatespeed, Input.GetAxis("Mouse X") * rotatespeed, 0);

        // Clamping the raw x component to 0.5 caps the pitch. For a pure pitch, a quaternion x of
        // 0.5 is a 60 degree turn.
        if (transform.localRotation.x > 0.5f) {
            Quaternion r = transform.localRotation; r.x = 0.5f; transform.localRotation = r;
        }
        if (transform.localRotation.x < -0.5f) {
            Quaternion r = transform.localRotation; r.x = -0.5f; transform.localRotation = r;
        }


        if (Input.GetKey(KeyCode.W))
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        if (Input.GetKey(KeyCode.S))
            transform.Translate(Vector3.forward * Time.deltaTime * -speed);
        if (Input.GetKey(KeyCode.A))
            transform.Translate(Vector3.left * Time.deltaTime * speed);
        if (Input.GetKey(KeyCode.D))
            transform.Translate(Vector3.right * Time.deltaTime * speed);
    }
}
