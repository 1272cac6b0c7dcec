using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test a job, driven through the host's own commands.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartingASessionGoesThroughRecenterToLevelZero()
    {
        StartGame();
        player.Press("Start");
        player.Wait(3);
        Assert.Equal(Scenes.Recenter, Scene);
        // Setting a non-zero level first means the later assert shows that Begin Session resets
        // the level to 0.
        LevelTracker.instance.currentLevel = 2;
        player.Press("Begin Session");
        player.Wait(3);
        Assert.Equal(Scenes.Level, Scene);
        Assert.Equal(0, LevelTracker.instance.currentLevel);
        // The pattern on show must be the one at the tracker's random index, not just any active
        // pattern.
        Assert.Same(ConsPatterns.instance.consPatternsList[LevelTracker.instance.randomConstellation], ActivePattern);
    }

    [Fact]
    public void TheTutorialIsShownOnceThenLeadsToRecenter()
    {
        // A fresh temporary prefs file lets the first-play flag of 0 take effect and be saved, and
        // the second Player below reads it back.
        string prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        StartGame(0, prefs);
        // While the welcome panel is up, Start is not on screen, so Press reports that it failed
        // instead of pressing it.
        Assert.Equal("no Start button on screen", player.Press("Start"));
        player.Press("Begin");
        Assert.Equal(Scenes.Tutorial, Scene);
        for (int i = 0; i < 4; i++) player.Press("Welcome Next");
        player.Wait(3);
        Assert.Equal(Scenes.Recenter, Scene);
        Assert.Contains("Follow it with your gaze", output.ToString());

        // A new Player opens the same file. Start can be pressed only if finishing the tutorial
        // left the first-play flag saved there.
        player = new Player(prefs);
        Assert.Equal("pressed Start", player.Press("Start"));
        File.Delete(prefs);
    }

    [Fact]
    public void StartMenuPanelsToggleAgainstTheMainMenu()
    {
        StartGame();
        bool quit = false;
        System.Action quitting = () => quit = true;
        // Each tuple names the button that opens a panel, a button found only inside that panel,
        // and the button that closes it again.
        foreach (var (open, inside, close) in new[] { ("Options", "Mute Music", "Options"), ("Credits", "Credits", "Credits"), ("Quit", "Yes Quit", "No Quit") })
        {
            player.Press(open);
            Assert.True(OnScreen(inside));
            Assert.False(OnScreen("Start"));
            player.Press(close);
            Assert.True(OnScreen("Start"));
        }
        player.Press("Quit");
        // The handler is attached only around Yes Quit, so the earlier Quit and No Quit round does
        // not count. It is removed again because the static event outlives this test.
        Application.quitting += quitting;
        player.Press("Yes Quit");
        Application.quitting -= quitting;
        Assert.True(quit);
    }

    [Fact]
    public void ResetTutorialBringsTheWelcomePanelBack()
    {
        StartGame();
        // A non-zero count makes the reset by Reset Tutorial observable.
        PlayerPrefsManager.SetNumberOfSessionsStarted(4);
        player.Press("Options");
        player.Press("Reset Tutorial");
        Assert.Equal(0, PlayerPrefsManager.GetNumberOfSessionsStarted());
        // The start menu is reloaded and given a second, so the panel check sees a menu built
        // after the reset.
        SceneManager.LoadScene(Scenes.StartMenu);
        player.Wait(1);
        Assert.True(OnScreen("Begin"));
        Assert.False(OnScreen("Start"));
    }

    [Fact]
    public void OptionDropdownsAndTheCalmnessBeforeSetTheSession()
    {
        StartGame();
        var tracker = LevelTracker.instance;
        // The tracker starts at 1; picking 4 must change both the field and the rating text that
        // is written out.
        Assert.Equal(1, tracker.calmnessRatingStart);
        player.Pick("Calmness Start", 4);
        Assert.Equal(4, tracker.calmnessRatingStart);
        Assert.Contains("[text] Calmness rating before this session = 4", output.ToString());

        player.Press("Options");
        player.Pick("Session Length", 1);
        player.Pick("Auto Slow", 1);
        // Random Cons is moved to 1 and then back to 0 because the stub Dropdown invokes
        // onValueChanged only when the value changes. A direct pick of 0 from 0 would run no
        // handler.
        player.Pick("Random Cons", 1);
        player.Pick("Random Cons", 0);
        // Session Length index 1 maps to 5 levels, and index 0 maps to 3 below.
        Assert.Equal(5, tracker.sessionLength);
        Assert.True(tracker.isAutoSlow);
        Assert.False(tracker.isRandomeConstellation);
        player.Pick("Session Length", 0);
        Assert.Equal(3, tracker.sessionLength);
    }

    [Fact]
    public void MusicPlaysTheSavedTrackUntilMuted()
    {
        player = new Player(null);
        PlayerPrefsManager.SetFirstTimePlay(1);
        // Saved track index 2 is expected to play the clip named music3, so the index counts from
        // zero.
        PlayerPrefsManager.SetMusicTrack(2);
        player.Press("Options");
        Assert.Contains("[sound] music3", output.ToString());
        Assert.True(SoundManager.instance.MusicPlayer.isPlaying);
        player.Press("Mute Music");
        Assert.False(SoundManager.instance.MusicPlayer.isPlaying);
    }

    [Fact]
    public void RateAppOpensTheStoreAndShowAdShowsAnAd()
    {
        StartGame();
        player.Press("Rate App");
        player.Press("Show Ad");
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.MeditationVR", output.ToString());
        Assert.Contains("[ad] an ad was shown", output.ToString());
    }

    [Fact]
    public void ALevelIsLinkedStarByStarThenZoomsOutAndRedraws()
    {
        StartGame();
        StartLevel();
        var dots = LinkingDots.instance;
        for (int i = 0; i < dots.StaticDotArray.Length; i++)
            Assert.InRange(dots.StaticDotArray[i].transform.position.y - dots.dotSpawnPosList[i].y, -0.71f, 0);
        // Only the first moving dot can be gazed at when the level begins.
        Assert.True(dots.MovingDotArray[0].GetComponent<SphereCollider>().enabled);
        Assert.True(OnScreen("Another Level"));
        Assert.Equal(0, Player.StarsLit());

        LinkEveryStar();
        Assert.Equal(dots.StaticDotArray.Length, Player.StarsLit());
        // Linking every star pushes the pattern to a depth of at least 350, which is farther than
        // the close view in RuleTests.
        Assert.True(ActivePattern.transform.position.z >= 350);
        var lines = dots.LineArray;
        for (int i = 0; i < lines.Length - 1; i++)
        {
            // Assert.Equal on Vector3 goes through Equals, so end points within 1e-5 of the next
            // static dot count as equal.
            Assert.Equal(dots.StaticDotArray[i + 1].transform.position, lines[i].pointB);
            Assert.Equal(0.5f, lines[i].GetComponent<LineRenderer>().startWidth);
        }
        // After completion, Continue replaces Another Level.
        Assert.True(OnScreen("Continue"));
        Assert.False(OnScreen("Another Level"));
        Assert.Contains("[sound] constellationActivated", output.ToString());
    }

    [Fact]
    public void ContinueLoadsTheNextLevelOnAnotherConstellation()
    {
        StartGame();
        // The test raises the game-start event directly and waits 14 seconds, instead of going
        // through the menus.
        GameEvents.CallGameStart();
        player.Wait(14);
        GameObject first = ActivePattern;
        LinkEveryStar();
        player.Press("Continue");
        player.Wait(3);
        Assert.Equal(1, LevelTracker.instance.currentLevel);
        // The constellation shown after Continue must differ by name from the one just linked.
        Assert.NotEqual(first.name, ActivePattern.name);
    }

    [Fact]
    public void TheSessionsLastLevelOffersEndSessionAndStartOverWithClosingMessages()
    {
        StartGame();
        // With level 2 set, this level counts as the session's last, so End Session and Start Over
        // appear in place of Continue.
        LevelTracker.instance.currentLevel = 2;
        StartLevel();
        LinkEveryStar();
        Assert.True(OnScreen("End Session"));
        Assert.True(OnScreen("Start Over"));
        Assert.False(OnScreen("Continue"));
        // The closing messages are timed, so 24 seconds pass before the output is searched for all
        // three.
        player.Wait(24);
        string said = output.ToString();
        Assert.Contains("reached the end of your session", said);
        Assert.Contains("close your eyes and meditate", said);
        Assert.Contains("end the session to exit VR", said);
    }

    [Fact]
    public void EndSessionShowsBothRatingsAndRestartGoesBackToTheStartMenu()
    {
        StartGame();
        var tracker = LevelTracker.instance;
        player.Pick("Calmness Start", 2);
        StartLevel();
        // End Session is not on screen during a level that is still being played, so the test
        // raises the end-session event itself.
        Assert.Equal("no End Session button on screen", player.Press("End Session"));
        GameEvents.CallEndSession();
        player.Wait(3);
        Assert.Equal(Scenes.EndMenu, Scene);
        // Restart stays hidden until the after-session calmness is picked.
        Assert.False(OnScreen("Restart"));

        player.Pick("Calmness End", 5);
        Assert.Contains("[text] Calmness rating before this session = 2", output.ToString());
        Assert.Contains("[text] Calmness rating after this session = 5", output.ToString());
        player.Press("Quit End Menu");
        Assert.True(OnScreen("Yes Quit") && OnScreen("No Quit End Menu"));
        Assert.False(OnScreen("Restart") || OnScreen("Quit End Menu"));
        player.Press("No Quit End Menu");
        Assert.True(OnScreen("Restart") && OnScreen("Quit End Menu"));

        player.Press("Restart");
        player.Wait(3);
        Assert.Equal(Scenes.StartMenu, Scene);
        // The same LevelTracker survives the trip from the end menu back to the start menu.
        Assert.Same(tracker, LevelTracker.instance);
    }

    [Fact]
    public void StartOverAnotherLevelAndResetLevelReloadTheLevel()
    {
        StartGame();
        LevelTracker.instance.currentLevel = 2;
        StartLevel();
        LinkEveryStar();
        player.Press("Start Over");
        player.Wait(3);
        // Start Over sends the session back to level 0.
        Assert.Equal(0, LevelTracker.instance.currentLevel);

        player.Wait(10);
        int used = LevelTracker.instance.PatternAlreadyUsedList.Count;
        player.Press("Another Level");
        player.Wait(3);
        // Another Level marks one more pattern as used.
        Assert.Equal(used + 1, LevelTracker.instance.PatternAlreadyUsedList.Count);

        player.Wait(10);
        string pattern = ActivePattern.name;
        player.Press("Reset Level");
        player.Wait(3);
        // Reset Level reloads the same pattern.
        Assert.Equal(pattern, ActivePattern.name);
        // The level scene is loaded four times: once by StartLevel, then by Start Over, Another
        // Level and Reset Level.
        Assert.Equal(4, output.ToString().Split("[scene] 01 Scene1").Length - 1);
    }

    [Fact]
    public void TestKeysCompleteTheLevelEndTheSessionAndPickAConstellation()
    {
        StartGame();
        StartLevel();
        // Space completes the level at once, lighting every static dot, and Another Level is
        // hidden just as after linking by gaze.
        player.Key(KeyCode.Space);
        Assert.Equal(LinkingDots.instance.StaticDotArray.Length, Player.StarsLit());
        Assert.False(OnScreen("Another Level"));
        player.Key(KeyCode.E);
        Assert.Contains("reached the end of your session", output.ToString());
        int used = LevelTracker.instance.PatternAlreadyUsedList.Count;
        // H picks another constellation and adds one entry to the used list.
        player.Key(KeyCode.H);
        Assert.Equal(used + 1, LevelTracker.instance.PatternAlreadyUsedList.Count);
    }
}
