using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene, built in code: the egg on the ground, the dragon above it, five spawners at
/// the sides, the camera, the sounds, the HUD and the menus. Attacks, enemies, the barrier, the
/// cloud and the afro are prefabs. Sprites and clips are blank placeholders named as they show.
/// </summary>
public static class Level
{
    // The ultimate is ready, and the countdown shows R, after this many seconds.
    public const float StageTime = 20;

    public static void Load()
    {
        Engine.Reset();
        Random.InitState(1);

        var audioManager = Make("AudioManager", 0, 0).AddComponent<AudioManager>();
        audioManager.sounds = new[] { "Fire", "Ice", "Lightning", "Poison", "Roar", "Scream", "Poison Cough", "SwordAttack", "Dull Metal", "Ice Breaking", "EggHatch" }
            .Select(name => new Sound { name = name, clip = new AudioClip { name = name } }).ToArray();

        // The ground's top is at y = 0; enemies stand on it, 7 tall.
        var ground = Make("Ground", 0, -2, sprite: "Ground");
        Box(ground, 100, 4);

        var egg = Make("Egg", 0, 2.5f, "Finish", sprite: "Egg");
        Box(egg, 4, 5);
        var eggScript = egg.AddComponent<EggScript>();
        eggScript.Egghealth = 15;
        eggScript.StageTime = StageTime;
        eggScript.ShakeTime = 0.3f;
        eggScript.ShakeMagnitude = 0.1f;
        eggScript.SpriteMask = Make("EggMask", 0, 2.5f, parent: egg).AddComponent<SpriteMask>();
        eggScript.healthBarSlider = Ui("EggHealthBar").AddComponent<Slider>();
        eggScript.healthBarSlider.value = 15;

        Dragon();
        Make("Neck", 0, 25, sprite: "Neck").AddComponent<NeckScript>();
        Make("Pointer", 0, 16, sprite: "Pointer").AddComponent<mouseCursor>();

        var rig = Make("CameraRig", 0, 16);
        rig.transform.position = new Vector3(0, 16, -10);
        var follow = rig.AddComponent<CameraFollow>();
        follow.target = ground.transform;
        follow.offset = new Vector3(0, 18, -10);
        var camera = Make("Main Camera", 0, 16, "MainCamera", rig);
        camera.transform.localPosition = new Vector3(0, 0, 0);
        camera.AddComponent<Camera>().orthographicSize = 20;
        var shake = camera.AddComponent<CameraShake>();
        shake.ShakeTime = 0.3f;
        shake.ShakeMagnitude = 0.3f;

        Spawners();
        Hud();
        Menus();
    }

    static void Dragon()
    {
        var dragon = Make("Dragon", 0, 29.5f, "Player", sprite: "Dragon");
        var player = dragon.AddComponent<PlayerControllerScript>();
        player.animator = dragon.AddComponent<Animator>();
        player.Level = 3;
        player.DragonEyes = Make("DragonEyes", 0, 29.5f, parent: dragon, sprite: "FireEyes");
        player.DragonHead = Make("DragonHead", 0, 29.5f, parent: dragon, sprite: "FireHead");
        player.DragonEffect = Make("DragonEffect", 0, 29.5f, parent: dragon, sprite: "DragonEffect");
        player.DragonEffect.AddComponent<Animator>();
        player.DragonHeadSprites = new[] { "FireEyes", "FireHead", "LightningEyes", "LightningHead", "IceEyes", "IceHead", "PoisonEyes", "PoisonHead" }.Select(Art).ToArray();

        var fireball = Make("Fireball", 0, 0, sprite: "Fireball");
        Box(fireball, 1, 1);
        fireball.AddComponent<Rigidbody2D>();
        var fire = fireball.AddComponent<FireballScript>();
        fire.velY = 25;
        fire.FireAttack = Attack("FireAttack", "FireAttack", 4, 8, 0.5f, 1);
        player.fireball = Prefab(fireball);

        var barrier = Make("Barrier", 0, 0, "Barrier");
        Box(barrier, 1.5f, 8);
        var barrierScript = barrier.AddComponent<BarrierScript>();
        barrierScript.BarrierSprite = Make("BarrierSprite", 0, 0, parent: barrier, sprite: "Barrier3");
        barrierScript.OnHitParticle = Make("BarrierParticles", 0, 0, parent: barrier).AddComponent<ParticleSystem>();
        barrierScript.BarrierSpriteStages = Enumerable.Range(0, 9).Select(i => Art("Barrier" + i)).ToArray();
        var icicle = Make("Icicle", 0, 0, sprite: "Icicle");
        Box(icicle, 1, 1, true);
        icicle.AddComponent<Rigidbody2D>();
        var ice = icicle.AddComponent<IceBarrierScript>();
        ice.velY = 25;
        ice.Ices = Prefab(barrier);
        player.icecicle = Prefab(icicle);

        // The bolt reaches from 13 below the cloud down through the ground.
        var bolt = Make("Lightning", 0, 0, sprite: "Lightning");
        Box(bolt, 1, 32, true);
        bolt.AddComponent<LightningScript>().FireAttack = Attack("LightningAttack", "LightningAttack", 3, 6, 0.2f, 0.3f);
        var boltTime = bolt.AddComponent<AttackScript>();
        boltTime.LingerTime = 0.1f;
        boltTime.DestroyTime = 0.1f;
        var cloud = Make("StormCloud", 0, 0, "StormCloud", sprite: "StormCloud");
        cloud.AddComponent<LightningStormCloudScript>().lightning = Prefab(bolt);
        player.lightningStormCloud = Prefab(cloud);

        var poisonCloud = Make("PoisonCloud", 0, 0, "Poison", sprite: "PoisonCloud");
        Box(poisonCloud, 4, 4, true);
        var linger = poisonCloud.AddComponent<PoisonGasLingerScript>();
        linger.FadeSpeed = 0.5f;
        linger.FadeDelay = 2;
        linger.MoveDelay = 0.5f;
        var gas = Make("PoisonGas", 0, 0, sprite: "PoisonGas");
        Box(gas, 1, 1);
        gas.AddComponent<Rigidbody2D>();
        var gasScript = gas.AddComponent<PoisonGasScript>();
        gasScript.velY = 25;
        gasScript.FireAttack = Prefab(poisonCloud);
        player.poisonGas = Prefab(gas);

        var ultimate = Make("Ultimate", 0, 0, "Ultimate", sprite: "Ultimate");
        Box(ultimate, 1, 1, true);
        var ult = ultimate.AddComponent<UltimateScript>();
        ult.LingerTime = 1;
        ult.DestroyTime = 0.5f;
        ult.tmp = new Color(1, 1, 1);
        ult.FadeSpeed = 0.5f;
        player.Ultimate = Prefab(ultimate);

        player.PoisonAfro = Prefab(Make("PoisonAfro", 0, 0, "PoisonAfro", sprite: "PoisonAfro"));
    }

    static void Spawners()
    {
        var enemyAttack = Attack("EnemyAttack", "EnemyAttack", 4, 4, 0.2f, 0.3f);
        Spawner("SoldierSpawner", -20, 3.5f, Enemy<EnemyScript>("EnemySoldier", "Enemy", 7, enemyAttack), 1, 3, 6);
        Spawner("ShieldSpawner", 20, 3.5f, Enemy<EnemyShieldScript>("EnemyShieldSoldier", "Enemy", 7, enemyAttack), 3, 5, 9);

        var digger = Enemy<EnemyDiggingScript>("EnemyDiggingSoldier", "Enemy", 7, enemyAttack);
        var dig = digger.GetComponent<EnemyDiggingScript>();
        dig.DigSpeed = 2;
        dig.FinishDigPoint = 3.5f;
        dig.animator.SetBool("Digging", true);
        var digging = Spawner("DiggingSpawner", 0, -4, digger, 4, 4, 8);
        digging.SpawnAreaMin = -20;
        digging.SpawnAreaMax = 20;
        digging.NoSpawnAreaMin = -6;
        digging.NoSpawnAreaMax = 6;
        Bursts(digging);

        // The flyer's attack falls by gravity and hits where it lands.
        var drop = Make("FlyingAttack", 0, 0, sprite: "FlyingAttack");
        Box(drop, 1, 1);
        drop.AddComponent<Rigidbody2D>();
        drop.AddComponent<AttackFlyingScript>().Attack = enemyAttack;
        var flyer = Enemy<EnemyFlyingScript>("EnemyFlyingSoldier", "Enemy", 2, Prefab(drop));
        flyer.GetComponent<EnemyFlyingScript>().MoveSpeed = 4;
        // Heights for the flyers.
        var flying = Spawner("FlyingSpawner", -20, 31, flyer, 2, 4, 8);
        flying.SpawnAreaMin = 28;
        flying.SpawnAreaMax = 34;
        Bursts(flying);

        var buffArea = Make("BuffArea", 0, 0, "EnemyBuff", sprite: "BuffArea");
        Box(buffArea, 12, 8, true);
        var buffer = Enemy<EnemyBufferScript>("EnemyBufferSoldier", "BufferEnemy", 7, Prefab(buffArea));
        buffer.GetComponent<EnemyBufferScript>().LeftRange = -12;
        buffer.GetComponent<EnemyBufferScript>().RightRange = 12;
        Spawner("BufferSpawner", 20, 3.5f, buffer, 5, 3, 6);
    }

    static GameObject Enemy<T>(string name, string tag, float height, GameObject attack) where T : EnemyScript, new()
    {
        var enemy = Make(name, 0, 0, tag, sprite: name);
        Box(enemy, 2, height);
        var script = enemy.AddComponent<T>();
        script.animator = enemy.AddComponent<Animator>();
        script.Attack = attack;
        script.FadeSpeed = 1;
        var buff = Make("BuffEffect", 0, 0, parent: enemy, sprite: "BuffEffect");
        var hidden = new Color(1, 1, 1);
        hidden.a = 0;
        buff.GetComponent<SpriteRenderer>().color = hidden;
        Box(buff, 2, height, true);
        buff.AddComponent<BuffEffectScript>();
        return Prefab(enemy);
    }

    static EnemySpawnerScript Spawner(string name, float x, float y, GameObject enemy, float countdown, float minDelay, float maxDelay)
    {
        var spawner = Make(name, x, y, "Spawner");
        Box(spawner, 1, 1, true);
        var script = spawner.AddComponent<EnemySpawnerScript>();
        script.Enemy = enemy;
        script.SpawnCountdown = countdown;
        script.MinSpawnDelay = minDelay;
        script.MaxSpawnDelay = maxDelay;
        return script;
    }

    // Stage 2: after 8 s, three enemies a second from 2 s on, then 10 s of cooldown.
    static void Bursts(EnemySpawnerScript spawner)
    {
        spawner.StageNumber = 2;
        spawner.SpecialSpawnCountdown = 8;
        spawner.SpecialSpawnWait = 2;
        spawner.SpecialSpawnDelay = 1;
        spawner.SpecialSpawnNumber = 3;
        spawner.SpecialSpawnCooldown = 10;
    }

    static void Hud()
    {
        var cooldowns = Ui("Cooldowns").AddComponent<CooldownScipt>();
        cooldowns.skills = new List<Skill> { Skill("FireIcon", 0.5f), Skill("IceIcon", 5), Skill("LightningIcon", 1), Skill("PoisonIcon", 4), Skill("UltimateIcon", StageTime) };
        cooldowns.UltBorder = Ui("UltBorder");
        cooldowns.UltBorder.AddComponent<Animator>();
        cooldowns.abilityText = Label("UltText", "Ultimate ready");
        cooldowns.UltGlow = Ui("UltGlow");
        cooldowns.UltGlow.AddComponent<UltGlowRotateScript>().RotateSpeed = 5;
        cooldowns.FadeOutDuration = 1;

        foreach (var (key, desc, coolDown) in new[] { ("Click", "Fireball", 0.5f), ("W", "Ice barrier", 5f), ("Q", "Lightning storm", 1f), ("E", "Poison gas", 4f), ("R", "Ultimate", StageTime) })
        {
            var card = Ui(desc + " card").AddComponent<AbilityDisplayScript>();
            card.ability = new AbilitySO { keyCode = key, desc = desc, coolDown = coolDown };
            card.keyText = Label(desc + " key", "", card.gameObject);
            card.descText = Label(desc + " text", "", card.gameObject);
            card.coolDownText = Label(desc + " cooldown", "", card.gameObject);
        }

        var countdown = Label("Countdown", "");
        countdown.gameObject.AddComponent<TimeManager>().startingTime = StageTime;

        var banner = Ui("Banner").AddComponent<FadeInOutImage>();
        banner.m_Image = banner.gameObject.AddComponent<Image>();
        banner.FadeInDuration = 1;
        banner.FadeOutDuration = 1;
        banner.DisplayDuration = 3;

        var hint = Ui("Hint").AddComponent<TextFadeInOut>();
        hint.abilityText = Label("HintText", "Hold Q for lightning");
        hint.FadeOutDuration = 1;
    }

    static void Menus()
    {
        var pause = Make("PauseMenu", 0, 0).AddComponent<PauseMenuScript>();
        pause.pauseMenuCanvas = Ui("PauseMenuCanvas");
        pause.HTP_panel = Panel("HowToPlayPanel", pause.pauseMenuCanvas);
        pause.Credits_panel = Panel("CreditsPanel", pause.pauseMenuCanvas);
        pause.QuitConfirm_Panel = Panel("QuitConfirmPanel", pause.pauseMenuCanvas);
        pause.gameBGM = pause.gameObject.AddComponent<AudioSource>();
        pause.gameBGM.clip = new AudioClip { name = "Music" };
        pause.gameBGM.Play();

        // Active at load: the dragon finds it, then hides it until the level is won.
        var complete = Label("LevelCompletePanel", "Level complete").gameObject.AddComponent<MenuScript>();
        complete.levelToLoad = "Level2";
        complete.QuitConfirm_Panel = Panel("LevelQuitConfirmPanel", complete.gameObject);
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null, string sprite = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y, 0);
        if (sprite != null) g.AddComponent<SpriteRenderer>().sprite = Art(sprite);
        return g;
    }

    static GameObject Ui(string name, GameObject parent = null)
    {
        var g = new GameObject(name, typeof(RectTransform));
        g.transform.parent = parent?.transform;
        return g;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        var label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Panel(string name, GameObject parent)
    {
        var panel = Label(name, name, parent).gameObject;
        panel.SetActive(false);
        return panel;
    }

    static Skill Skill(string icon, float cooldown) => new Skill { cooldown = cooldown, skillIcon = Ui(icon).AddComponent<Image>() };

    static Sprite Art(string name) => new Sprite { name = name };

    static void Box(GameObject g, float width, float height, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static GameObject Attack(string name, string tag, float width, float height, float lingerTime, float destroyTime)
    {
        var attack = Make(name, 0, 0, tag, sprite: name);
        Box(attack, width, height, true);
        var script = attack.AddComponent<AttackScript>();
        script.LingerTime = lingerTime;
        script.DestroyTime = destroyTime;
        return Prefab(attack);
    }

    static GameObject Prefab(GameObject prefab)
    {
        Engine.Prefab(prefab);
        return prefab;
    }
}
