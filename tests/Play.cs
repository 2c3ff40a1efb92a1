using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does and plays commands, with stored preferences in a file of the test's own.</summary>
public static class Play
{
    public static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json");

    /// <summary>A first start on a machine with this language and nothing stored.</summary>
    public static void fresh(string lang = "en_US.UTF-8", int seed = 1)
    {
        File.Delete(prefs);
        restart(lang, seed);
    }

    /// <summary>The program starts again; what PlayerPrefs saved is kept.</summary>
    public static void restart(string lang = "en_US.UTF-8", int seed = 1)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Environment.SetEnvironmentVariable("LANG", lang);
        Host.start(seed);
    }

    /// <summary>Fresh start, dialogue skipped, main scene built.</summary>
    public static void main(string lang = "en_US.UTF-8", int seed = 1)
    {
        fresh(lang, seed);
        run("click UIInfo/Button", "wait 0.1");
    }

    /// <summary>A first start with this save already loaded, the talk skipped.</summary>
    public static void startFrom(string quest)
    {
        fresh();
        Game.saveData = new SavingData(100, new float[] { 2, 0, 0 }, new float[] { 11 }, new float[0], new House[0], new EnemyInfo[0], new MobsInfo[0], quest);
        run("click UIInfo/Button", "wait 0.1");
    }

    public static string run(params string[] commands)
    {
        return string.Join("\n", commands.Select(Host.command));
    }

    public static GameObject find(string path) => GameObject.Find(path);

    public static T find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    public static string text(string path) => find<UnityEngine.UI.Text>(path).text;

    /// <summary>Puts the hero at x; contacts follow on the next steps.</summary>
    public static void heroAt(float x)
    {
        Transform hero = find("HeroMain").transform;
        hero.position = new Vector3(x, hero.position.y);
        run("wait 0.1");
    }

    public static T nearest<T>(float x) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().OrderBy(c => Math.Abs(c.transform.position.x - x)).First();
    }

    /// <summary>What the game prints to standard output while it plays.</summary>
    public static string printed(Action play)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static void noErrors()
    {
        Assert.Empty(Engine.errors);
    }
}
