/*
 * Checks the rifleman's fire, aim and voice lines against Nazilla by running frames and counting
 * printed lines. His bullets cost Nazilla 25 each, and the voices follow timers and Nazilla's
 * health events.
 */
using RootMotion.FinalIK;
using UnityEngine;
using WeekendDrive;
using Xunit;

public class RiflemanTests : LevelTest
{
    [Fact]
    public void TheRiflemanShootsNazillaAndHisBulletsHurtIt()
    {
        Engine.Run(2);
        Assert.True(Count("played MachineGun") >= 1);
        // Every MachineGun sound matches one muzzle effect and one bullet.
        Assert.Equal(Count("played MachineGun"), Count("Muzzle particles played"));
        Assert.Equal(Count("played MachineGun"), Count("instantiated Bullet(Clone)"));
        int hits = Count("destroyed Bullet(Clone)");
        Assert.True(hits >= 1);
        Assert.Equal(10000 - 25 * hits, Field<int>(level.nazilla.GetComponent<Nazilla_Health>(), "health"));
        NoExceptions();
    }

    [Fact]
    public void HeFiresOnlyAtAnActiveTargetWithin400InSight()
    {
        // In three 2 s phases Nazilla is inactive, then active but far off, then behind a wall. No
        // phase brings a shot.
        level.nazilla.GetComponent<Nazilla_Pursue>().enabled = false;
        level.nazilla.SetActive(false);
        Engine.Run(2);
        level.nazilla.SetActive(true);
        level.nazilla.transform.position = new Vector3(20, 0, 560);
        Engine.Run(2);
        level.nazilla.transform.position = new Vector3(20, 0, 400);
        Box("Wall", 20, 1.4f, 200).GetComponent<BoxCollider>().size = new Vector3(10, 10, 1);
        Engine.Run(2);
        Assert.Equal(0, Count("played MachineGun"));
    }

    [Fact]
    public void WithoutATargetTheRifleAimsForward()
    {
        // With no target set, the aim solver is given ForwardTarget.
        Engine.Set(level.rifleman.GetComponent<NPC_Aim>(), "target", null);
        Engine.Run(0.1f);
        Assert.Equal("ForwardTarget", level.rifleman.GetComponent<AimIK>().solver.target.name);
    }

    [Fact]
    public void TheRiflemanWarnsNotBefore30SecondsAndThenEvery40()
    {
        Assert.Equal(1, Count("played LevelStartVoice"));
        level.nazilla.GetComponent<Nazilla_Pursue>().enabled = false;
        level.nazilla.transform.position = new Vector3(20, 0, 190);
        // The first warning comes between 29.9 s and 30.1 s, and the next one 40 s after it.
        Engine.Run(29.9f);
        Assert.Equal(0, Count("played NazillaReallyCloseVoice"));
        Engine.Run(0.2f);
        Assert.Equal(1, Count("played NazillaReallyCloseVoice"));
        Engine.Run(39.9f);
        Assert.Equal(1, Count("played NazillaReallyCloseVoice"));
        Engine.Run(0.2f);
        Assert.Equal(2, Count("played NazillaReallyCloseVoice"));
    }

    [Fact]
    public void HeSpeaksWhenNazillaWeakensAndDies()
    {
        Engine.Step();
        var damage = level.nazilla.GetComponent<Nazilla_TakeDamage>();
        // 6000 damage crosses half health for the first voice. 4000 more reaches zero for the
        // second, and the start voice is not repeated.
        damage.ProcessDamage(6000);
        Assert.Equal(1, Count("played NazillaHealthHalfVoice"));
        damage.ProcessDamage(4000);
        Assert.Equal(1, Count("played NazillaDefeatedVoice"));
        Assert.Equal(1, Count("played LevelStartVoice"));
    }
}
