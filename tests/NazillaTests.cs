/*
 * Checks Nazilla's targeting, pursuit, gobbling, health and floor correction, and the game
 * manager's end events. Each check runs frames while listening to events. Nazilla_Health's events
 * are static, so those handlers are removed in a finally block to keep them out of later tests.
 */
using System.Collections.Generic;
using FENDEVEX;
using UnityEngine;
using WeekendDrive;
using Xunit;

public class NazillaTests : LevelTest
{
    Nazilla_Master Master => level.nazilla.GetComponent<Nazilla_Master>();

    /// <summary>
    /// Subscribes only for the run and returns the last target announced. The result is null if
    /// none was announced or the last one was null.
    /// </summary>
    Transform LastAcquired(float seconds)
    {
        Transform last = null;
        Nazilla_Master.TargetAcquired note = target => last = target;
        Master.OnTargetAcquired += note;
        Engine.Run(seconds);
        Master.OnTargetAcquired -= note;
        return last;
    }

    [Fact]
    public void TheClosestLiveTargetWithin2000IsAcquired()
    {
        Assert.Same(level.rifleman.transform, LastAcquired(0.6f));

        Object.Destroy(level.rifleman);
        Assert.Same(level.player.transform, LastAcquired(0.6f));

        level.helicopter.transform.position = new Vector3(0, 10, 2600);
        // The player rides inside the helicopter, so moving it to z 2600 takes him beyond 2000 as
        // well.
        Assert.Null(LastAcquired(0.6f));
        NoExceptions();
    }

    [Fact]
    public void NazillaPursuesItsTargetAndTellsWhenItIsNear()
    {
        var near = new List<bool>();
        Master.OnNearTarget += near.Add;
        Engine.Run(1);
        Assert.True(Vector3.Distance(level.nazilla.transform.position, level.rifleman.transform.position) < 341);

        // Placed beside the rifleman, Nazilla enters Zombie_Eating. Moving the rifleman away then
        // gives a near, then a not-near notice.
        level.nazilla.transform.position = new Vector3(20, 0, 170);
        Engine.Run(0.1f);
        Assert.True(level.nazilla.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Zombie_Eating"));

        level.rifleman.transform.position = new Vector3(20, 1, 300);
        Engine.Run(0.1f);
        Assert.Equal(new[] { true, false }, near);
        Assert.True(level.nazilla.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Zombie_Walking"));
    }

    [Fact]
    public void AGobbleDestroysAFriendAfterFourSeconds()
    {
        int friends = 0;
        Master.OnFriendlyAIGobbled += () => friends++;
        level.nazilla.transform.position = new Vector3(20, 0, 170);
        // The rifleman survives 3.9 s and is gone by 4.2 s, with one gobble event.
        Engine.Run(3.9f);
        Assert.True(level.rifleman != null);
        Engine.Run(0.3f);
        Assert.True(level.rifleman == null);
        Assert.Equal(1, friends);
        NoExceptions();
    }

    [Theory]
    [InlineData(35f, 183f, false)]      // within the pursuit's reach, but beyond the attack's 30
    [InlineData(25f, 170f, true)]       // near enough, but the Animator never reaches Zombie_Eating
    public void AGobbleNeedsTheEatingStateAndThirtyUnits(float reach, float z, bool neverEats)
    {
        Engine.Set(level.nazilla.GetComponent<Nazilla_Pursue>(), "reach", reach);
        if (neverEats)
        {
            Engine.Set(level.nazilla.GetComponent<Animator>(), "transitions", new List<(string, object, string)>());
        }
        level.nazilla.transform.position = new Vector3(20, 0, z);
        // 8.5 s is over twice the four-second gobble, so a live rifleman shows that no gobble
        // began.
        Engine.Run(8.5f);
        Assert.True(level.rifleman != null);
        NoExceptions();
    }

    [Fact]
    public void HealthFollowsDamageUntilNazillaDies()
    {
        int weak = 0, dead = 0;
        Nazilla_Health.HealthHalf onWeak = () => weak++;
        Nazilla_Health.HealthZero onDead = () => dead++;
        Nazilla_Health.nazillaWeakEvent += onWeak;
        Nazilla_Health.nazillaDeadEvent += onDead;
        try
        {
            Engine.Step();
            var damage = level.nazilla.GetComponent<Nazilla_TakeDamage>();
            // 5000 of the 10000 leaves exactly half, which is not yet weak. The next point is.
            damage.ProcessDamage(5000);
            Assert.Equal(0, weak);
            Assert.Contains(lines, l => l.EndsWith("HealthBar = 5000"));

            damage.ProcessDamage(1);
            Assert.Equal(1, weak);
            Assert.Equal(0, dead);

            // 5001 + 4999 reaches zero. The extra point after that raises neither event again.
            damage.ProcessDamage(4999);
            damage.ProcessDamage(1);
            Assert.Equal(1, weak);
            Assert.Equal(1, dead);
            Assert.True(GameObject.Find("Fireworks").activeSelf);
            Assert.Equal(1, Count("instantiated DeathYell(Clone)"));
            Assert.Equal(1, Count("Nazilla explodes"));
            // Nazilla still exists 0.9 s after dying and is gone by 1.1 s.
            Engine.Run(0.9f);
            Assert.True(level.nazilla != null);
            Engine.Run(0.2f);
            Assert.True(level.nazilla == null);
        }
        finally
        {
            Nazilla_Health.nazillaWeakEvent -= onWeak;
            Nazilla_Health.nazillaDeadEvent -= onDead;
        }
    }

    [Fact]
    public void NazillaAboveOneIsPutBackOnTheFloor()
    {
        // With pursuit off, only the floor correction moves Nazilla: at y 1 it stays, and at y 5
        // it drops to 0 with z unchanged.
        level.nazilla.GetComponent<Nazilla_Pursue>().enabled = false;
        level.nazilla.transform.position = new Vector3(0, 1, 500);
        Engine.Run(1.1f);
        Assert.Equal(1, level.nazilla.transform.position.y);

        level.nazilla.transform.position = new Vector3(0, 5, 500);
        Engine.Run(1.1f);
        Assert.Equal(0, level.nazilla.transform.position.y);
        Assert.Equal(500, level.nazilla.transform.position.z);
    }

    [Fact]
    public void TheGameManagerRaisesGameOverAndVictory()
    {
        var gameManager = level.gameManager.GetComponent<GameManager_Master>();
        int gameOver = 0, victory = 0;
        gameManager.OnGameOver += () => gameOver++;
        gameManager.OnVictory += () => victory++;
        Assert.Same(level.player, GameManager_TagReferences._player);

        // With the rifleman gone and the player on foot at the exit point, Nazilla placed near him
        // brings game over within 5 s.
        Object.Destroy(level.rifleman);
        Press(KeyCode.E);
        level.nazilla.transform.position = new Vector3(-6, 0, 20);
        Engine.Run(5);
        Assert.Equal(1, gameOver);

        // 10000 damage at once gives victory.
        level.nazilla.GetComponent<Nazilla_TakeDamage>().ProcessDamage(10000);
        Assert.Equal(1, victory);
        NoExceptions();
    }
}
