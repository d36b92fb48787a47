using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's level and plays it with the example's commands.
/// </summary>
public abstract class Play
{
    protected Play() => Level.Load();

    // Runs the commands and returns what the example printed.
    protected static string Do(params string[] lines)
    {
        var output = new StringWriter();
        foreach (var line in lines)
        {
            Commands.Do(line, output);
        }
        return output.ToString();
    }

    // The mouse command that puts the pointer over world x.
    protected static string Aim(float x) => $"mouse {800 + x * 25} 500";

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static GameObject[] All(string name) => Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).ToArray();

    protected static float X(string name) => Find(name).transform.position.x;

    protected static PlayerControllerScript Dragon => Find("Dragon").GetComponent<PlayerControllerScript>();

    protected static bool Gone(GameObject g) => !Engine.Objects.Contains(g);
}
