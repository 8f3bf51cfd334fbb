/*
 * Drives the bazooka with key presses on the built level and checks its firing, reloading, ammo
 * display and rocket blast. It reads components, private fields and the lines the engine prints.
 * xUnit builds a new instance for each test, so every test starts after the constructor's E press
 * and a tenth of a second of frames. At that point one rocket is in the clip, three are carried,
 * and a Rocket(Clone) is held under the bazooka. The line counts are cumulative from the start of
 * the test.
 */
using System.Collections.Generic;
using FENDEVEX;
using UnityEngine;
using Xunit;

public class BazookaTests : LevelTest
{
    Bazooka_Master Master => level.bazooka.GetComponent<Bazooka_Master>();
    Bazooka_Ammo Ammo => level.bazooka.GetComponent<Bazooka_Ammo>();
    /// <summary>
    /// This is the first entry of the player's ammo box. The tests change its carried count and
    /// expect the bazooka's reloads to draw on it.
    /// </summary>
    Player_AmmoBox.AmmoTypes RocketAmmo => level.player.GetComponent<Player_AmmoBox>().typesOfAmmunition[0];
    /// <summary>
    /// The null-conditional gives null from a launch until the next reload ends, while no child of
    /// that name is under the bazooka.
    /// </summary>
    GameObject HeldRocket => level.bazooka.transform.FindChild("Rocket(Clone)")?.gameObject;

    public BazookaTests()
    {
        Press(KeyCode.E);
        Engine.Run(0.1f);
    }

    [Fact]
    public void Mouse0LaunchesTheLoadedRocket()
    {
        // The rocket is captured before firing because HeldRocket no longer finds it once it is
        // launched and unparented.
        GameObject rocket = HeldRocket;
        Press(KeyCode.Mouse0);

        Assert.Equal(0, Ammo.currentAmmo);
        Assert.False(Master.BazookaIsLoaded);
        Assert.Equal(1, Count("Bazooka Animator Shoot triggered"));
        // A launched rocket leaves the bazooka, turns its collider on and becomes a dynamic body
        // moving along +z faster than 90.
        Assert.Null(rocket.transform.parent);
        Assert.True(rocket.GetComponent<BoxCollider>().enabled);
        Assert.False(rocket.GetComponent<Rigidbody>().isKinematic);
        Assert.True(rocket.GetComponent<Rigidbody>().velocity.z > 90);
        Assert.Equal(8, rocket.layer);
        Assert.Equal(8, rocket.transform.FindChild("Trail").gameObject.layer);
        Assert.True(rocket.transform.FindChild("Trail").gameObject.activeSelf);

        // Firing empty starts a reload instead.
        Press(KeyCode.Mouse0);
        Assert.True(Master.IsReloading);
        // The Shoot count stays at 1, so the empty press animated no shot.
        Assert.Equal(1, Count("Bazooka Animator Shoot triggered"));
        NoExceptions();
    }

    [Fact]
    public void RTheReloadAnimationLoadsANewRocket()
    {
        Press(KeyCode.Mouse0);
        Press(KeyCode.R);
        Assert.True(Master.IsReloading);
        // At 1.4 s after R the reload is still running and no rocket is held. By 1.6 s it has
        // ended.
        Engine.Run(1.4f);
        Assert.Null(HeldRocket);
        Engine.Run(0.2f);

        Assert.False(Master.IsReloading);
        Assert.True(Master.BazookaIsLoaded);
        // One rocket moves from the box into the clip: carried goes from 3 to 2, and the clip from
        // 0 to 1.
        Assert.Equal(1, Ammo.currentAmmo);
        Assert.Equal(2, RocketAmmo.ammoCurrentCarried);
        Assert.Equal(0, HeldRocket.transform.localPosition.x);
        // The check is to three decimal places, which allows for float rounding.
        Assert.Equal(1, HeldRocket.transform.localPosition.z, 3);

        // The new rocket fires as the first did.
        Engine.Step();
        GameObject rocket = HeldRocket;
        Press(KeyCode.Mouse0);
        Assert.Null(rocket.transform.parent);
        NoExceptions();
    }

    [Fact]
    public void AReloadFillsFromTheBoxOrGivesAllThatIsLeft()
    {
        // With clipSize 4, one rocket in the clip and three carried, the reload moves all three: 1
        // + 3 = 4, and the box is left empty.
        Engine.Set(Ammo, "clipSize", 4);
        Press(KeyCode.R);
        Engine.Run(1.6f);
        Assert.Equal(4, Ammo.currentAmmo);
        Assert.Equal(0, RocketAmmo.ammoCurrentCarried);

        // Without an Animator the reload comes after reloadTime.
        Engine.Set(Ammo, "myAnimator", null);
        // The box now holds 2 and the free space is 10 − 4 = 6, so all of the box goes in: 4 + 2 =
        // 6.
        Engine.Set(Ammo, "clipSize", 10);
        RocketAmmo.ammoCurrentCarried = 2;
        Press(KeyCode.R);
        Engine.Run(1.4f);
        Assert.Equal(4, Ammo.currentAmmo);
        Engine.Run(0.2f);
        Assert.Equal(6, Ammo.currentAmmo);
        Assert.Equal(0, RocketAmmo.ammoCurrentCarried);
    }

    [Fact]
    public void NoReloadWhenFullOrTheBoxIsEmptyOrOneIsRunning()
    {
        // The clip already holds its one rocket, so R starts nothing.
        Press(KeyCode.R);
        Assert.False(Master.IsReloading);

        Press(KeyCode.Mouse0);
        Press(KeyCode.R);
        Press(KeyCode.R);
        Press(KeyCode.Mouse0);
        // A second R and an empty Mouse0 during the running reload start no other, leaving one
        // Reload triggered line.
        Assert.Equal(1, Count("Reload triggered"));

        Engine.Run(2);
        // After the reload ends, the fresh rocket is fired and the box emptied, so R has nothing
        // to load.
        RocketAmmo.ammoCurrentCarried = 0;
        Press(KeyCode.Mouse0);
        Press(KeyCode.R);
        Assert.False(Master.IsReloading);

        RocketAmmo.ammoCurrentCarried = 2;
        // Rockets are back in the box, but the bazooka's ammoName no longer matches them, and no
        // reload starts.
        Engine.Set(Ammo, "ammoName", "Shell");
        Press(KeyCode.R);
        Assert.False(Master.IsReloading);
    }

    [Fact]
    public void TheDisplayShowsBothCounts()
    {
        Assert.Equal("1", Field("InputFieldCurrentAmmo"));
        Assert.Equal("3", Field("InputFieldCarriedAmmo"));

        Press(KeyCode.Mouse0);
        Assert.Equal("0", Field("InputFieldCurrentAmmo"));
        Assert.Equal("3", Field("InputFieldCarriedAmmo"));

        Press(KeyCode.R);
        Engine.Run(1.6f);
        Assert.Equal("1", Field("InputFieldCurrentAmmo"));
        Assert.Equal("2", Field("InputFieldCarriedAmmo"));

        RocketAmmo.ammoCurrentCarried = 7;
        // The carried field is refreshed through the player's ammo-changed event.
        level.player.GetComponent<Player_Master>().CallEventAmmoChanged();
        Assert.Equal("7", Field("InputFieldCarriedAmmo"));
    }

    /// <summary>
    /// Reads the text of a named InputField under CanvasAmmo. A missing child makes FindChild give
    /// null and the next call throw.
    /// </summary>
    string Field(string name)
    {
        return level.bazooka.transform.FindChild("CanvasAmmo").FindChild(name).GetComponent<UnityEngine.UI.InputField>().text;
    }

    [Fact]
    public void TheRocketActsOnItsFirstHitOnlyOnEnemiesInItsBlast()
    {
        // The zombie starts at 150 health, so the 50 asserted later shows 100 damage from the
        // blast.
        Engine.Set(level.zombie.GetComponent<Enemy_TakeDamage>(), "health", 150);
        // The untagged crate has a gravity-free Rigidbody that must not be pushed. Far is tagged
        // Enemy but lies further off, and its health must stay 100.
        GameObject crate = Box("Crate", -8, 1, 40), far = Box("Far", -6, 1, 50, "Enemy");
        crate.AddComponent<Rigidbody>().useGravity = false;
        far.AddComponent<Enemy_TakeDamage>();
        var hits = new List<Transform>();
        GameObject rocket = HeldRocket;
        // Records each transform that the rocket's default hit handler reports.
        rocket.GetComponent<BazookaBullet_Master>().OnHitDefault += (position, hit) => hits.Add(hit);

        Press(KeyCode.Mouse0);
        Engine.Run(0.5f);
        // Only the zombie is reported, from the rocket's first hit.
        Assert.Equal(new[] { level.zombie.transform }, hits);
        Assert.Equal(1, Count("instantiated RocketExplosion(Clone)"));
        Assert.Equal(1, Count("Rocket(Clone) renderer hidden"));
        Assert.False(rocket.transform.FindChild("Trail").gameObject.activeSelf);
        Assert.Equal(50, Field<int>(level.zombie.GetComponent<Enemy_TakeDamage>(), "health"));
        Assert.True(level.zombie.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.Equal(0, crate.GetComponent<Rigidbody>().velocity.z);
        Assert.Equal(100, Field<int>(far.GetComponent<Enemy_TakeDamage>(), "health"));

        // The rocket falls on the ground, and no second hit comes of it.
        Engine.Run(1.8f);
        Assert.Single(hits);
        // The rocket object still exists 2.3 s after launch and is gone by 2.4 s.
        Assert.True(rocket != null);
        Engine.Run(0.1f);
        Assert.True(rocket == null);
        NoExceptions();
    }

    [Fact]
    public void OnlyTheRocketThatHitsActsAndOncePerEnemy()
    {
        // The zombie, with two colliders, stands far off and the rocket flies straight, so that a
        // reloaded rocket is held when the first one hits.
        level.zombie.transform.position = new Vector3(-6, 1, 250);
        // The second collider gives a chance for a second hit. 250 − 100 = 150 shows that the
        // zombie was damaged only once.
        level.zombie.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        Engine.Set(level.zombie.GetComponent<Enemy_TakeDamage>(), "health", 250);
        HeldRocket.GetComponent<Rigidbody>().useGravity = false;
        Press(KeyCode.Mouse0);
        Press(KeyCode.R);
        Engine.Run(2);
        // This is the reloaded rocket, held when the launched one hits. Its renderer must stay on.
        GameObject held = HeldRocket;
        Engine.Run(1);

        Assert.Equal(1, Count("instantiated RocketExplosion(Clone)"));
        Assert.True(held.GetComponent<Renderer>().enabled);
        Assert.Equal(150, Field<int>(level.zombie.GetComponent<Enemy_TakeDamage>(), "health"));
        NoExceptions();
    }

    [Fact]
    public void AResetOrDisablingTheBazookaEndsARunningReload()
    {
        Press(KeyCode.Mouse0);
        Press(KeyCode.R);
        // A reset mid-reload clears IsReloading at once.
        Master.CallEventRequestBazookaReset();
        Assert.False(Master.IsReloading);

        Engine.Run(2);
        Press(KeyCode.Mouse0);
        Press(KeyCode.R);
        // Disabling mid-reload ends it. After re-enabling, R starts a new reload, so no stale
        // reloading state remains.
        level.bazooka.SetActive(false);
        Assert.False(Master.IsReloading);
        level.bazooka.SetActive(true);
        Press(KeyCode.R);
        Assert.True(Master.IsReloading);
        NoExceptions();
    }
}
