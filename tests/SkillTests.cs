/*
 * Plays the level through text commands and checks the dragon's skills by what appears in the
 * scene, by the printed sound lines and by component state. Each test gets a freshly loaded level
 * from Play's constructor. Do sends commands and returns the printed output so sounds can be
 * searched, and Find, All and Gone read objects back. Waits add up within a test, so each
 * assertion depends on every earlier command. Aim turns a world x into a mouse command.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : Play
{
    [Fact]
    public void DragonNeckAndPointerFollowTheMouse()
    {
        // mouse 1050 500 is Aim(10): 800 + 10 × 25 = 1050. After 0.1 s the dragon and neck are
        // still moving, so only ranges are checked, while the pointer already sits at x 10.
        Do("mouse 1050 500", "wait 0.1");
        Assert.InRange(X("Dragon"), 3, 5);
        Assert.InRange(X("Neck"), 1, 2);
        Assert.Equal(10, X("Pointer"), 2);

        // Three seconds later the dragon has reached the pointer's x, and the look output must
        // report the hidden cursor.
        var seen = Do("wait 3", "look");
        Assert.Equal(10, X("Dragon"), 1);
        Assert.InRange(X("Neck"), 9, 10);
        Assert.Contains("system cursor hidden", seen);
    }

    [Fact]
    public void FireballBurnsASoldier()
    {
        // Seven seconds gives a soldier time to appear; the test uses whichever clone Find
        // returns.
        Do("wait 7");
        var soldier = Find("EnemySoldier(Clone)");
        var enemy = soldier.GetComponent<EnemyScript>();
        // The pointer is held 2.6 units right of the soldier for 1.5 s before the click. One
        // fireball and an open jaw must follow within 0.1 s.
        var heard = Do(Aim(soldier.transform.position.x + 2.6f), "wait 1.5", "click", "wait 0.1");
        Assert.True(Dragon.animator.GetBool("JawOpen"));
        Assert.Single(All("Fireball(Clone)"));

        // Output is appended so sounds from the click and from the hit are searched together.
        heard += Do("wait 1.1");
        Assert.Contains("sound Fire", heard);
        Assert.Contains("sound Scream", heard);
        var attack = Find("FireAttack(Clone)");
        Assert.InRange(attack.transform.position.y, 3.5f, 4.5f);
        // One hit leaves Health at exactly 0, starts the Death animation and lowers the sprite's
        // alpha.
        Assert.Equal(0, enemy.Health);
        Assert.True(enemy.animator.GetBool("Death"));
        Assert.True(soldier.GetComponent<SpriteRenderer>().color.a < 1);

        // Half a second on, the attack no longer collides or draws but still exists; one more
        // second removes it and the soldier.
        Do("wait 0.5");
        Assert.False(attack.GetComponent<BoxCollider2D>().enabled);
        Assert.False(attack.GetComponent<SpriteRenderer>().enabled);
        Do("wait 1");
        Assert.True(Gone(soldier));
        Assert.True(Gone(attack));
    }

    [Fact]
    public void IceBarrierStopsSoldiersUntilItBreaks()
    {
        // Aim(-14) is mouse 450 500. A 0.1 s tap of W must play the ice sound and drop one icicle.
        var heard = Do(Aim(-14), "wait 1", "press W", "wait 0.1", "release W");
        Assert.Contains("sound Ice", heard);
        Assert.Single(All("Icicle(Clone)"));

        // A second barrier, on the right, while the first icicle still falls.
        Do(Aim(14), "wait 0.7", "press W", "wait 0.04", "release W");
        // By now both icicles have landed. Find returns the left barrier, at about x -14.42,
        // showing stage Barrier3.
        Do("wait 1.6");
        var barrier = Find("Barrier(Clone)");
        var stage = Find("BarrierSprite").GetComponent<SpriteRenderer>();
        Assert.Empty(All("Icicle(Clone)"));
        Assert.Equal(-14.42f, barrier.transform.position.x, 1);
        Assert.Equal("Barrier3", stage.sprite.name);

        // After 8.5 more seconds a soldier has stopped at the barrier and struck it. The stage
        // follows health h as Barrier(8 − h), so health 3 shows Barrier5. The stopped x must not
        // change while the barrier stands.
        heard = Do("wait 8.5");
        var soldier = Find("EnemySoldier(Clone)").GetComponent<EnemyScript>();
        var stopped = soldier.transform.position.x;
        Assert.True(soldier.BarrierInRange);
        Assert.Contains("sound SwordAttack", heard);
        Assert.Contains("sound Ice Breaking", heard);
        var health = barrier.GetComponent<BarrierScript>().health;
        Assert.InRange(health, 1, 4);
        Assert.Equal("Barrier" + (8 - health), stage.sprite.name);
        Assert.True(Find("BarrierParticles").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(stopped, soldier.transform.position.x);

        // Five seconds on, the left barrier has broken, one barrier is still found, and the
        // soldier has walked past where it stopped.
        Do("wait 5");
        Assert.True(Gone(barrier));
        Assert.Single(All("Barrier(Clone)"));
        Assert.False(soldier.BarrierInRange);
        Assert.True(soldier.transform.position.x > stopped);
    }

    [Fact]
    public void LightningStormStrikesWhileQIsHeld()
    {
        // At ten seconds Q is pressed with the pointer at x -14. The jaw opens and the storm cloud
        // appears at y 28.
        var heard = Do(Aim(-14), "wait 10", "press Q", "wait 0.1");
        Assert.Contains("sound Lightning", heard);
        Assert.True(Dragon.animator.GetBool("JawOpen"));
        var cloud = Find("StormCloud(Clone)");
        Assert.Equal(28, cloud.transform.position.y, 2);

        // The dragon and neck stay while the pointer moves away.
        Do(Aim(10), "wait 0.48");
        // While Q is held, the dragon stays at -14 even with the pointer at x 10, and no bolt has
        // struck after 0.48 s.
        Assert.Equal(-14, X("Dragon"), 1);
        Assert.Empty(All("Lightning(Clone)"));

        // Fifty frames of 0.02 s cover one second. The set counts a bolt seen on several frames
        // only once. Camera shake and an enemy drawn with zero green are latched with OR, because
        // either may last only a frame.
        var bolts = new System.Collections.Generic.HashSet<GameObject>();
        bool shaken = false, flashed = false;
        for (int frame = 0; frame < 50; frame++)
        {
            heard += Do("wait 0.02");
            bolts.UnionWith(All("Lightning(Clone)"));
            shaken |= Find("Main Camera").transform.localPosition.x != 0;
            flashed |= Engine.Objects.Any(g => g.GetComponent<EnemyScript>() != null && g.GetComponent<SpriteRenderer>().color.g == 0);
        }
        // Exactly five distinct bolts in that second, each at y 15, and their attack objects at y
        // 2.
        Assert.Equal(5, bolts.Count);
        Assert.All(bolts, b => Assert.Equal(15, b.transform.position.y, 2));
        Assert.All(All("LightningAttack(Clone)"), a => Assert.Equal(2, a.transform.position.y, 2));
        Assert.True(shaken);
        Assert.Contains("sound Scream", heard);
        Assert.True(flashed);
        Assert.Contains(Engine.Objects.Select(g => g.GetComponent<EnemyScript>()), e => e != null && e.Health is 3 or 1 or -1);

        // Releasing Q closes the jaw, removes the cloud and lets the dragon move off -14; two
        // seconds later the camera is back at x 0.
        Do("release Q", "wait 0.1");
        Assert.False(Dragon.animator.GetBool("JawOpen"));
        Assert.True(Gone(cloud));
        Assert.True(X("Dragon") > -13);
        Do("wait 2");
        Assert.Equal(0, Find("Main Camera").transform.localPosition.x);
    }

    [Fact]
    public void PoisonGasDrainsTheChargeAndHurtsSlowly()
    {
        // One second of E plays the poison sound fifty times and leaves the charge at 50.
        var heard = Do(Aim(-14), "wait 10", "press E", "wait 1");
        Assert.Contains("sound Poison x50", heard);
        Assert.Equal(50, Dragon.poisonGasCharge, 0);

        var soldier = Find("EnemySoldier(Clone)").GetComponent<EnemyScript>();
        int frames = 0;
        // Steps in 0.02 s frames until the soldier's green channel reads 255; the cough must have
        // been heard by then.
        while (soldier.GetComponent<SpriteRenderer>().color.g != 255)
        {
            heard += Do("wait 0.02");
            frames++;
        }
        Assert.Contains("sound Poison Cough", heard);
        // Health read at that moment must hold for 0.66 s and drop by 0.72 s, which places the
        // first damage tick between those times.
        var health = soldier.Health;
        Do("wait 0.66");
        Assert.Equal(health, soldier.Health);
        Do("wait 0.06");
        Assert.True(soldier.Health < health);

        // The cloud drifts within 0.7 s and fades 1.8 s later; after E is released it is gone
        // within 1.5 s.
        var cloud = Find("PoisonCloud(Clone)");
        var x = cloud.transform.position.x;
        Do("wait 0.7");
        Assert.NotEqual(x, cloud.transform.position.x);
        Do("wait 1.8");
        Assert.True(cloud.GetComponent<SpriteRenderer>().color.a < 1);
        Do("release E", "wait 1.5");
        Assert.True(Gone(cloud));
    }

    [Fact]
    public void ElementLookFollowsTheLastSkill()
    {
        var eyes = Find("DragonEyes").GetComponent<SpriteRenderer>();
        var head = Find("DragonHead").GetComponent<SpriteRenderer>();
        var effect = Find("DragonEffect").GetComponent<Animator>();
        // Each element is checked by its eyes and head sprite prefixes and the effect animator's
        // number: Fire 0, Lightning 1, Ice 2, Poison 3.
        void Shows(string element, int number)
        {
            Assert.Equal(element + "Eyes", eyes.sprite.name);
            Assert.Equal(element + "Head", head.sprite.name);
            Assert.Equal(number, effect.GetInteger("DragonElement"));
        }

        Do("click", "wait 0.1");
        Shows("Fire", 0);
        Do("press Q", "wait 0.1", "release Q", "wait 0.1");
        Shows("Lightning", 1);
        Do("press W", "wait 0.1", "release W");
        Shows("Ice", 2);
        // After poison the afro clone sits at the dragon's x and at y 39.5; the next fireball
        // returns the look to Fire and removes it.
        Do("press E", "wait 0.5", "release E", Aim(10), "wait 1");
        Shows("Poison", 3);
        var afro = Assert.Single(All("PoisonAfro(Clone)"));
        Assert.Equal(X("Dragon"), afro.transform.position.x, 2);
        Assert.Equal(39.5f, afro.transform.position.y, 2);

        Do("click", "wait 0.1");
        Shows("Fire", 0);
        Assert.Empty(All("PoisonAfro(Clone)"));
    }

    [Fact]
    public void UltimateWaitsForStageTimeThenClearsTheLevel()
    {
        // R is pressed at 19.9 s and draws no roar and no ultimate; the next press, at 20.04 s, is
        // accepted.
        var heard = Do("wait 19.9", "press R", "wait 0.04", "release R");
        Assert.DoesNotContain("Roar", heard);
        Assert.Empty(All("Ultimate(Clone)"));

        heard = Do("wait 0.1", "press R", "wait 0.1", "release R");
        Assert.Contains("sound Roar", heard);
        var ultimate = Find("Ultimate(Clone)");
        var scale = ultimate.transform.localScale.x;
        // Enemies are captured now, so the later checks cover these same objects after some are
        // removed.
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Do("wait 0.5");
        Assert.True(ultimate.transform.localScale.x > scale);
        Assert.True(ultimate.GetComponent<SpriteRenderer>().color.a < 1);

        Do("wait 0.5");
        Assert.NotEmpty(enemies);
        // One second after the roar, each captured enemy is gone or playing RegularDeath, and no
        // spawner is left. The completion panel appears only after two more seconds.
        Assert.All(enemies, e => Assert.True(Gone(e) || e.GetComponent<Animator>().GetBool("RegularDeath")));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Spawner"));
        Assert.Null(Find("LevelCompletePanel"));
        Do("wait 2");
        Assert.NotNull(Find("LevelCompletePanel"));
    }

    [Fact]
    public void ClicksFasterThanFireRateMakeNoFireball()
    {
        // The second click, 0.1 s after the first, makes no fireball and no sound. Splitting on
        // "sound Fire" and skipping the first piece leaves one piece per occurrence. A click 0.6 s
        // after the first fires again.
        var heard = Do("click", "wait 0.1", "click", "wait 0.1");
        Assert.Single(All("Fireball(Clone)"));
        Assert.Single(heard.Split("sound Fire").Skip(1));
        Do("wait 0.4", "click", "wait 0.02");
        Assert.Equal(2, All("Fireball(Clone)").Length);
    }

    [Fact]
    public void IceBarrierNeedsLevelTwoNoStandingBarrierAndTheGround()
    {
        // At level 1, W makes no icicle at all.
        Dragon.Level = 1;
        Do("press W", "wait 0.1", "release W");
        Assert.Empty(All("Icicle(Clone)"));

        // Above the egg the icicle just vanishes.
        Dragon.Level = 3;
        Do("press W", "wait 0.1", "release W");
        Assert.Single(All("Icicle(Clone)"));
        Do("wait 1.5");
        Assert.Empty(All("Icicle(Clone)"));
        Assert.Empty(All("Barrier(Clone)"));

        // With the pointer at -10, the first W drops an icicle that lands as a barrier during the
        // 1.5 s hold. A second W while that barrier stands makes no new icicle.
        Do(Aim(-10), "wait 1", "press W", "wait 1.5", "release W", "press W", "wait 0.1", "release W");
        Assert.Single(All("Barrier(Clone)"));
        Assert.Empty(All("Icicle(Clone)"));
    }

    [Fact]
    public void StormCloudBlocksTheOtherSkills()
    {
        // While the storm is active, a click and W, E and R in the same frame produce nothing, and
        // the element stays Lightning.
        Do("wait 20", "press Q", "wait 0.1");
        var heard = Do("click", "press W", "press E", "press R", "wait 0.5");
        Assert.Empty(All("Fireball(Clone)"));
        Assert.Empty(All("Icicle(Clone)"));
        Assert.Empty(All("PoisonGas(Clone)"));
        Assert.Empty(All("Ultimate(Clone)"));
        Assert.DoesNotContain("Roar", heard);
        Assert.Equal("Lightning", Dragon.ElementType);
    }

    [Fact]
    public void PoisonChargeRefillsFourSecondsAfterTheGasStops()
    {
        // Holding E for 2.2 s empties the charge; while E stays held, no more gas comes.
        Do("press E", "wait 2.2");
        Assert.True(Dragon.poisonGasCharge <= 0);

        // E is still held: no charge, no gas.
        var heard = Do("wait 1.6");
        Assert.DoesNotContain("sound Poison", heard);
        Assert.Empty(All("PoisonGas(Clone)"));
        // The charge is still empty 5.9 s after E was pressed and above 90 by 6.2 s, so the refill
        // falls in that window with E still held.
        Do("wait 2.1");
        Assert.True(Dragon.poisonGasCharge <= 0);
        Do("wait 0.3");
        Assert.True(Dragon.poisonGasCharge > 90);
    }
}
