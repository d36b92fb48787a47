using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Level.Load();
for (string line; (line = Console.ReadLine()) != null;)
{
    Commands.Do(line, Console.Out);
}

/// <summary>
/// One command a line: mouse X Y, click, press K, release K, wait S, call SCRIPT METHOD [ARG],
/// look. After each, the sounds started, scenes asked for and Quit are printed.
/// </summary>
public static class Commands
{
    public static void Do(string line, TextWriter output)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                break;
            case "click":
                Input.Click();
                break;
            case "press":
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "release":
                Input.Release(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                for (int i = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Engine.Step); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "call":
                // What a UI button does: a public method of that script on an active object.
                var type = typeof(PlayerControllerScript).Assembly.GetType(words[1]);
                var script = typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);
                if (script == null) output.WriteLine("no active " + words[1]);
                else type.GetMethod(words[2]).Invoke(script, words.Skip(3).ToArray());
                break;
            case "look":
                foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
                {
                    output.WriteLine(Look(g));
                }
                output.WriteLine(Cursor.visible ? "system cursor shown" : "system cursor hidden");
                break;
            case null:
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
        // A sound started every frame is printed once, with its count.
        foreach (var heard in Engine.Events.GroupBy(e => e))
        {
            output.WriteLine(heard.Count() > 1 ? $"{heard.Key} x{heard.Count()}" : heard.Key);
        }
        Engine.Events.Clear();
    }

    // What shows of an object: position, turn, sprite and alpha, text, slider value, fill, animator
    // flags, particles and music.
    static string Look(GameObject g)
    {
        var p = g.transform.position;
        var shown = $"{g.name} ({p.x:0.##}, {p.y:0.##})";
        if (g.transform.rotation.eulerAngles.z != 0) shown += $" turned {g.transform.rotation.eulerAngles.z:0}";
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer r && r.enabled) shown += $" sprite {r.sprite?.name} alpha {r.color.a:0.##}";
        if (g.GetComponent<Text>() is Text t) shown += $" text \"{t.text}\" size {t.fontSize} alpha {t.canvasRenderer.GetAlpha():0.##}";
        if (g.GetComponent<Image>() is Image i) shown += $" fill {i.fillAmount:0.##} alpha {i.canvasRenderer.GetAlpha():0.##}";
        if (g.GetComponent<Slider>() is Slider s) shown += $" value {s.value}";
        if (g.GetComponent<Animator>() is Animator a) shown += string.Concat(a.parameters.Select(kv => $" {kv.Key}={kv.Value}"));
        if (g.GetComponent<ParticleSystem>() is ParticleSystem particles && particles.isPlaying) shown += " particles playing";
        if (g.GetComponent<AudioSource>() is AudioSource music && g.GetComponent<AudioManager>() == null) shown += $" {music.clip.name} {(music.isPlaying ? "playing" : "paused")}";
        return shown;
    }
}
