// Replacement of the character motor script from the engine's standard assets, outside code that can't be
// had here: just the movement values that WeaponSwitcher sets, written from that caller. Each frame it
// moves its object along its own forward and right by the Vertical and Horizontal axes, in units per
// second. gravity is held: the stand-in has no ground and no jumping.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
    public CharacterMotorMovement movement = new CharacterMotorMovement();

    void Update() {
        float vertical = Input.GetAxis("Vertical"), horizontal = Input.GetAxis("Horizontal");
        float forward = vertical * (vertical > 0 ? movement.maxForwardSpeed : movement.maxBackwardsSpeed);
        transform.position = transform.position + (transform.forward * forward + transform.right * horizontal * movement.maxSidewaysSpeed) * Time.deltaTime;
    }
}

public class CharacterMotorMovement {
    public float maxForwardSpeed, maxSidewaysSpeed, maxBackwardsSpeed, gravity;
}
