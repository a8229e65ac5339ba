/*
 * Drives a melee weapon from its Animation clips: whichever of the select, swing 1, swing 2 or
 * swing 3 clips is playing decides what Update does, and new input is read only when none of them
 * plays. Each swing assigns its sound in the first 20% of its clip and plays it if the shared
 * AudioSource is idle, then casts one forward ray at a set point of the clip. A tagged hit sets
 * IsFinished and lsstyle on the shared PlayerStatus and lowers Health on the EnemyController on or
 * above the hit collider. hitTime carries the clip position between frames so each swing deals
 * damage once, and hitb alternates the left button between swing 1 and swing 2.
 */
using UnityEngine;

[System.Serializable]
public class MeleeWeaponController : MonoBehaviour {
    /// <summary>
    /// Selects the next left-button swing: false starts swing 1 and sets this, true starts swing 2
    /// and clears it, so holding the button alternates 1, 2, 1, 2.
    /// </summary>
    public bool hitb;
    public GameObject playerObject;
    /// <summary>
    /// Swings 1 and 2 scale this by hit zone. With 75, the head takes 150, the body 75 and the feet
    /// 75/2 = 37 by integer division; swing 3 ignores this value.
    /// </summary>
    public int damage = 75;
    public Texture lineimg;
    public Texture nameimg;
    public AudioSource sound;
    public AudioClip hit1sound;
    public AudioClip hit2sound;
    public AudioClip hit3sound;
    public AudioClip selectsound;
    // The swing clip's normalizedTime in the last frame, 0 before a swing starts.
    float hitTime;

    void Start() {

        // The AudioSource must sit on this same object, because every swing and select sound is
        // played through it by swapping its clip.
        sound = (AudioSource)GetComponent(typeof(AudioSource));
        ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = false;
        ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Ratio = 0;
        // With IsActive and Ratio on PlayerStatus cleared above, starting the select clip sends
        // the first Update frames into the select branch, which shows this weapon's HUD images.
        GetComponent<Animation>().Play("select lx");
        GetComponent<Animation>()["select lx"].speed = 5;
    }

    /// <summary>
    /// Each frame, the ammo labels are overwritten with a dash because this weapon counts no
    /// rounds; the HUD objects are looked up by name every frame.
    /// </summary>
    void Update() {
        ((UnityEngine.UI.Text)GameObject.Find("ammotxt").GetComponent(typeof(UnityEngine.UI.Text))).text = "—";
        ((UnityEngine.UI.Text)GameObject.Find("ammomtxt").GetComponent(typeof(UnityEngine.UI.Text))).text = "—";
        // hit is filled only by a successful Physics.Raycast, cast from this object along its
        // forward axis.
        RaycastHit hit = new RaycastHit();
        Ray ray = new Ray(transform.position, transform.forward);

        // Only one branch runs per frame, in this order. The final else, reached when none of
        // these clips plays, is the only place input starts a new clip, so clicks made during a
        // swing are ignored.
        if (GetComponent<Animation>().IsPlaying("select lx")) {
            if (gameObject.GetComponent<Animation>()["select lx"].normalizedTime < 0.2f)
            {
                sound.clip = selectsound;
                // Play is called only while the source is idle, so the 20% window does not restart
                // the sound on every frame.
                if (sound.isPlaying == false)
                {
                    sound.Play();
                }
                ((UnityEngine.UI.RawImage)GameObject.Find("lineimg").GetComponent(typeof(UnityEngine.UI.RawImage))).texture = lineimg;
                ((UnityEngine.UI.RawImage)GameObject.Find("nameimg").GetComponent(typeof(UnityEngine.UI.RawImage))).texture = nameimg;
            }
        }
        else
            if (GetComponent<Animation>().IsPlaying("hit1 lx")) {
            if (gameObject.GetComponent<Animation>()["hit1 lx"].normalizedTime < 0.2f)
            {


                sound.clip = hit1sound;
                if (sound.isPlaying == false)
                {
                    sound.Play();
                }

            }
            // Swing 1 hits once, in the first frame that reaches 30% of its clip, whatever the
            // frame rate, reaching 4 units on layer mask 1.
            if ((gameObject.GetComponent<Animation>()["hit1 lx"].normalizedTime >= .3f) && (hitTime < .3f) && Physics.Raycast(ray, out hit, 4, 1)) {
                Debug.DrawRay(transform.position, transform.forward);
                // Each tag test stands alone, but a collider has one tag, so at most one zone
                // applies. A hit with any other tag deals no damage and only reaches the log
                // below.
                if (hit.collider.gameObject.tag == "playerhead")
                {

                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 1;
                            ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - damage*2;
                }
                if (hit.collider.gameObject.tag == "playerbody")
                {

                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 2;
                    ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - damage;
                }
                if (hit.collider.gameObject.tag == "playerfeet")
                {

                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 2;
                    ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - damage/2;
                }
                // Logs the tag of whatever the ray hit, including colliders that took no damage.
                Debug.Log(hit.collider.gameObject.tag);
            }
            // Raycast is last in the condition above, so it is evaluated only on the frame whose
            // stored position is still below 30% while the clip is at or past it; storing the
            // position after the test makes later frames fail that check.
            hitTime = gameObject.GetComponent<Animation>()["hit1 lx"].normalizedTime;
        }
        else if (GetComponent<Animation>().IsPlaying("hit2 lx")) {
            // Swing 2 follows the same flow as swing 1 with its own clip and sound; head, body and
            // feet take damage times 2, damage and damage/2.
            if (gameObject.GetComponent<Animation>()["hit2 lx"].normalizedTime < 0.2f)
            {
                sound.clip = hit2sound;
                if (sound.isPlaying == false)
                {
                    sound.Play();
                }

            }
            // Swing 2 hits once, in the first frame that reaches 31% of its clip.
            if ((gameObject.GetComponent<Animation>()["hit2 lx"].normalizedTime >= .31f) && (hitTime < .31f) && Physics.Raycast(ray, out hit, 4, 1)) {
                Debug.DrawRay(transform.position, transform.forward);
                if (hit.collider.gameObject.tag == "playerhead")
                {

                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 1;
                    ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - damage * 2;
                }
                if (hit.collider.gameObject.tag == "playerbody")
                {

                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 2;
                    ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - damage;
                }
                if (hit.collider.gameObject.tag == "playerfeet")
                {

                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 2;
                    ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - damage/2;
                }
                Debug.Log(hit.collider.gameObject.tag);
                }
            hitTime = gameObject.GetComponent<Animation>()["hit2 lx"].normalizedTime;
            }
         else if (GetComponent<Animation>().IsPlaying("hit3 lx")) {
            if (gameObject.GetComponent<Animation>()["hit3 lx"].normalizedTime < 0.2f)
            {
                sound.clip = hit3sound;
                if (sound.isPlaying == false)
                {
                    sound.Play();
                }

            }
            // Swing 3 from the right button hits once, in the first frame that reaches 43% of its
            // clip, and takes a flat 100 from head, body and feet, whatever damage is; only lsstyle
            // tells head from body.
            if ((gameObject.GetComponent<Animation>()["hit3 lx"].normalizedTime >= .43f) && (hitTime < .43f) && Physics.Raycast(ray, out hit, 4, 1)) {
                Debug.DrawRay(transform.position, transform.forward);
                if (hit.collider.gameObject.tag == "playerhead")
                {

                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 1;
                    ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - 100;
                }
                if (hit.collider.gameObject.tag == "playerbody")
                {

                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 2;
                    ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - 100;
                }
                if (hit.collider.gameObject.tag == "playerfeet")
                {

                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 2;
                    ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - 100;
                }
                Debug.Log(hit.collider.gameObject.tag);
            }
            // Each swing branch updates hitTime from its own clip only, so the reset in the idle
            // branch is what lets the next swing of any kind reach its hit point.
            hitTime = gameObject.GetComponent<Animation>()["hit3 lx"].normalizedTime;
        }
        else {
            // Without this reset, a swing started while hitTime still held a late value such as
            // 0.9 would never see its hit point crossed and would deal no damage.
            hitTime = 0;
            // Run plays while a move key is held without Space or LeftShift. If either of those is
            // held while moving, neither run nor idle is started here.
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
            {
                if (!Input.GetKey(KeyCode.Space) && !Input.GetKey(KeyCode.LeftShift))
                {
                    GetComponent<Animation>().Play("run lx");
                    GetComponent<Animation>()["run lx"].speed = 4;
                }
            }
            else
            {
                GetComponent<Animation>().Play("idle lx");
                GetComponent<Animation>()["idle lx"].speed = 5;
            }


            // The right button starts swing 3 on the press frame only. The left button below is
            // read as held, so holding it chains swings each time this branch is reached.
            if (Input.GetMouseButtonDown(1))
            {
                GetComponent<Animation>().Play("hit3 lx");
                // At speed 4 the clip plays four times as fast, so its 43% hit point also comes
                // four times sooner in real time.
                GetComponent<Animation>()["hit3 lx"].speed = 4;
            }
            // This check comes after the right button, so if both arrive in one frame, the left
            // swing's Play replaces swing 3, since Animation.Play stops the other clips in its
            // layer by default.
            if (Input.GetMouseButton(0))
            {
                if (hitb)
                {
                    GetComponent<Animation>().Play("hit2 lx");
                    GetComponent<Animation>()["hit2 lx"].speed = 4;
                    hitb = false;
                }
                else {
                    GetComponent<Animation>().Play("hit1 lx");
                    GetComponent<Animation>()["hit1 lx"].speed = 4;
                    hitb = true;
                        }


            }
            
                
            }
        }
    }
