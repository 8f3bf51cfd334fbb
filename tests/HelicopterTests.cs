/*
 * Checks the helicopter's missiles, gun, exit and destruction through key presses, printed lines
 * and component fields. Each test begins with the player inside, so an E press exits. The bullets
 * that the rifleman fires meanwhile also hurt Nazilla, so the health checks account for them.
 */
using FENDEVEX;
using UnityEngine;
using WeekendDrive;
using Xunit;

public class HelicopterTests : LevelTest
{
    Helicopter_Master Master => level.helicopter.GetComponent<Helicopter_Master>();

    [Fact]
    public void HoldingMouse0LaunchesAPairOnceASecondOnlyFromInside()
    {
        // Holding for 1.5 s launches a pair at the first frame and another one second later: two
        // launch sounds and four missiles.
        Press(KeyCode.Mouse0, 1.5f);
        Assert.Equal(4, Count("instantiated Missile(Clone)"));
        Assert.Equal(2, Count("played MissileLaunch"));

        Press(KeyCode.E);
        // After E the player is out, and holding Mouse0 for 2 s adds no missile.
        Press(KeyCode.Mouse0, 2);
        Assert.Equal(4, Count("instantiated Missile(Clone)"));
        NoExceptions();
    }

    [Fact]
    public void MissilesHitNazillaAndDamageIt()
    {
        Press(KeyCode.Mouse0);
        Engine.Run(2);
        Assert.Equal(2, Count("destroyed Missile(Clone)"));
        Assert.Equal(2, Count("instantiated ExplosionField(Clone)"));
        // Each missile costs 300 and each rifleman bullet that hit costs 25, counted from the
        // destroyed Bullet lines of the same two seconds.
        Assert.Equal(10000 - 2 * 300 - Count("destroyed Bullet(Clone)") * 25, Field<int>(level.nazilla.GetComponent<Nazilla_Health>(), "health"));
        NoExceptions();
    }

    [Fact]
    public void BlastReachesOnlyEnemiesWithinRadiusOnItsLayers()
    {
        // A broad wall at z 100 lies in front of four boxes near z 105, each with an enemy damage
        // component.
        Box("Wall", 0, 10, 100).GetComponent<BoxCollider>().size = new Vector3(100, 100, 2);
        GameObject hit = Box("Hit", 1, 10, 105, "Enemy"), otherLayer = Box("OtherLayer", -1, 10, 105, "Enemy");
        GameObject untagged = Box("Untagged", 0, 12, 105), far = Box("Far", 0, 10, 115, "Enemy");
        otherLayer.layer = 8;
        foreach (GameObject box in new[] { hit, otherLayer, untagged, far })
        {
            box.AddComponent<Enemy_TakeDamage>();
        }
        Press(KeyCode.Mouse0);
        Engine.Run(0.5f);

        Assert.Equal(2, Count("destroyed Missile(Clone)"));
        // Only the box on the default layer, tagged Enemy and near the blast is destroyed.
        // OtherLayer is on 8, Untagged lacks the tag, and Far sits 10 units deeper.
        Assert.True(hit == null);
        Assert.True(otherLayer != null && untagged != null && far != null);
    }

    [Fact]
    public void AMissileThatHitsNothingIsGoneAfter20Seconds()
    {
        level.nazilla.SetActive(false);
        // With Nazilla inactive and the helicopter 3000 up, the missiles meet nothing.
        level.helicopter.transform.position = new Vector3(0, 3000, 0);
        Press(KeyCode.Mouse0);
        Engine.Run(19.9f);
        Assert.Equal(0, Count("destroyed Missile(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(2, Count("destroyed Missile(Clone)"));
    }

    [Fact]
    public void HoldingMouse1FiresTheGunTwiceASecondOnlyFromInside()
    {
        int shots = 0;
        Master.EventFireGun += () => shots++;
        Press(KeyCode.Mouse1, 1.1f);
        // Three shots in 1.1 s means one at the first frame and then one every half second.
        Assert.Equal(3, shots);

        Press(KeyCode.E);
        Press(KeyCode.Mouse1, 1);
        Assert.Equal(3, shots);
    }

    [Fact]
    public void ExitPutsThePlayerOnFootAtTheExitPoint()
    {
        Engine.Step();
        Press(KeyCode.E);

        Assert.True(level.player.activeSelf);
        Assert.Null(level.player.transform.parent);
        // The exit point is x −6, y 1.
        Assert.Equal(-6, level.player.transform.position.x, 3);
        Assert.Equal(1, level.player.transform.position.y, 3);
        Assert.False(Master.playerInHelicopter);
        Assert.False(Master.helicopterCamera.activeSelf);
        Assert.False(Master.helicopterController.enabled);
        Assert.Equal(0, Master.helicopterController.EngineForce);
        Assert.False(Master.heliControlPanel.enabled);
        Assert.Equal(1, Count("Player camera shake cancelled"));

        level.player.transform.position = new Vector3(50, 0, 50);
        // On foot, E does not move the player and cancels no second shake.
        Press(KeyCode.E);
        Assert.Equal(50, level.player.transform.position.x);
        Assert.Equal(1, Count("Player camera shake cancelled"));
        NoExceptions();
    }

    [Fact]
    public void DamageDestroysTheHelicopterOnlyAtZeroAndExplodesItWithThePlayerOut()
    {
        Engine.Step();
        var damage = level.helicopter.GetComponent<Helicopter_TakeDamage>();
        // 299 damage leaves the helicopter standing. One more point reaches zero and destroys it.
        damage.ApplyDamage(299);
        Engine.Run(0.5f);
        Assert.True(Master.playerInHelicopter);
        Assert.Equal(0, Count("Helicopter explodes"));

        damage.ApplyDamage(1);
        Assert.False(Master.playerInHelicopter);
        // The explosion comes between 0.08 s and 0.12 s after the destruction.
        Engine.Run(0.08f);
        Assert.Equal(0, Count("Helicopter explodes"));
        Engine.Run(0.04f);
        Assert.Equal(1, Count("Helicopter explodes"));

        // A second destroy leaves the player where he went; back inside, the helicopter holds.
        level.player.transform.position = new Vector3(50, 0, 50);
        damage.ApplyDamage(10);
        // A further destroy, with the player marked inside again, neither moves him nor explodes a
        // second time.
        Master.playerInHelicopter = true;
        Engine.Run(0.2f);
        Assert.Equal(50, level.player.transform.position.x);
        Assert.Equal(1, Count("Helicopter explodes"));
        NoExceptions();
    }

    [Fact]
    public void ACollisionWithNazillaDestroysTheHelicopterAtOnce()
    {
        // Moving Nazilla to z 20 makes it collide within 0.2 s, which destroys the helicopter with
        // no damage call.
        level.nazilla.transform.position = new Vector3(0, 0, 20);
        Engine.Run(0.2f);
        Assert.False(Master.playerInHelicopter);
        Assert.Equal(1, Count("Helicopter explodes"));
        NoExceptions();
    }
}
