/*
 * Plays the level through scripted steps from the Play base: waits, key presses and releases,
 * clicks and aiming. It checks how each enemy kind moves, attacks and dies, how the spawners time
 * their enemies, and how the egg takes hits. Enemies are fetched by their clone names, so each
 * test waits until the level has spawned the one it needs. Longer checks advance time in
 * 0.02-second waits in a loop, append the text each Do returns (such as "sound ..." and "scene
 * ..." lines) and record objects as they first appear, then assert on what was gathered.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EnemyTests : Play
{
    /// <summary>
    /// Looks the clone up by name with Find and takes its EnemyScript. The digger test casts the
    /// result to EnemyDiggingScript.
    /// </summary>
    static EnemyScript Enemy(string name) => Find(name + "(Clone)").GetComponent<EnemyScript>();

    [Fact]
    public void SoldierWalksToTheEggStopsAndAttacks()
    {
        Do("wait 6.1");
        var soldier = Enemy("EnemySoldier");
        var x = soldier.transform.position.x;
        // A localScale.x of 1 is the unflipped side. One second later x has grown by 1, so the
        // soldier walks right at one unit a second, compared to one decimal place.
        Assert.Equal(1, soldier.transform.localScale.x);
        Do("wait 1");
        Assert.Equal(x + 1, soldier.transform.position.x, 1);

        // Its own attacks are the ones made exactly at its place.
        float contact = 0;
        var attacks = new List<float>();
        var seen = new HashSet<GameObject>();
        string heard = "";
        // Samples every 0.02 s up to 25.5 s. contact keeps the first time EggInRange is true.
        // seen.Add is false for an attack already counted, so each attack clone is timed once, at
        // the step where it first appears.
        while (Time.time < 25.5f)
        {
            heard += Do("wait 0.02");
            if (contact == 0 && soldier.EggInRange) contact = Time.time;
            attacks.AddRange(All("EnemyAttack(Clone)").Where(a => seen.Add(a) && a.transform.position.x == soldier.transform.position.x).Select(a => Time.time));
        }
        // The soldier has stopped at about x = -3, within 0.02 either side, and exactly two of its
        // attacks fall before 25.5 s.
        Assert.InRange(soldier.transform.position.x, -3.02f, -2.98f);
        Assert.True(soldier.animator.GetBool("Attacking"));
        Assert.Contains("sound SwordAttack", heard);
        Assert.Equal(2, attacks.Count);
        // For example, with contact at 20.0 and AttackWait 1.5, the first attack must read 21.5
        // when both are rounded to one decimal. The second follows AttackDelay later.
        Assert.Equal(contact + soldier.AttackWait, attacks[0], 1);
        Assert.Equal(soldier.AttackDelay, attacks[1] - attacks[0], 1);
    }

    [Fact]
    public void EachDeathKindSetsItsOwnFlag()
    {
        // Holding Q brings a lightning death, and the body is gone 1.5 s later. Holding E on the
        // shield soldier sets RegularDeath but not Death, the flag a fatal shot sets in the shield
        // test.
        Do(Aim(-16), "wait 8");
        var soldier = Enemy("EnemySoldier");
        Do("press Q", "wait 2.5", "release Q");
        Assert.True(soldier.animator.GetBool("LightningDeath"));
        Do("wait 1.5");
        Assert.True(Gone(soldier.gameObject));

        var shield = Enemy("EnemyShieldSoldier");
        Do(Aim(14.42f), "wait 1", "press E", "wait 2", "release E", "wait 4");
        Assert.True(shield.animator.GetBool("RegularDeath"));
        Assert.False(shield.animator.GetBool("Death"));
    }

    [Fact]
    public void ShieldSoldierBlocksFireFromAboveAndOnlyIdlesWhenItAttacks()
    {
        // A barrier stops it on its way in from the right.
        Do(Aim(10.42f), "wait 1", "press W", "wait 0.1", "release W", "wait 19.1");
        var shield = Enemy("EnemyShieldSoldier");
        // Having come from the right, it faces left, which shows as localScale.x of -1, and it
        // stands idle against the barrier.
        Assert.True(shield.FaceLeft);
        Assert.Equal(-1, shield.transform.localScale.x);
        Assert.True(shield.BarrierInRange);
        Assert.True(shield.animator.GetBool("Idle"));

        // A shot aimed straight at it is blocked: the metal sound plays and Health stays 5.
        var heard = Do(Aim(shield.transform.position.x), "wait 1", "click", "wait 1.3");
        Assert.Contains("sound Dull Metal", heard);
        Assert.Equal(5, shield.Health);

        // A shot aimed 2.2 units to its right, on the side it faces away from, kills it with a
        // scream and sets Death.
        heard = Do(Aim(shield.transform.position.x + 2.2f), "wait 1", "click", "wait 1.5");
        Assert.Contains("sound Scream", heard);
        Assert.True(shield.animator.GetBool("Death"));
    }

    [Fact]
    public void DiggingSoldierRisesThenWalks()
    {
        // By 10.1 s the digger is out and digging. One second later y has grown by DigSpeed, so it
        // rises DigSpeed units a second.
        Do("wait 10.1");
        var digger = (EnemyDiggingScript)Enemy("EnemyDiggingSoldier");
        var y = digger.transform.position.y;
        Assert.True(digger.animator.GetBool("Digging"));
        Do("wait 1");
        Assert.Equal(y + digger.DigSpeed, digger.transform.position.y, 1);

        // Three seconds on, it has stopped digging above FinishDigPoint and walks left at one unit
        // a second.
        Do("wait 3");
        var x = digger.transform.position.x;
        Assert.False(digger.Digging);
        Assert.False(digger.animator.GetBool("Digging"));
        Assert.True(digger.transform.position.y > digger.FinishDigPoint);
        Do("wait 1");
        Assert.Equal(x - 1, digger.transform.position.x, 1);
    }

    [Fact]
    public void FlyerSwoopsInAndDropsOneAttackButNotWhileDying()
    {
        Do("wait 6.5");
        var first = Enemy("EnemyFlyingSoldier");
        // eulerAngles.z is wrapped into 0 to 360, so a tilt of -18 degrees reads as 342. It must
        // match to the nearest whole degree.
        Assert.Equal(342, first.transform.rotation.eulerAngles.z, 0);
        var y = first.transform.position.y;
        Do("wait 1");
        var dive = y - first.transform.position.y;
        y = first.transform.position.y;
        Do("wait 1");
        // The drop in the second second must be at least 0.1 and at least 0.1 less than in the
        // first, so the dive slows.
        Assert.InRange(y - first.transform.position.y, 0.1f, dive - 0.1f);

        // A poison cloud kills the second flyer before it reaches the egg.
        var drops = new List<GameObject>();
        Do(Aim(-8.58f), "wait 2.5", "press E");
        var second = All("EnemyFlyingSoldier(Clone)")[1].GetComponent<EnemyFlyingScript>();
        string heard = "";
        float turn = 0, fell = 0;
        // Until the second flyer's body is gone, each 0.02 s step adds only drops not already
        // listed. The first step with Health at or below zero records its turn and x.
        while (!Gone(second.gameObject))
        {
            heard += Do("wait 0.02");
            drops.AddRange(All("FlyingAttack(Clone)").Except(drops));
            if (second.Health <= 0 && turn == 0) (turn, fell) = (second.transform.rotation.eulerAngles.z, second.transform.position.x);
        }
        Do("release E");
        // Exactly one drop is made. EggHatch, the sound the egg test hears when the egg takes a
        // hit, shows that the drop landed, and no further drop comes while the flyer is dying.
        var drop = Assert.Single(drops);
        Assert.Contains("sound EggHatch", heard);
        Assert.True(Gone(drop));
        Assert.True(second.animator.GetBool("RegularDeath"));
        // While dying it keeps moving: it fell left of x = -1 and ends right of x = 1, fading and
        // turning.
        Assert.True(fell < -1 && second.transform.position.x > 1);
        Assert.True(second.GetComponent<SpriteRenderer>().color.a < 1);
        Assert.NotEqual(turn, second.transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void BufferSpeedsUpEnemiesInItsAreaUntilItDies()
    {
        Do("wait 21.5");
        var buffer = Enemy("EnemyBufferSoldier");
        // By 21.5 s the buffer is buffing with its BuffArea parented to it. The second shield
        // soldier carries a child effect with alpha 200, and its MoveSpeed is raised by
        // BuffStrength over the base 1.
        Assert.True(buffer.animator.GetBool("Buffing"));
        var area = Find("BuffArea(Clone)");
        Assert.Equal(buffer.transform, area.transform.parent);
        var shield = All("EnemyShieldSoldier(Clone)")[1].GetComponent<EnemyScript>();
        var effect = Engine.Objects.First(g => g.transform.parent == shield.transform);
        Assert.Equal(1 + shield.BuffStrength, shield.MoveSpeed);
        Assert.Equal(200, effect.GetComponent<SpriteRenderer>().color.a);

        // Shooting the buffer returns the speed to 1, sets the effect's alpha to 0 and moves the
        // area above y = 100.
        Do(Aim(buffer.transform.position.x), "wait 1", "click", "wait 1.2");
        Assert.Equal(1, shield.MoveSpeed);
        Assert.Equal(0, effect.GetComponent<SpriteRenderer>().color.a);
        Assert.True(area.transform.position.y > 100);

        // The spawner holds the next buffer until the body is gone.
        Assert.Single(All("EnemyBufferSoldier(Clone)"));
        Do("wait 1.6");
        Assert.Single(All("EnemyBufferSoldier(Clone)"));
        Assert.NotEqual(buffer.gameObject, Find("EnemyBufferSoldier(Clone)"));
    }

    [Fact]
    public void SpawnersSendTheirEnemiesAndStage2Bursts()
    {
        // Each enemy clone is recorded once, with the time and place it was first seen. A clone is
        // any object whose tag ends in Enemy and whose name ends in (Clone).
        var spawns = new List<(float time, GameObject enemy, Vector3 at)>();
        while (Time.time < 25.5f)
        {
            Do("wait 0.02");
            spawns.AddRange(Engine.Objects.Where(g => g.tag.EndsWith("Enemy") && g.name.EndsWith("(Clone)") && !spawns.Any(s => s.enemy == g)).Select(g => (Time.time, g, g.transform.position)));
        }
        List<(float time, Vector3 at)> Of(string name) => spawns.Where(s => s.enemy.name == name + "(Clone)").Select(s => (s.time, s.at)).ToList();

        var soldiers = Of("EnemySoldier");
        Assert.InRange(soldiers[0].time, 4, 7.05f);
        // Zip pairs each soldier with the one before it, so every gap between spawns must be 3 to
        // 6.05 s.
        Assert.All(soldiers.Skip(1).Zip(soldiers), p => Assert.InRange(p.First.time - p.Second.time, 3, 6.05f));
        // Soldiers always enter at x = -20 and shield soldiers at x = 20, both at y = 3.5. Diggers
        // come up at least 6 units from the middle, and flyers appear between y = 28 and 34.
        Assert.All(soldiers, s => Assert.Equal(new Vector3(-20, 3.5f, 0), s.at));
        Assert.All(Of("EnemyShieldSoldier"), s => Assert.Equal(new Vector3(20, 3.5f, 0), s.at));
        Assert.All(Of("EnemyDiggingSoldier"), s => Assert.True(s.at.x <= -6 || s.at.x >= 6));
        Assert.All(Of("EnemyFlyingSoldier"), s => Assert.InRange(s.at.y, 28, 34));
        Assert.Single(Of("EnemyBufferSoldier"));

        // A burst: three at one a second from 10 s, then none until its cooldown is over.
        var burst = Of("EnemyFlyingSoldier").Where(s => s.at.y == 31).Select(s => s.time).ToList();
        // Burst flyers are those at exactly y = 31. The cast drops fractions, so a spawn seen at
        // 10.02 s counts as 10, and the fourth at 25 marks the end of the cooldown after the
        // burst.
        Assert.Equal(new[] { 10, 11, 12, 25 }, burst.Select(t => (int)t));
    }

    [Fact]
    public void EggTakesHitsUntilItIsLost()
    {
        var egg = Find("Egg").GetComponent<EggScript>();
        var heard = "";
        while (egg.Egghealth == 15) heard += Do("wait 0.02");
        // The first hit plays EggHatch, drops the slider to 14 and shakes the egg off (0, 2.5, 0).
        // 0.3 s later it is back, and EggMask sits at y = 2.1.
        Assert.Contains("sound EggHatch", heard);
        Assert.Equal(14, egg.healthBarSlider.value);
        Assert.NotEqual(new Vector3(0, 2.5f, 0), egg.transform.position);
        Do("wait 0.3");
        Assert.Equal(new Vector3(0, 2.5f, 0), egg.transform.position);
        Assert.Equal(2.1f, Find("EggMask").transform.position.y, 3);

        // Within 15 more seconds the egg is lost: LoseScreen loads and every object goes with the
        // old scene.
        heard = Do("wait 15");
        Assert.Contains("scene LoseScreen", heard);
        Assert.Equal("LoseScreen", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Objects);
    }

    [Fact]
    public void EggIgnoresHitsOnceItsBarIsEmpty()
    {
        var egg = Find("Egg").GetComponent<EggScript>();
        // The bar is set to 2 directly, so two hits empty it while Egghealth only falls to 13.
        // After that no hit counts and no scene loads.
        egg.healthBarSlider.value = 2;
        var heard = Do("wait 25");
        Assert.Equal(0, egg.healthBarSlider.value);
        Assert.Equal(13, egg.Egghealth);
        // Splitting into lines makes this an exact match on one line, so a line such as "sound
        // EggHatch x20" would not pass.
        Assert.Contains("sound EggHatch x2", heard.Split(System.Environment.NewLine));
        Assert.DoesNotContain("scene", heard);
    }
}
