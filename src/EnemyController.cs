/*
 * Drives one enemy each frame through a small state held in index: 0 resets it to its starting
 * pose, 1 chases the Target with a NavMeshAgent, 2 stops and shoots, and 3 plays the death
 * animation. While it is alive, a line-of-sight test and the distance to the Target decide between
 * chasing and shooting, and shooting can lower the Target's PlayerStatus health. At zero Health
 * the agent is disabled and the Target's PlayerStatus counters are updated once. When the death
 * animation is nearly done, Health is restored and the reset state runs.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
[Serializable]
public class EnemyController : MonoBehaviour
{
    public GameObject Target;
    public GameObject Model;
    public int index;
    public GameObject SightOrigin;
    public Animator animator;
    public double AimOffsetX = 0.1f;
    public double AimOffsetY = 0.3f;
    public Vector3 positionn;
    public Vector3 positiona;
    public Quaternion rotationn;
    public GameObject MuzzleFlash;
    public int Health = 100;
    public Transform BulletPrefab;
    public int ShotCooldown = 10;
    public bool IsDead;
    public AudioSource sound;
    public AudioClip runsound;
    public AudioClip shootsound;
    public void Start()
    {
        sound = (AudioSource) GetComponent(typeof(AudioSource));
        animator = (Animator) GetComponentInChildren(typeof(Animator));
        // The start position and model pose captured here are what state 0 and every living frame
        // restore.
        positiona = transform.position;
        positionn = Model.transform.localPosition;
        rotationn = Model.transform.localRotation;
        // Writing the quaternion's y component directly makes the restored model rotation differ
        // from the scene's.
        rotationn.y = 0.45f;
    }
    public void Update()
    {
        if (Health > 0)
        {
            IsDead = false;
            // Dropping below a height of -19 zeroes Health, but the rest of this frame still runs
            // and the death branch starts next frame.
            if (!(transform.position.y >= -19f))
                Health = 0;
            animator.SetLookAtWeight(1);
            animator.SetLookAtPosition(Target.transform.position);
            Vector3 aimDirection = SightOrigin.transform.up;
            aimDirection.x = (float) (aimDirection.x + AimOffsetX);
            aimDirection.y = (float) (aimDirection.y + AimOffsetY);
            RaycastHit hit = new RaycastHit();
            Ray ray = new Ray(SightOrigin.transform.position, aimDirection);
            float dist = Vector3.Distance(transform.position, Target.transform.position);
            // The state is re-chosen only while the agent is enabled and the line to the Target
            // hits a collider; otherwise index keeps its previous value.
            if (((NavMeshAgent) GetComponent(typeof(NavMeshAgent))).enabled && Physics.Linecast(transform.position, Target.transform.position, out hit))
            {
                Debug.DrawLine(SightOrigin.transform.position, hit.point);
                if (hit.collider.gameObject.tag == "Player")
                {
                    // With a Player in sight, distance sets the chance of shooting this frame. At
                    // 50 or more it is 1 in 399, because Random.Range excludes 400; from 30 to
                    // under 50 it is 1 in 29; under 30 it is always.
                    if (!(dist < 50))
                        index = (Random.Range(1, 400) == 1) ? 2 : 1;
                    else if (!(dist < 30))
                        index = (Random.Range(1, 30) == 1) ? 2 : 1;
                    else
                        index = 2;
                }
                else
                {
                    index = 1;
                }
                // The cooldown counts only frames where the offset aim ray hits an Untagged
                // collider, so a bullet spawns at that hit point on every tenth such frame.
                if (index == 2 && Physics.Raycast(ray, out hit) && hit.collider.gameObject.tag == "Untagged")
                {
                    ShotCooldown--;
                    if (ShotCooldown < 1)
                    {
                        ShotCooldown = 10;
                        Transform bullet = (Transform) GameObject.Instantiate(BulletPrefab, hit.point, GameObject.Find("dhrotation").transform.rotation);
                        bullet.LookAt(transform.position);
                        bullet.RotateAroundLocal(bullet.transform.right, 1.1f);
                    }
                }
            }
            // Index 0 comes only after the death animation, while the agent is still disabled, so
            // the check above is skipped and this reset runs before chasing resumes.
            if (index == 0)
            {
                Model.transform.localPosition = positionn;
                Model.transform.localRotation = rotationn;
                transform.position = positiona;
                index = 1;
            }
            if (index == 1 && Target != null)
            {
                animator.Play("player-vip-run");
                ((NavMeshAgent) GetComponent(typeof(NavMeshAgent))).enabled = true;
                ((NavMeshAgent) GetComponent(typeof(NavMeshAgent))).SetDestination(Target.transform.position);
                ((NavMeshAgent) GetComponent(typeof(NavMeshAgent))).speed = 7;
                sound.clip = runsound;
                if (!sound.isPlaying)
                    sound.Play();
            }
            if (index == 2)
            {
                ((NavMeshAgent) GetComponent(typeof(NavMeshAgent))).SetDestination(transform.position);
                MuzzleFlash.transform.active = true;
                sound.clip = shootsound;
                if (!sound.isPlaying)
                    sound.Play();
                if (Target != null)
                {
                    animator.Play("player-vip-shoot");
                    transform.LookAt(Target.transform);
                    Quaternion rotation = transform.rotation;
                    rotation.z = 0;
                    transform.rotation = rotation;
                    // A hit needs a random float from 1 to 2.5 times dist to be at most 10, and
                    // the player must not be invulnerable. At dist 4 the range is 1 to 10, so it
                    // always hits; at dist 20 it is 1 to 50, about 9 in 49.
                    if ((!(Random.Range(1, 25 * dist / 10 ) > 10) && !(((PlayerStatus) Target.GetComponentInChildren(typeof(PlayerStatus))).InvulnerableTime > 0)))
                        ((PlayerStatus) Target.GetComponentInChildren(typeof(PlayerStatus))).Health = ((PlayerStatus) Target.GetComponentInChildren(typeof(PlayerStatus))).Health - Random.Range(10, 25);
                }
            }
            else
            {
                MuzzleFlash.transform.active = false;
            }
            Model.transform.localPosition = positionn;
            Model.transform.localRotation = rotationn;
        }
        else
        {
            ((NavMeshAgent) GetComponent(typeof(NavMeshAgent))).enabled = false;
            // IsDead limits the kill and death credits to one per death and is cleared on the next
            // frame with Health above zero.
            if (!IsDead)
            {
                ((PlayerStatus) Target.GetComponentInChildren(typeof(PlayerStatus))).lstime = 4f;
                ((PlayerStatus) Target.GetComponentInChildren(typeof(PlayerStatus))).KillCount = ((PlayerStatus) Target.GetComponentInChildren(typeof(PlayerStatus))).KillCount + 1;
                IsDead = true;
                ((PlayerStatus) Target.GetComponentInChildren(typeof(PlayerStatus))).DeathCount = ((PlayerStatus) Target.GetComponentInChildren(typeof(PlayerStatus))).DeathCount + 1;
            }
            index = 3;
            animator.Play("player-vip-death");
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("player-vip-death"))
            {
                // At 90 percent through the death state, Health is restored and index 0 makes the
                // next frame reset the position.
                if (!(animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.9f))
                {
                    index = 0;
                    Health = 100;
                }
            }
        }
    }
    public void Main()
    {
    }
}
