// The scenes that Unity would load from scene files: each builds the objects that its scripts
// need, with the inspector values that they read. Art is a blank, named placeholder.
using System;
using System.Collections.Generic;
using Borodar.FarlandSkies.NebulaOne;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from code. Every builder runs inside Common, which empties the UI lists and
/// adds the GameManager and shared buttons before the scene's own objects. Engine.Load keeps the
/// lifecycle off while a builder runs, so fields set after AddComponent are already in place when
/// Awake and OnEnable run.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The names under which Register stores each builder; Player starts the host at StartMenu.
    /// </summary>
    public const string StartMenu = "00 Start Menu", Tutorial = "00a Tutorial", Recenter = "01a Recenter", Level = "01 Scene1", EndMenu = "02 End Menu";

    /// <summary>The star colour of the dots' material, which a lit star shows.</summary>
    public static readonly Color StarColor = new Color(1, 1, 0.8f, 1);

    /// <summary>The UI that the running scene built, for the host to click and read.</summary>
    public static readonly List<Button> Buttons = new List<Button>();
    public static readonly List<Dropdown> Dropdowns = new List<Dropdown>();
    public static readonly List<Text> Texts = new List<Text>();

    public static void Register()
    {
        Host.RegisterScene(StartMenu, () => Common(BuildStartMenu));
        Host.RegisterScene(Tutorial, () => Common(manager =>
        {
            AddText("Welcome Text", null).gameObject.AddComponent<WelcomeText>();
            AddButton("Welcome Next", null);
        }));
        Host.RegisterScene(Recenter, () => Common(manager => AddButton("Begin Session", null)));
        Host.RegisterScene(Level, () => Common(BuildLevel));
        Host.RegisterScene(EndMenu, () => Common(BuildEndMenu));
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        // The GameObject constructor adds the new object to the root list, and setting the parent
        // afterwards moves it under that parent.
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static Text AddText(string name, GameObject parent)
    {
        var text = Make(name, parent).AddComponent<Text>();
        Texts.Add(text);
        return text;
    }

    static GameObject AddButton(string tag, GameObject parent)
    {
        var go = Make(tag + " Button", parent);
        go.tag = tag;
        var button = go.AddComponent<Button>();
        // Player.Press matches the tag, not the name, and then invokes onClick, which reaches the
        // Button2D script on the same object.
        button.onClick.AddListener(go.AddComponent<Button2D>().OnButtonPress);
        Buttons.Add(button);
        return go;
    }

    static void AddDropdown(string tag, GameObject parent)
    {
        var go = Make(tag + " Dropdown", parent);
        go.tag = tag;
        var dropdown = go.AddComponent<Dropdown>();
        var script = go.AddComponent<DropDowns>();
        // The listener drops the new value and calls the DropDowns script on the same object.
        dropdown.onValueChanged.AddListener(value => script.OnDropDownChange());
        Dropdowns.Add(dropdown);
    }

    /// <summary>
    /// The object is marked as a prefab before the component is added, so its own lifecycle never
    /// runs; only its clones join the running scene.
    /// </summary>
    static T Prefab<T>(string name) where T : Component, new() => Host.MakePrefab(new GameObject(name)).AddComponent<T>();

    /// <summary>Every scene has a GameManager with its buttons and a fade panel.</summary>
    static void Common(Action<GameManager> build)
    {
        // Emptied first so that the lists hold only the UI of the scene now being built.
        Buttons.Clear();
        Dropdowns.Clear();
        Texts.Clear();
        var manager = Make("Game Manager").AddComponent<GameManager>();
        manager.delayForFade = 2;
        manager.continueButton = AddButton("Continue", null).GetComponent<Button>();
        manager.endSessionButton = AddButton("End Session", null).GetComponent<Button>();
        manager.startOverButton = AddButton("Start Over", null).GetComponent<Button>();
        manager.Row1Buttons = Make("Row1");
        AddButton("Another Level", manager.Row1Buttons);
        AddButton("Reset Level", manager.Row1Buttons);
        manager.Row2Buttons = Make("Row2");
        // Moves the colours from blue toward red as the index grows: entry 6 gets (0.5, 0.5, 0.5,
        // 1).
        for (int i = 0; i < manager.LineColors.Length; i++) manager.LineColors[i] = new Color(i / 12f, 0.5f, 1 - i / 12f, 1);
        manager.lineMat1 = new Material { name = "Line" };
        Make("Fade Panel").AddComponent<Image>().gameObject.AddComponent<FadePanel>();
        build(manager);
    }

    static void AddSpawner(Vector3 position)
    {
        var spawner = Make("Shooting Star Spawner").AddComponent<ShootingStarSpawner>();
        spawner.transform.position = position;
        // Both are empty prefabs kept out of the scene; what the spawner makes of them and of the
        // two frequencies is up to ShootingStarSpawner.
        spawner.shootingStar = Host.MakePrefab(new GameObject("Shooting Star"));
        spawner.asteroid = Host.MakePrefab(new GameObject("Asteroid"));
        spawner.SpawnStarFrequency = 4;
        spawner.SpawnAsteroidFrequency = 9;
    }

    static void BuildStartMenu(GameManager manager)
    {
        Make("Game Events").AddComponent<GameEvents>();
        Make("Level Tracker").AddComponent<LevelTracker>();
        var sound = Make("Sound Manager");
        // The first AudioSource is the one GetComponent finds on this object; the second is handed
        // to SoundManager as its music player.
        sound.AddComponent<AudioSource>();
        var soundManager = sound.AddComponent<SoundManager>();
        soundManager.MusicPlayer = sound.AddComponent<AudioSource>();
        // Gives every public AudioClip field of SoundManager a clip named after the field, so none
        // of them is left null.
        foreach (var field in typeof(SoundManager).GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(soundManager, new AudioClip { name = field.Name });
        Make("Unity Ad Manager").AddComponent<UnityAdManager>();
        AddSpawner(new Vector3(0, 20, 100));

        var menu = Make("Start Menu Manager").AddComponent<StartMenuManager>();
        menu.mainMenu = Make("Main Menu");
        foreach (string tag in new[] { "Start", "Options", "Credits", "Quit", "Rate App", "Show Ad" }) AddButton(tag, menu.mainMenu);
        AddDropdown("Calmness Start", menu.mainMenu);
        menu.calmnessText = AddText("Calmness Text", menu.mainMenu);
        menu.optionsMenu = Make("Options Menu");
        foreach (string tag in new[] { "Session Length", "Auto Slow", "Random Cons" }) AddDropdown(tag, menu.optionsMenu);
        // Options is on both the main menu and the options panel; TogglePanel hides one whenever
        // it shows the other, so Player.Press finds only one of them on screen.
        foreach (string tag in new[] { "Mute Music", "Reset Tutorial", "Options" }) AddButton(tag, menu.optionsMenu);
        menu.creditsMenu = Make("Credits Menu");
        AddButton("Credits", menu.creditsMenu);
        menu.quitMenu = Make("Quit Menu");
        AddButton("Yes Quit", menu.quitMenu);
        AddButton("No Quit", menu.quitMenu);
        menu.welcomeMenu = Make("Welcome Menu");
        AddButton("Begin", menu.welcomeMenu);
    }

    static void BuildLevel(GameManager manager)
    {
        // The pick's range of twelve matches the twelve empty slots given to SkyBoxManager further
        // down.
        Make("Skybox Cycle Manager").AddComponent<SkyboxCycleManager>().SkyNebulaPickerNumber = UnityEngine.Random.Range(0, 12);
        Make("Toggle Views").AddComponent<ToggleViews>();
        Make("PH Last Moving Dot");

        var ps = Make("PS Manager").AddComponent<PSManager>();
        ps.dotActivatedPS = Prefab<ParticleSystem>("Dot Activated PS");
        ps.dotShimmerPS = Prefab<ParticleSystem>("Dot Shimmer PS");

        // Both dot renderers share this material, whose tint is StarColor; Player.StarsLit counts
        // the enabled renderers with that tint.
        var star = new Material { name = "Star" };
        star.SetColor("_TintColor", StarColor);
        // The dot is a prefab tree with Static Dot, Moving Dot and Line under one root. The
        // references set between their scripts below point inside that tree, so Instantiate
        // re-points them at each clone's own parts.
        var dot = Host.MakePrefab(new GameObject("Dot"));
        var staticDot = Make("Static Dot", dot);
        staticDot.AddComponent<MeshRenderer>().sharedMaterial = star;
        var movingDot = Make("Moving Dot", dot);
        var movingRenderer = movingDot.AddComponent<MeshRenderer>();
        movingRenderer.sharedMaterial = star;
        // The moving dot starts hidden with its collider off; Player treats an enabled collider as
        // a showing dot, and Line.CompleteLine turns both on for the next dot.
        movingRenderer.enabled = false;
        movingDot.AddComponent<SphereCollider>().enabled = false;
        movingDot.AddComponent<AudioSource>().clip = new AudioClip { name = "dotActivated" };
        var trigger = movingDot.AddComponent<MovingDotTrigger>();
        var lineObject = Make("Line", dot);
        var lineRenderer = lineObject.AddComponent<LineRenderer>();
        // Line.Awake reads startWidth as the width to restore after the zoom.
        lineRenderer.startWidth = lineRenderer.endWidth = 0.5f;
        lineRenderer.sharedMaterial = manager.lineMat1;
        var line = lineObject.AddComponent<Line>();
        staticDot.AddComponent<StaticDot>()._movingDotTrigger = trigger;
        trigger._line = line;
        line._movingDotTrigger = trigger;

        var patterns = Make("Cons Patterns").AddComponent<ConsPatterns>();
        for (int p = 0; p < 10; p++)
        {
            var pattern = Make("Pattern " + p);
            pattern.transform.position = new Vector3(0, 10, 150);
            pattern.AddComponent<LinkingDots>().Dot = dot;
            var zoom = pattern.AddComponent<PatternZoom>();
            zoom.expandSpeed = 0.5f;
            zoom.zoomSpeed = 50;
            zoom.zoomSpeed2 = 100;
            zoom.riseSpeed = zoom.riseSpeed2 = 40;
            zoom.rotateSpeed = zoom.rotateSpeed2 = 5;
            // Patterns cycle through 3, 4 and 5 dots: pattern 0 has 3, pattern 4 has 4 and pattern
            // 5 has 5.
            int dots = 3 + p % 3;
            for (int i = 0; i < dots; i++)
            {
                // Spawns sit evenly round a circle of radius 20, turned by 0.6 radians per pattern
                // and raised by their index. For pattern 0, spawn 0 the angle is 0, so it lands at
                // the world position (20, 10, 150).
                double angle = p * 0.6 + i * 2 * Math.PI / dots;
                Make("Dot Spawn " + i, pattern).AddComponent<DotSpawnGO>().transform.position =
                    new Vector3((float)(20 * Math.Cos(angle)), 10 + (float)(10 * Math.Sin(angle)) + i, 150 + p);
            }
            // Inactive when the builder ends, so LinkingDots and PatternZoom wake only on the
            // pattern that ConsPatterns.Awake activates.
            pattern.SetActive(false);
            patterns.consPatternsList.Add(pattern);
        }
        AddText("End of Session Text", null).gameObject.AddComponent<EndofSessionText>();
        var auroras = Make("Aurora Manager").AddComponent<AuroraManager>();
        auroras.Auroras = new[] { Make("Aurora 1", auroras.gameObject).transform, Make("Aurora 2", auroras.gameObject).transform };
        Make("Sky Box Manager").AddComponent<SkyBoxManager>().skyBoxMat = new Material[12];
        AddSpawner(new Vector3(0, 0, 0));
    }

    static void BuildEndMenu(GameManager manager)
    {
        var menu = Make("End Menu Manager").AddComponent<EndMenuManager>();
        menu.beforeCalmness = AddText("Before Calmness", null);
        menu.afterCalmness = AddText("After Calmness", null);
        // GO3 further down is a bare object; the other four fields here hold button objects.
        menu.restart = AddButton("Restart", null);
        menu.rateApp = AddButton("Rate App", null);
        menu.GO0 = AddButton("Quit End Menu", null);
        // Yes Quit reuses a start menu tag; the lists only ever hold one scene's buttons, so the
        // two never meet.
        menu.GO1 = AddButton("Yes Quit", null);
        menu.GO2 = AddButton("No Quit End Menu", null);
        menu.GO3 = Make("GO3");
        AddDropdown("Calmness End", null);
    }
}
