using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one world per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game from the registered scenes, as the console host does, and reads what it wrote.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();
    protected Player player;

    protected GameTest()
    {
        Console.SetOut(output);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>The start menu with the tutorial played, unless the first play is asked for.</summary>
    protected void StartGame(int firstTimePlay = 1, string playerPrefsFile = null)
    {
        player = new Player(playerPrefsFile);
        PlayerPrefsManager.SetFirstTimePlay(firstTimePlay);
        player.Wait(Player.Frame);
    }

    /// <summary>Loads the level scene and waits until its dots have fallen into place.</summary>
    protected void StartLevel()
    {
        SceneManager.LoadScene(Scenes.Level);
        player.Wait(12);
    }

    /// <summary>Follows every moving dot in turn until the lines are redrawn after the zoom.</summary>
    protected void LinkEveryStar()
    {
        player.Gaze(true);
        player.Wait(12);
        player.Gaze(false);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static bool OnScreen(string tag) => Player.OnScreen(Scenes.Buttons).Any(b => b.tag == tag);

    protected static GameObject ActivePattern => ConsPatterns.instance.consPatternsList.Single(p => p.activeSelf);
}
