// The game's scenes, built as their scene files would build them (engine scene files are not written):
// every object named as the scripts look it up, every public field set as a scene sets it, and clips,
// sounds and textures as blank placeholders with names and lengths.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each index is the number that Engine.Start and Application.LoadLevel take. Engine's Load clears
/// the scene, the started scripts and the pending destroys before it runs the matching builder, so
/// every builder here starts from an empty scene.
/// </summary>
public static class Scenes {
    public static void Register() {
        Engine.AddScene(0, Menu);
        Engine.AddScene(1, Level);
        Engine.AddScene(2, Others);
    }

    /// <summary>0, the start menu.</summary>
    static void Menu() {
        GameObject menu = Make("Menu", null, 0, 0, 0);
        menu.AddComponent<MainMenu>();
        // help starts inactive, so Snapshot lists it as inactive until something sets it active,
        // and Physics.Raycast passes over it.
        Make("help", menu.transform, 0, 0, 0).active = false;
    }

    /// <summary>1, the level: the player with its three weapons, the HUD, an enemy ahead and a wall behind.</summary>
    static void Level() {
        // The player stands at (0, 1, 0) in the world. The camera sits 0.5 above it, at (0, 1.5,
        // 0), and fpwq, which holds all three weapons, hangs under the camera.
        GameObject player = Make("First Person Controller", null, 0, 1, 0);
        player.tag = "Player";
        // Radius 0.6 is the sphere that Physics.Raycast tests for the player.
        player.AddComponent<Collider>().radius = 0.6f;
        player.AddComponent<CharacterMotor>();
        player.AddComponent<PlayerStatus>();
        WeaponSwitcher switcher = player.AddComponent<WeaponSwitcher>();
        player.AddComponent<mousehide>();
        GameObject fpwq = Make("fpwq", Make("Main Camera", player.transform, 0, 0.5f, 0).transform, 0, 0, 0);

        switcher.TrackerObject = player;
        // Weapon takes the clips as name and length pairs. Animation.Advance stops a clip once its
        // time reaches that length unless it loops, so a 1 s clip ends after 50 frames of 0.02 s.
        switcher.Weapon0 = Weapon("Weapon0", fpwq, "select xba", 1, "idle xba", 1, "hit xba", 1, "reload xba", 1);
        GunController pistol = switcher.Weapon0.AddComponent<GunController>();
        pistol.TrackerObject = player;
        pistol.lineimg = new Texture { name = "pistol line" };
        pistol.nameimg = new Texture { name = "pistol name" };
        pistol.shootsound = Sound("pistol shot", 0.3f);
        pistol.selectsound = Sound("pistol select", 0.3f);
        pistol.reloadsound1 = Sound("pistol reload", 0.5f);
        pistol.nonbullect = Sound("empty click", 0.2f);

        switcher.Weapon1 = Weapon("Weapon1", fpwq, "qieqian", 0.5f, "huandan", 0.5f, "kaiqian", 0.5f, "knife", 1, "idle", 1);
        WeaponController rifle = switcher.Weapon1.AddComponent<WeaponController>();
        rifle.playerObject = player;
        rifle.animationspeed = 1;
        rifle.lineimg = new Texture { name = "rifle line" };
        rifle.nameimg = new Texture { name = "rifle name" };
        rifle.knifesound = Sound("knife", 0.3f);
        rifle.shootsound = Sound("rifle shot", 0.1f);
        rifle.selectsound = Sound("rifle select", 0.3f);
        rifle.reloadsound1 = Sound("rifle reload", 0.5f);
        rifle.nonbullect = Sound("empty click", 0.2f);

        switcher.Weapon2 = Weapon("Weapon2", fpwq, "select lx", 1, "hit1 lx", 1, "hit2 lx", 1, "hit3 lx", 2, "run lx", 1, "idle lx", 1);
        MeleeWeaponController melee = switcher.Weapon2.AddComponent<MeleeWeaponController>();
        melee.playerObject = player;
        melee.lineimg = new Texture { name = "melee line" };
        melee.nameimg = new Texture { name = "melee name" };
        melee.hit1sound = Sound("swing 1", 0.3f);
        melee.hit2sound = Sound("swing 2", 0.3f);
        melee.hit3sound = Sound("swing 3", 0.5f);
        melee.selectsound = Sound("melee select", 0.3f);
        // Only Weapon0 starts active. Engine.Frame skips scripts on inactive objects, so the rifle
        // and melee controllers get no Start or Update until their weapon is made active.
        switcher.Weapon1.active = false;
        switcher.Weapon2.active = false;

        // The HUD is only named objects holding a Text or RawImage. Snapshot prints those parts'
        // public fields, so a new ammo text shows as a change of that object's Text.text.
        Make("ammotxt", null, 0, 0, 0).AddComponent<Text>();
        Make("ammomtxt", null, 0, 0, 0).AddComponent<Text>();
        Make("lineimg", null, 0, 0, 0).AddComponent<RawImage>();
        Make("nameimg", null, 0, 0, 0).AddComponent<RawImage>();
        Make("dhrotation", null, 0, 0, 0);

        // The enemy stands 35 units ahead of the player along z.
        GameObject enemy = Make("Enemy", null, 0, 1, 35);
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<AudioSource>();
        GameObject model = Make("Model", enemy.transform, 0, 0, 0);
        Animator animator = model.AddComponent<Animator>();
        // These lengths turn Animator time into normalizedTime: the 0.5 s shoot state reaches 1
        // after 25 frames of 0.02 s, while run and death take 50 and 75 frames.
        animator.AddState("player-vip-run", 1);
        animator.AddState("player-vip-shoot", 0.5f);
        animator.AddState("player-vip-death", 1.5f);
        Make("Head", enemy.transform, 0, 0.7f, 0).tag = "playerhead";
        Make("Body", enemy.transform, 0, 0, 0).tag = "playerbody";
        Make("Feet", enemy.transform, 0, -0.7f, 0).tag = "playerfeet";
        // In the world, head, body and feet are spheres at heights 1.7, 1 and 0.3, with radii 0.3,
        // 0.45 and 0.3. Head and body overlap between 1.4 and 1.45, and body and feet between 0.55
        // and 0.6; in those bands the part the ray enters first is the one reported.
        foreach (string part in new[] { "Head", "Body", "Feet" })
            enemy.transform.FindChild(part).gameObject.AddComponent<Collider>().radius = part == "Body" ? 0.45f : 0.3f;
        // BulletMark is made and then taken out of Engine.Scene by KeepAsAsset. It therefore gets
        // no frames and no Snapshot entry and serves only as the enemy's BulletPrefab.
        GameObject mark = Make("BulletMark", null, 0, 0, 0);
        Engine.KeepAsAsset(mark);
        EnemyController controller = enemy.AddComponent<EnemyController>();
        controller.Target = player;
        controller.Model = model;
        controller.SightOrigin = Make("SightOrigin", enemy.transform, 0, 0.6f, 0);
        // Euler(90, 0, 0) is a quarter turn about x, q = (0.707, 0, 0, 0.707). Quaternion's vector
        // product carries the local forward (0, 0, 1) to (0, -2·0.707·0.707, 1 - 2·0.707²) = (0,
        // -1, 0), straight down.
        controller.SightOrigin.transform.localRotation = Quaternion.Euler(90, 0, 0);
        controller.MuzzleFlash = Make("MuzzleFlash", enemy.transform, 0, 0.5f, 0.5f);
        controller.MuzzleFlash.active = false;
        controller.BulletPrefab = mark.transform;
        controller.runsound = Sound("enemy steps", 0.5f);
        controller.shootsound = Sound("enemy shot", 0.1f);

        // The wall's sphere is centred at z = -70 with radius 50, so it reaches only to z = -20,
        // behind the player.
        Make("Wall", null, 0, 1, -70).AddComponent<Collider>().radius = 50;
    }

    /// <summary>2, the other scripts.</summary>
    static void Others() {
        Make("Camera", null, 0, 1, -10).AddComponent<CameraMove>();
        GameObject cube = Make("Cube", null, 3, 0.5f, 0);
        cube.AddComponent<CubeMove>();
        GameObject character = Make("Character", null, -3, 0, 0);
        Animation clips = character.AddComponent<Animation>();
        foreach (string clip in new[] { "Idle", "Run", "Backstep", "StepLeft", "StepRight", "Attack", "Defend", "Jump" })
            clips.AddClip(clip, 1);
        character.AddComponent<Anim_Blending>();
        GameObject model = Make("Model", null, 0, 0, 5);
        Animator animator = model.AddComponent<Animator>();
        animator.AddState("player-vip-idle", 1);
        animator.AddState("player-vip-run", 1);
        // The cube at x = 3 is the transform LookAtController is given as obj.
        model.AddComponent<LookAtController>().obj = cube.transform;
        GameObject quad = Make("Quad", null, 0, 2, 5);
        quad.AddComponent<Renderer>();
        // Renderer.material is a public UnityEngine.Object field, so Snapshot prints it through
        // Material.ToString. Texture offset or scale changes then appear as a change of
        // Renderer.material.
        quad.AddComponent<movie>().totalCells = 16;
        GameObject bullet = Make("Bullet", null, 0, 0, 0);
        bullet.AddComponent<NewBehaviourScript1>();
        // Bullet leaves Engine.Scene here, and its Rigidbody is added afterwards. The
        // NewBehaviourScript1 on this asset itself never gets Start or Update.
        Engine.KeepAsAsset(bullet);
        NewBehaviourScript emitter = Make("Emitter", null, 0, 1, 0).AddComponent<NewBehaviourScript>();
        emitter.BulletPrefab = bullet.AddComponent<Rigidbody>();
        emitter.parent = Make("Bullets", null, 0, 0, 0).transform;
        GameObject target = Make("Target", null, 0, 0, 10);
        // Step reports Target as destroyed in the frame it leaves Engine.Scene.
        Make("Destroyer", null, 0, 0, 0).AddComponent<TimedDestroyer>().target = target;
    }

    /// <summary>
    /// x, y and z are a local position: relative to the parent, or world coordinates when parent is
    /// null.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, float z) {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>A weapon under fpwq with its sound source and its clips, given as name, length in seconds.</summary>
    static GameObject Weapon(string name, GameObject fpwq, params object[] clips) {
        GameObject weapon = Make(name, fpwq.transform, 0, 0, 0);
        weapon.AddComponent<AudioSource>();
        Animation animation = weapon.AddComponent<Animation>();
        // clips must alternate name and length. Lengths may be any number Convert.ToSingle
        // accepts, so 1 and 0.5f both work. An odd count throws IndexOutOfRangeException on the
        // missing length, and a repeated name replaces the earlier clip.
        for (int i = 0; i < clips.Length; i += 2)
            animation.AddClip((string)clips[i], System.Convert.ToSingle(clips[i + 1]));
        return weapon;
    }

    /// <summary>
    /// Length is what AudioSource.Play counts down, so isPlaying stays true that many seconds: the
    /// rifle's 0.1 s shot ends after 5 frames of 0.02 s.
    /// </summary>
    static AudioClip Sound(string name, float length) => new AudioClip { name = name, length = length };
}
