/*
 * Checks the level's HUD and menus through the same scripted play: cooldown icons and the
 * ultimate's ready state, ability cards, the start countdown, the fading banner and hint, the
 * pause menu and its panels, the level-complete menu, the camera rig and the audio manager. Menu
 * buttons are reached with "call" steps that name a script and a method. The text each Do returns
 * is checked for "sound", "scene" and "quit" lines, and fades are read through Alpha.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : Play
{
    /// <summary>
    /// Copies the cooldown list into an array. Index 0 is the basic attack, and index 3 fills over
    /// 4 s.
    /// </summary>
    static Skill[] Skills => Find("Cooldowns").GetComponent<CooldownScipt>().skills.ToArray();

    /// <summary>
    /// Reads the alpha that a Graphic's CrossFadeAlpha moves on its canvasRenderer.
    /// </summary>
    static float Alpha(string name) => Find(name).GetComponent<Graphic>().canvasRenderer.GetAlpha();

    [Fact]
    public void SkillIconsFillWithTheirCooldowns()
    {
        var skills = Skills;
        Do("wait 0.2");
        // Fill is elapsed time over cooldown: 0.2 s of a 4 s cooldown gives 0.05, compared to two
        // decimals.
        Assert.Equal(0.2f / 4, skills[3].skillIcon.fillAmount, 2);

        // Full icons stop counting; a click restarts the basic attack's only once it is full.
        Do("wait 0.8", "click", "wait 0.2");
        // The click at 1 s restarts the basic attack, and 0.2 s later it reads 0.4, so its
        // cooldown is 0.5 s. 0.3 s after that click it reads 0.6, so the second click, made before
        // the icon was full, changed nothing.
        Assert.Equal(0.4f, skills[0].skillIcon.fillAmount, 1);
        Do("click", "wait 0.1");
        Assert.Equal(0.6f, skills[0].skillIcon.fillAmount, 1);

        Do(Aim(-10), "wait 4", "press W", "wait 1.5", "release W", "press Q", "wait 0.1");
        Assert.Equal(0, skills[1].skillIcon.fillAmount);
        Assert.Equal(0, skills[2].skillIcon.fillAmount);
        Assert.InRange(skills[1].currentCoolDown, 5, 5.02f);
        Do("release Q", "wait 0.1", "press E", "wait 0.1");
        Assert.Equal(1, skills[2].skillIcon.fillAmount);
        Assert.InRange(skills[3].skillIcon.fillAmount, 0, 0.1f);

        Do("release E", "wait 13.2");
        // After the long wait icon 4 is full, which raises UltReady, sets the glow's scale and
        // shows UltText at full alpha. Two seconds on, the text is fading out.
        Assert.Equal(1f, skills[4].skillIcon.fillAmount);
        Assert.True(Find("UltBorder").GetComponent<Animator>().GetBool("UltReady"));
        Assert.Equal(3.307244f, Find("UltGlow").transform.localScale.x);
        Assert.Equal(1, Alpha("UltText"));
        Do("wait 2");
        Assert.True(Alpha("UltText") < 0.5f);
    }

    [Fact]
    public void AbilityCardsShowTheirAbility()
    {
        Do("wait 0.02");
        Assert.Equal("E", Find("Poison gas key").GetComponent<Text>().text);
        Assert.Equal("Poison gas", Find("Poison gas text").GetComponent<Text>().text);
        Assert.Equal("4", Find("Poison gas cooldown").GetComponent<Text>().text);
    }

    [Fact]
    public void CountdownShowsRoundedSecondsThenR()
    {
        var label = Find("Countdown").GetComponent<Text>();
        Do("wait 0.6");
        // Shows the rounded seconds left. Counting down from 20, 0.6 s leaves 19.4, shown as 19,
        // and 2.6 s leaves 17.4, shown as 17.
        Assert.Equal("19", label.text);
        Do("wait 2");
        Assert.Equal("17", label.text);
        Do("wait 17");
        Assert.Equal("0", label.text);
        // At 0 the font is still 14. Half a second later the label reads R at size 38.
        Assert.Equal(14, label.fontSize);
        Do("wait 0.5");
        Assert.Equal("R", label.text);
        Assert.Equal(38, label.fontSize);
    }

    [Fact]
    public void BannerAndHintFadeAndTheGlowSpins()
    {
        Do("wait 0.5");
        // The banner is half faded in at 0.5 s and full at 2.5 s, then half and fully faded out
        // one and two seconds later.
        Assert.Equal(0.5f, Alpha("Banner"), 1);
        Do("wait 2");
        Assert.Equal(1, Alpha("Banner"));
        Do("wait 1");
        Assert.Equal(0.5f, Alpha("Banner"), 1);
        Do("wait 1");
        Assert.Equal(0, Alpha("Banner"));

        // The hint exists only once P is pressed. It starts at full alpha and is at about half 0.9
        // s after release.
        Assert.Null(Find("HintText"));
        Do("press P", "wait 0.1", "release P");
        Assert.Equal(1, Alpha("HintText"));
        Do("wait 0.9");
        Assert.Equal(0.5f, Alpha("HintText"), 1);

        var glow = Find("UltGlow").transform;
        var turn = glow.rotation.eulerAngles.z;
        Do("wait 1");
        // The glow turns 50 degrees a second.
        Assert.Equal(turn + 50, glow.rotation.eulerAngles.z, 1);

        // The hint shows again after it has faded out.
        Do("press P", "wait 0.1", "release P");
        Assert.Equal(1, Alpha("HintText"));
    }

    [Fact]
    public void PauseStopsTheLevelUntilResumed()
    {
        Do("wait 8", "press Escape", "wait 0.04", "release Escape");
        var soldier = Find("EnemySoldier(Clone)").transform;
        var music = Find("PauseMenu").GetComponent<AudioSource>();
        // A snapshot of the soldier's x, the countdown text and the ultimate's cooldown, compared
        // as a whole after a paused second: with timeScale 0, none of them may change.
        var still = (soldier.position.x, Find("Countdown").GetComponent<Text>().text, Skills[4].currentCoolDown);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PauseMenuCanvas"));
        Assert.False(music.isPlaying);
        Do("wait 1");
        Assert.Equal(still, (soldier.position.x, Find("Countdown").GetComponent<Text>().text, Skills[4].currentCoolDown));

        Do("call PauseMenuScript Resume", "wait 0.04");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PauseMenuCanvas"));
        Assert.True(music.isPlaying);
        Do("wait 1");
        // Once the game is resumed, the soldier walks on at one unit a second.
        Assert.Equal(still.Item1 + 1, soldier.position.x, 1);

        // Escape on its own toggles: the first press pauses and the second resumes.
        Do("press Escape", "wait 0.04", "release Escape");
        Assert.Equal(0, Time.timeScale);
        Do("press Escape", "wait 0.04", "release Escape");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PausePanelsToggleAndQuitToMenuAsksForSceneZero()
    {
        Do("press Escape", "wait 0.04");
        // Each method is called twice: the first call shows its panel and the second hides it.
        foreach (var (method, panel) in new[] { ("HTP", "HowToPlayPanel"), ("Credits_Panel", "CreditsPanel"), ("QuitConfirm", "QuitConfirmPanel") })
        {
            Do("call PauseMenuScript " + method);
            Assert.NotNull(Find(panel));
            Do("call PauseMenuScript " + method);
            Assert.Null(Find(panel));
        }
        // QuitToMenu asks for build index 0, which becomes the active scene after one step.
        Assert.Contains("scene 0", Do("call PauseMenuScript QuitToMenu", "wait 0.02"));
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LevelCompleteMenuButtons()
    {
        // Before the level ends there is no MenuScript to call, and the returned text says so.
        Assert.Contains("no active MenuScript", Do("wait 0.02", "call MenuScript Back"));
        // MenuScript is active once R has been pressed after 20.1 s and 3.1 s more have passed.
        Do("wait 20.1", "press R", "wait 3.1");
        Do("call MenuScript QuitConfirm");
        Assert.NotNull(Find("LevelQuitConfirmPanel"));
        Do("call MenuScript QuitConfirm");
        Assert.Null(Find("LevelQuitConfirmPanel"));

        // Trim drops the line break around the single returned line. Each button reports the scene
        // it loads, or quit.
        Assert.Equal("scene Level2", Do("call MenuScript Continue").Trim());
        Assert.Equal("scene LoseScreen", Do("call MenuScript LoadLevel LoseScreen").Trim());
        Assert.Equal("quit", Do("call MenuScript Quit").Trim());
        Assert.Equal("scene 0", Do("call MenuScript Back").Trim());
    }

    [Fact]
    public void CameraEasesToItsTargetAndComesBackToRestAfterAShake()
    {
        var rig = Find("CameraRig").transform;
        rig.position = new Vector3(5, 16, -10);
        Do("wait 0.02");
        // From x = 5 the rig eases toward its target: one 0.02 s step brings x to 4, compared to
        // three decimals.
        Assert.Equal(4, rig.position.x, 3);

        var camera = Find("Main Camera").transform;
        // Holding Q shakes the camera off its rig's origin. One second after release, its local
        // position is zero again.
        Do(Aim(-14), "wait 10", "press Q", "wait 1");
        Assert.NotEqual(new Vector3(0, 0, 0), camera.localPosition);
        Do("release Q", "wait 1");
        Assert.Equal(new Vector3(0, 0, 0), camera.localPosition);
    }

    [Fact]
    public void EachSoundPlaysItsOwnSource()
    {
        var sounds = Find("AudioManager").GetComponent<AudioManager>().sounds;
        Do("wait 0.02");
        // Each sound has its own source, which carries the clip and volume set on that sound.
        Assert.Equal(sounds.Length, sounds.Select(s => s.source).Distinct().Count());
        Assert.All(sounds, s => Assert.Equal(s.clip, s.source.clip));
        Assert.All(sounds, s => Assert.Equal(s.volume, s.source.volume));

        // A click plays Fire, and Fire is then the only source playing.
        Assert.Equal("sound Fire", Do("click", "wait 0.02").Trim());
        Assert.Equal(new[] { "Fire" }, sounds.Where(s => s.source.isPlaying).Select(s => s.name));
    }
}
