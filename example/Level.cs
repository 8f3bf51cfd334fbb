// The example level: builds in C# what the game's Unity scene holds, with the values that its
// inspector would set. Art and sound are blank placeholders: a clip is a named AudioClip, a
// prefab with nothing to show is an empty object. The program and the tests build it through here.
using System.Collections.Generic;
using Exploder;
using FENDEVEX;
using RootMotion.FinalIK;
using Thinksquirrel.CShake;
using UnityEngine;
using UnityEngine.UI;
using WeekendDrive;

public class Level
{
    public GameObject gameManager, helicopter, player, bazooka, nazilla, rifleman, zombie;

    /// <summary>Unloads what was there and builds the level, ready for its first frame.</summary>
    public static Level Build()
    {
        Engine.Reset();
        var level = new Level();
        level.BuildAll();
        return level;
    }

    void BuildAll()
    {
        Engine.NameLayer(8, "Mountain");

        gameManager = Make("GameManager", null, 0, 0, 0);
        gameManager.AddComponent<GameManager_Master>();
        var tagReferences = gameManager.AddComponent<GameManager_TagReferences>();

        GameObject ground = Make("Ground", null, 0, -1, 0);
        ground.layer = 8;
        ground.AddComponent<BoxCollider>().size = new Vector3(4000, 2, 4000);

        BuildHelicopter();
        Engine.Set(tagReferences, "player", player);
        BuildRifleman();
        BuildNazilla();

        zombie = Make("Zombie", null, -6, 1, 40);
        zombie.tag = "Enemy";
        zombie.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        zombie.AddComponent<Rigidbody>().useGravity = false;
        zombie.AddComponent<Enemy_TakeDamage>();
    }

    void BuildHelicopter()
    {
        helicopter = Make("Helicopter", null, 0, 10, 0);
        helicopter.AddComponent<BoxCollider>().size = new Vector3(8, 4, 12);
        Rigidbody body = helicopter.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        var master = helicopter.AddComponent<Helicopter_Master>();
        var controller = helicopter.AddComponent<HelicopterController>();
        controller.EngineForce = 50;
        helicopter.AddComponent<ExploderObject>();

        GameObject missile = Prefab(Make("Missile", null, 0, 0, 0));
        missile.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 2);
        missile.AddComponent<Rigidbody>().mass = 20;
        var missileScript = missile.AddComponent<Missle_Helicopter>();
        missileScript.explosion = Prefab(Make("Explosion", null, 0, 0, 0));
        missileScript.explosionField = Prefab(Make("ExplosionField", null, 0, 0, 0));
        missileScript.blastRadius = 10;
        missileScript.explosionLayers = 1 << 0;

        BuildPlayer();
        master.player = player;
        master.helicopterCamera = Make("HelicopterCamera", helicopter.transform, 0, 3, -12);
        master.helicopterController = controller;
        master.heliControlPanel = helicopter.AddComponent<ControlPanel>();
        master.playerInHelicopter = true;

        helicopter.AddComponent<Helicopter_Exit>().exitPoint = Make("ExitPoint", helicopter.transform, -6, -9, 0).transform;
        helicopter.AddComponent<Helicopter_Explode>();
        helicopter.AddComponent<Helicopter_Health>();
        var launcher = helicopter.AddComponent<Helicopter_LaunchMissle>();
        launcher.missle = missile;
        launcher.launchPosition1 = Make("LaunchPoint1", helicopter.transform, 3, 0, 8).transform;
        launcher.launchPosition2 = Make("LaunchPoint2", helicopter.transform, -3, 0, 8).transform;
        helicopter.AddComponent<Helicopter_TakeDamage>();
        helicopter.AddComponent<Helicopter_WeaponInput>();
        helicopter.AddComponent<Helicopter_WeaponSound>().launchMissileSound = Clip("MissileLaunch");
    }

    void BuildPlayer()
    {
        player = Make("Player", helicopter.transform, 0, 0, 0);
        player.tag = "Player";
        player.AddComponent<Player_Master>();
        player.AddComponent<Player_AmmoBox>().typesOfAmmunition = new List<Player_AmmoBox.AmmoTypes>
        {
            new Player_AmmoBox.AmmoTypes { ammoName = "Rocket", ammoCurrentCarried = 3 }
        };
        player.AddComponent<CameraShake>();

        bazooka = Make("Bazooka", player.transform, 0.4f, 0.5f, 0.3f);
        bazooka.AddComponent<Bazooka_Master>();
        Animator animator = bazooka.AddComponent<Animator>();
        animator.AddTransition("Shoot", null, "Shoot");
        animator.AddClip("Shoot", 0.5f, null);
        animator.AddTransition("Reload", null, "Reload");
        animator.AddClip("Reload", 1.5f, "OnReloadComplete");
        GameObject rocket = Rocket();
        var ammo = bazooka.AddComponent<Bazooka_Ammo>();
        Engine.Set(ammo, "clipSize", 1);
        Engine.Set(ammo, "ammoName", "Rocket");
        ammo.currentAmmo = 1;
        Engine.Set(ammo, "reloadTime", 1.5f);
        Engine.Set(ammo, "bullet", rocket);
        Engine.Set(ammo, "localSpawnPosition", new Vector3(0, 0, 1));
        bazooka.AddComponent<Bazooka_AmmoUI>();
        bazooka.AddComponent<Bazooka_Animate>();
        bazooka.AddComponent<Bazooka_StandardInput>();

        GameObject canvas = Make("CanvasAmmo", bazooka.transform, 0, 0, 0);
        foreach (string field in new[] { "InputFieldCurrentAmmo", "InputFieldCarriedAmmo" })
        {
            GameObject input = Make(field, canvas.transform, 0, 0, 0);
            input.AddComponent<InputField>();
            Make("Text", input.transform, 0, 0, 0);
        }

        GameObject loaded = (GameObject)Object.Instantiate(rocket, Vector3.zero, Quaternion.identity);
        loaded.transform.parent = bazooka.transform;
        loaded.transform.localPosition = new Vector3(0, 0, 1);

        // Inside the helicopter the player is switched off.
        player.SetActive(false);
    }

    GameObject Rocket()
    {
        GameObject rocket = Prefab(Make("Rocket", null, 0, 0, 0));
        rocket.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1);
        rocket.AddComponent<BazookaBullet_Master>();
        rocket.AddComponent<Renderer>();
        var shoot = rocket.AddComponent<Bazooka_BulletShoot>();
        Engine.Set(shoot, "propulsionForce", 100f);
        Engine.Set(shoot, "blastRadius", 5f);
        rocket.AddComponent<Bazooka_BulletRigidbody>();
        Engine.Set(rocket.AddComponent<Bazooka_BulletDamage>(), "damage", 100);
        Engine.Set(rocket.AddComponent<Bazooka_BulletForce>(), "blastForce", 5f);
        Engine.Set(rocket.AddComponent<Bazooka_BulletHitEffect>(), "explosionPrefab", Prefab(Make("RocketExplosion", null, 0, 0, 0)));
        rocket.AddComponent<Bazooka_BulletLayers>();
        rocket.AddComponent<Bazooka_BulletRenderer>();
        GameObject trail = Make("Trail", rocket.transform, 0, 0, -0.5f);
        trail.SetActive(false);
        Engine.Set(rocket.AddComponent<Bazooka_BulletParticleTrail>(), "particleTrail", trail);
        return rocket;
    }

    void BuildRifleman()
    {
        rifleman = Make("Rifleman", null, 20, 1, 150);
        rifleman.AddComponent<Animator>();
        GameObject rifle = Make("Rifle", rifleman.transform, 0.3f, 0.4f, 0.5f);
        GameObject muzzle = Make("Muzzle", rifle.transform, 0, 0, 1);
        GameObject bullet = Prefab(Make("Bullet", null, 0, 0, 0));
        bullet.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        bullet.AddComponent<Bullet>();
        bullet.GetComponent<Rigidbody>().useGravity = false;

        var aim = rifleman.AddComponent<NPC_Aim>();
        Engine.Set(aim, "machineGunSound", Clip("MachineGun"));
        Engine.Set(aim, "rifleTransform", rifle.transform);
        Engine.Set(aim, "bullet", bullet);
        Engine.Set(aim, "muzzleFlash", muzzle.AddComponent<ParticleSystem>());
        Engine.Set(aim, "forwardTarget", Make("ForwardTarget", rifleman.transform, 0, 0.4f, 10).transform);
        Engine.Set(aim, "bulletOrigin", muzzle.transform);
        var voice = rifleman.AddComponent<NPC_Audio>();
        Engine.Set(voice, "levelStartVoice", Clip("LevelStartVoice"));
        Engine.Set(voice, "nazillaHealthHalfVoice", Clip("NazillaHealthHalfVoice"));
        Engine.Set(voice, "nazillaDefeatedVoice", Clip("NazillaDefeatedVoice"));
        Engine.Set(voice, "nazillaReallyCloseVoice", Clip("NazillaReallyCloseVoice"));
        rifleman.AddComponent<AimIK>();
    }

    void BuildNazilla()
    {
        nazilla = Make("Nazilla", null, 0, 0, 500);
        nazilla.tag = "Enemy";
        nazilla.AddComponent<BoxCollider>().size = new Vector3(40, 60, 40);
        Animator animator = nazilla.AddComponent<Animator>();
        Engine.Set(animator, "defaultState", "Zombie_Walking");
        animator.AddTransition("IsNearTarget", true, "Zombie_Eating");
        animator.AddTransition("IsNearTarget", false, "Zombie_Walking");
        nazilla.AddComponent<Nazilla_Master>();
        nazilla.AddComponent<Nazilla_TakeDamage>();
        nazilla.AddComponent<Nazilla_KeepOnFloor>();
        nazilla.AddComponent<ExploderObject>();
        GameObject head = Make("Head", nazilla.transform, 0, 25, 0);

        Engine.Set(nazilla.GetComponent<Nazilla_ObtainTarget>(), "targets", new[] { player.transform, rifleman.transform });
        var health = nazilla.GetComponent<Nazilla_Health>();
        Engine.Set(health, "healthbar", Make("HealthBar", null, 0, 0, 0).AddComponent<Slider>());
        GameObject fireworks = Make("Fireworks", null, 0, 0, 480);
        fireworks.SetActive(false);
        Engine.Set(health, "fireworks", fireworks);
        Engine.Set(health, "deathYell", Prefab(Make("DeathYell", null, 0, 0, 0)));

        var aim = rifleman.GetComponent<NPC_Aim>();
        Engine.Set(aim, "target", nazilla.transform);
        Engine.Set(aim, "nazillaHead", head.transform);
        Engine.Set(rifleman.GetComponent<NPC_Audio>(), "nazilla", nazilla.transform);
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Prefab(GameObject go)
    {
        Engine.Prefab(go);
        return go;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
