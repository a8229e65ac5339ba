/*
 * Drives a magazine-fed gun with a knife from its Animation clips, choosing each frame's work by
 * which clip plays: qieqian, which plays the select sound and shows HUD images; huandan, during
 * which the magazine is refilled; kaiqian, during which held shots are fired; the knife; or none
 * of these. The none case is where most input starts a new clip. localzd and currentReserve hold
 * the rounds in the magazine and in reserve; they are shown on the HUD each frame and set from
 * ammo and ammom in Start. Shots set IsActive and raise Ratio on the shared PlayerStatus, while
 * the knife casts a forward ray and lowers Health on the EnemyController on or above a tagged
 * collider. When the knife is not playing, the weapon bobs along local z while the player walks.
 */
using UnityEngine;

[System.Serializable]
public class WeaponController : MonoBehaviour {
    public GameObject playerObject;
    /// <summary>
    /// This is subtracted from fireTimer once per frame while kaiqian plays with rounds left. A
    /// held shot fires when fireTimer reaches 0, and fireTimer then restarts at 1, so the rate is
    /// counted in frames, not seconds.
    /// </summary>
    public double fireRate = .2f;
    /// <summary>
    /// With 1 and .2f, a held trigger fires every fifth frame. .2f is a float literal, so the
    /// double holds about 0.2000000030, and five subtractions from 1 end just below 0, which passes
    /// the &lt;= 0 test.
    /// </summary>
    public double fireTimer = 1;
    /// <summary>
    /// Added to PlayerStatus.Ratio for each shot, and subtracted again on each frame that kaiqian
    /// plays without the left button held; MaxRatio is set to .5 every Update.
    /// </summary>
    public double spreadStep = .15f;
    /// <summary>
    /// Sets the direction of the walking bob: false moves the weapon back toward z = -0.05, true
    /// moves it forward toward 0.
    /// </summary>
    public bool isLowered;
    public int damage = 40;
    public Texture lineimg;
    public Texture nameimg;
    /// <summary>
    /// Magazine size: a reload fills localzd up to this, and R is refused once localzd equals it.
    /// </summary>
    public int ammo = 38;
    public int ammom = 114;
    /// <summary>
    /// Rounds now in the magazine, shown in ammotxt; each shot takes one.
    /// </summary>
    public int localzd;
    /// <summary>
    /// Rounds left in reserve, shown in ammomtxt and drained by reloads.
    /// </summary>
    public int currentReserve;
    public AudioSource sound;
    public AudioClip knifesound;
    public AudioClip shootsound;
    public AudioClip selectsound;
    public AudioClip reloadsound1;
    public AudioClip nonbullect;
    /// <summary>
    /// Playback speed given to qieqian, huandan and kaiqian; the knife always plays at 4.
    /// </summary>
    public int animationspeed;
    // The knife clip's normalizedTime in the last frame, 0 before a knife starts.
    float knifeTime;

    /// <summary>
    /// Runs when the object is built, before Inspector values are applied, so Start sets localzd
    /// and currentReserve again from the values edited on ammo and ammom.
    /// </summary>
    public WeaponController() {
        localzd = ammo;
        currentReserve = ammom;
    }
        
    void Start() {
        localzd = ammo;
        currentReserve = ammom;
        // The sound source is looked up on this object and shared by every clip, so each new sound
        // replaces the clip of the previous one.
        sound = (AudioSource)GetComponent(typeof(AudioSource));
        ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = false;
        ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Ratio = 0;
        sound.clip = selectsound;
        sound.Play();
        // Starting qieqian first sends the following Update frames into its branch, where this
        // weapon's HUD images are set.
        GetComponent<Animation>().Play("qieqian");
        GetComponent<Animation>()["qieqian"].speed = animationspeed;

    }

    /// <summary>
    /// The HUD labels are written from localzd and currentReserve before any branch changes them,
    /// so a shot shows on the next frame.
    /// </summary>
    void Update() {
        ((UnityEngine.UI.Text)GameObject.Find("ammotxt").GetComponent(typeof(UnityEngine.UI.Text))).text = localzd.ToString();
        ((UnityEngine.UI.Text)GameObject.Find("ammomtxt").GetComponent(typeof(UnityEngine.UI.Text))).text = currentReserve.ToString();
        // hit is filled only by the knife's raycast later in this method.
        RaycastHit hit = new RaycastHit();
        Ray ray = new Ray(transform.position, transform.forward);
        ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).MaxRatio = .5f;
        // While the knife plays, neither the R key nor the bob is handled.
        if (GetComponent<Animation>().IsPlaying("knife")) {
           
            
        }
        else {
            // R starts huandan only when the magazine has room and the reserve has rounds; the
            // same test is repeated in the idle branch below.
            if (Input.GetKeyDown(KeyCode.R) && localzd < ammo && currentReserve > 0) {
                GetComponent<Animation>().Play("huandan");
                GetComponent<Animation>()["huandan"].speed = animationspeed;
            }
                

            // The first else pairs with the isLowered test and the last else with this movement
            // test. Walking without Space or LeftShift bobs the weapon; anything else snaps z back
            // to 0.
            if (!Input.GetKey(KeyCode.Space) && !Input.GetKey(KeyCode.LeftShift)&&(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)))
                if (isLowered == false) {
                    // At 0.002 per frame, the trip between 0 and -0.05 takes about 25 frames each
                    // way, so the bob speed depends on the frame rate.
                    if (transform.localPosition.z > -.05f) {
                        Vector3 r = transform.localPosition; r.z -= 0.002f; transform.localPosition = r;
                        
                    }
                    else {
                        Vector3 r = transform.localPosition; r.z = -0.05f; transform.localPosition = r; isLowered = true;
                    }
                    
                }
                else {
                    if (transform.localPosition.z < 0) {
                        Vector3 r = transform.localPosition; r.z += 0.002f; transform.localPosition = r;
                        
                    }
                    else {
                        Vector3 r = transform.localPosition; r.z = 0; transform.localPosition = r;
                        isLowered = false;
                    }
                }
            else {
                Vector3 r = transform.localPosition; r.z = 0; transform.localPosition = r;
                isLowered = false;
            }
        }
        
        // The branches below run in order and only one runs per frame: qieqian, then huandan, then
        // kaiqian, then the knife or idle case.
        if (GetComponent<Animation>().IsPlaying("qieqian"))
        {
            {

                if (gameObject.GetComponent<Animation>()["qieqian"].normalizedTime < 0.2f)
                {
                    sound.clip = selectsound;
                    if (sound.isPlaying == false)
                    { 
                        sound.Play();
                    }
                    ((UnityEngine.UI.RawImage)GameObject.Find("lineimg").GetComponent(typeof(UnityEngine.UI.RawImage))).texture = lineimg;
                    ((UnityEngine.UI.RawImage)GameObject.Find("nameimg").GetComponent(typeof(UnityEngine.UI.RawImage))).texture = nameimg;
                }


            }
        }
        else
            if (GetComponent<Animation>().IsPlaying("huandan")) {
            
            if (gameObject.GetComponent<Animation>()["huandan"].normalizedTime < 0.2f)
            {


                sound.clip = reloadsound1;
                if (sound.isPlaying == false)
                {
                    sound.Play();
                }

            }
            ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = false;

                // A right click during huandan starts the knife, which stops the huandan clip, so
                // later frames no longer reach the transfer below.
                if (Input.GetMouseButtonDown(1))
                {
                    sound.clip = knifesound;
                    sound.Play();
                    GetComponent<Animation>().Play("knife");
                    GetComponent<Animation>()["knife"].speed = 4;
                }




                // The transfer is tested on every frame past 90%, and the localzd < ammo guards
                // make it take effect once. With ammo 38: localzd 10 and reserve 114 become 38 and
                // 86, while localzd 10 and reserve 5 become 15 and 0.
                if (GetComponent<Animation>()["huandan"].normalizedTime >= .9f)
            {
                if (currentReserve >= ammo - localzd)

                {
                    if (localzd < ammo)
                    {
                        currentReserve = currentReserve - (ammo - localzd);
                        localzd = ammo;
                    }
                        
                }
                else
                {
                    if (localzd < ammo)
                    {
                        localzd = localzd + currentReserve;
                        currentReserve = 0;
                    }
                        

                }

            }
        } else
            if (GetComponent<Animation>().IsPlaying("kaiqian")) {

            // With rounds left, this branch handles held fire. With none, it starts huandan if the
            // reserve has any; otherwise kaiqian plays out and the idle branch takes over.
            if (localzd > 0) {

                if (fireTimer <= 0)
                {
                    sound.clip = shootsound;
                    sound.Play();
                    localzd = localzd - 1;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = true;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Ratio = ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Ratio + spreadStep;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Level = damage;
                    // Only the held shots here set Level from damage; the click shots elsewhere
                    // leave Level unchanged.
                    fireTimer = 1;
                }
              else
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = false;
                        // This line is not part of the else above despite its indent. It runs on
                        // every frame of this branch, so a shot that sets 1 leaves 0.8 by the end
                        // of the same frame.
                        fireTimer = fireTimer - fireRate;
                    if (Input.GetMouseButton(0))
                    {
                        GetComponent<Animation>().CrossFade("kaiqian");
                        // Jumping back to 10–30% of the clip on each held frame keeps kaiqian from
                        // ending, so this branch keeps running for as long as the button is held.
                        gameObject.GetComponent<Animation>()["kaiqian"].normalizedTime = Random.Range(.1f, .3f);
                        GetComponent<Animation>()["kaiqian"].speed = animationspeed;
                    }
                    else
                    {
                        // While kaiqian still plays after the button is released, each frame
                        // resets fireTimer and lowers Ratio by one spreadStep.
                        fireTimer = 1;
                        ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = false;
                        ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Ratio = ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Ratio - spreadStep;
                    }


                    if (Input.GetMouseButtonDown(1))
                    {
                        sound.clip = knifesound;
                        sound.Play();
                        GetComponent<Animation>().Play("knife");
                        GetComponent<Animation>()["knife"].speed = 4;
                    }

                        // A fresh click fires at once regardless of fireTimer and restarts
                        // kaiqian. It comes after the subtraction, so the timer starts the next
                        // frame at a full 1.
                        if (Input.GetMouseButtonDown(0) && localzd > 0)
                    {
                        fireTimer = 1;
                        sound.clip = shootsound;
                        sound.Play();
                        localzd = localzd - 1;
                        ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = true;
                        ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Ratio = ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Ratio + spreadStep;
                        GetComponent<Animation>().Play("kaiqian");
                        GetComponent<Animation>()["kaiqian"].speed = animationspeed;
                    }

            }
            else {
                ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = false;
                if (currentReserve > 0) {
                    GetComponent<Animation>().Play("huandan");
                    GetComponent<Animation>()["huandan"].speed = animationspeed;
                }
            }
        }
        else {
            ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = false;
                // Knife damage is fixed at 100 to the head or body and 40 to the feet, independent
                // of damage; lsstyle 1 marks a head hit and 2 marks the others.
                if (GetComponent<Animation>().IsPlaying("knife"))
                {
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = false;

                    // Damage is checked once, in the first frame that reaches 23% of the knife
                    // clip, whatever the frame rate; the ray reaches 4 units on layer mask 1 only.
                    if ((gameObject.GetComponent<Animation>()["knife"].normalizedTime >= .23f)&& (knifeTime < .23f) && Physics.Raycast(ray, out hit, 4, 1))
                    {
                        Debug.DrawRay(transform.position, transform.forward);
                        if (hit.collider.gameObject.tag == "playerhead") {

                            ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                            ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 1;
                            ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - 100;
                        }
                        if (hit.collider.gameObject.tag == "playerbody") {

                            ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                            ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 2;
                            ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - 100;
                        }
                        if (hit.collider.gameObject.tag == "playerfeet") {

                            ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsFinished = true;
                            ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).lsstyle = 2;
                            ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health = ((EnemyController)hit.collider.gameObject.GetComponentInParent(typeof(EnemyController))).Health - 40;
                        }
                        Debug.Log(hit.collider.gameObject.tag);
                    }
                    // Raycast is last in the condition above, so the ray is cast only on the frame
                    // that crosses 23%; storing the position after the test is what keeps that
                    // frame unique.
                    knifeTime = gameObject.GetComponent<Animation>()["knife"].normalizedTime;
                }
                else {
                    // Reset so that the next knife crosses its 23% point again, starting from 0.
                    knifeTime = 0;
                    ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = false;
                    // idle is replayed on every frame here, and any Play below in the same frame
                    // replaces it.
                    GetComponent<Animation>().Play("idle");
                    GetComponent<Animation>()["idle"].speed = 1;
                 if (Input.GetMouseButtonDown(1)) {
                    sound.clip = knifesound;
                    sound.Play();
                    GetComponent<Animation>().Play("knife");
                    GetComponent<Animation>()["knife"].speed =4;
                }

                // From idle, only the press frame fires; continued fire comes from the kaiqian
                // branch while the button is held.
                if (Input.GetMouseButtonDown(0))
                    {
                        if (localzd > 0)
                        {
                            sound.clip = shootsound;
                            sound.Play();
                            fireTimer = 1;
                            localzd = localzd - 1;
                            ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).IsActive = true;
                            ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Ratio = ((PlayerStatus)playerObject.GetComponent(typeof(PlayerStatus))).Ratio + spreadStep;
                            GetComponent<Animation>().Play("kaiqian");
                            GetComponent<Animation>()["kaiqian"].speed = animationspeed;
                        }
                        else
                        {
                            // The empty sound plays only when the reserve is also empty. With
                            // reserve left, the check just below starts huandan in this same
                            // frame.
                            if (currentReserve <=0)
                            {
                                sound.clip = nonbullect;
                                sound.Play();
                            }
                        }
                    }

                    if (Input.GetKeyDown(KeyCode.R) && localzd < ammo && currentReserve > 0)
                    {
                        GetComponent<Animation>().Play("huandan");
                        GetComponent<Animation>()["huandan"].speed = animationspeed;
                    }

                    // An empty magazine with rounds in reserve starts huandan without waiting for
                    // R.
                    if (localzd <= 0 && currentReserve > 0)
                    {
                        GetComponent<Animation>().Play("huandan");
                        GetComponent<Animation>()["huandan"].speed = animationspeed;
                    }


                }
        }
        
    }
}
