// The host's part: loads the scenes, runs the frame loop and plays the player's gaze, clicks and
// keys from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    /// <summary>The fixed length of a frame, in seconds.</summary>
    public const float Frame = 0.02f;

    bool gazing;

    /// <summary>Loads the start menu; a null file keeps the PlayerPrefs in memory.</summary>
    public Player(string playerPrefsFile)
    {
        Scenes.Register();
        Host.Start(Scenes.StartMenu, playerPrefsFile);
    }

    public string Run(string command)
    {
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case "press": return Press(rest);
            case "pick": return Pick(string.Join(" ", words.Skip(1).SkipLast(1)), int.Parse(words.Last()));
            case "gaze": return Gaze(true);
            case "away": return Gaze(false);
            case "key": return Key(Enum.Parse<KeyCode>(rest, true));
            case "wait": return Wait(float.Parse(rest, CultureInfo.InvariantCulture));
            case "look": return Look();
            case null: return "";
            default: return "commands: press TAG, pick TAG N, gaze, away, key NAME, wait SECONDS, look";
        }
    }

    /// <summary>Clicks the button with that tag that is on screen.</summary>
    public string Press(string tag)
    {
        Step();
        Button button = OnScreen(Scenes.Buttons).FirstOrDefault(b => b.tag == tag);
        if (button == null) return "no " + tag + " button on screen";
        button.onClick.Invoke();
        Step();
        return "pressed " + tag;
    }

    /// <summary>Picks option N of the dropdown with that tag that is on screen.</summary>
    public string Pick(string tag, int option)
    {
        Step();
        Dropdown dropdown = OnScreen(Scenes.Dropdowns).FirstOrDefault(d => d.tag == tag);
        if (dropdown == null) return "no " + tag + " dropdown on screen";
        dropdown.value = option;
        Step();
        return "picked option " + option + " of " + tag;
    }

    /// <summary>The gaze rests on the moving dot that is showing and follows it, until it looks away.</summary>
    public string Gaze(bool on)
    {
        gazing = on;
        Step();
        return on ? "gazing at the moving dot" : "looking away";
    }

    public string Key(KeyCode key)
    {
        Host.Press(key);
        Step();
        return "pressed the " + key + " key";
    }

    public string Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Step();
        return "waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s";
    }

    public string Look()
    {
        Step();
        string buttons = string.Join(", ", OnScreen(Scenes.Buttons).Select(b => b.tag));
        string dropdowns = string.Join(", ", OnScreen(Scenes.Dropdowns).Select(d => d.tag + " = " + d.value));
        string texts = string.Join(" | ", OnScreen(Scenes.Texts).Where(t => t.enabled && t.text != "").Select(t => t.text));
        string look = "buttons: " + buttons + "\ndropdowns: " + dropdowns + "\ntexts: " + texts;
        if (LinkingDots.instance != null)
            look += "\nstars lit: " + StarsLit() + " of " + LinkingDots.instance.StaticDotArray.Length;
        return look;
    }

    /// <summary>The UI of the running scene that is on screen.</summary>
    public static IEnumerable<T> OnScreen<T>(IEnumerable<T> all) where T : Behaviour =>
        all.Where(ui => ui != null && ui.gameObject.activeInHierarchy);

    public static int StarsLit() => LinkingDots.instance.StaticDotArray.Count(dot =>
        dot.GetComponent<Renderer>().enabled && dot.GetComponent<Renderer>().sharedMaterial.GetColor("_TintColor").Equals(Scenes.StarColor));

    void Step()
    {
        if (LinkingDots.instance != null)
            foreach (MovingDotTrigger dot in LinkingDots.instance.MovingDotArray)
            {
                bool showing = dot.GetComponent<SphereCollider>().enabled;
                if (gazing && showing && !dot.dotTriggered) dot.GazeEnter();
                if ((!gazing || !showing) && dot.dotTriggered) dot.GazeExit();
            }
        Host.Step(Frame);
    }
}

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        var player = new Player(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "constellation-meditation", "playerprefs.txt"));
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try { Console.WriteLine("> " + player.Run(line)); }
            catch (Exception e) when (e is FormatException || e is ArgumentException) { Console.WriteLine("> " + e.Message); }
        }
    }
}
