/*
 * Checks the rules behind the jobs by raising GameEvents and setting LevelTracker fields directly,
 * with player gaze and Wait only where timing matters. xUnit builds a new instance for each fact,
 * so the constructor starts a fresh game before every test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, run through the game's own classes.</summary>
public class RuleTests : GameTest
{
    public RuleTests() => StartGame();

    [Fact]
    public void RandomConstellationDoesNotRepeatUntilAllTenAreUsed()
    {
        var tracker = LevelTracker.instance;
        // Ten calls to CallAnotherLevel must give each index from 0 to 9 exactly once; sorting the
        // picks must give 0 to 9.
        var picked = Enumerable.Range(0, 10).Select(i => { GameEvents.CallAnotherLevel(); return tracker.randomConstellation; }).ToList();
        Assert.Equal(Enumerable.Range(0, 10), picked.OrderBy(p => p));

        // The eleventh call finds every pattern used, so it clears the list, logs the limit
        // message and starts again at 0.
        GameEvents.CallAnotherLevel();
        Assert.Equal(0, tracker.randomConstellation);
        Assert.Equal(new[] { 0 }, tracker.PatternAlreadyUsedList);
        Assert.Contains("pick random limit reached", output.ToString());
        GameEvents.CallAnotherLevel();
        // With 0 now in the used list, the next pick must be another index.
        Assert.NotEqual(0, tracker.randomConstellation);

        GameEvents.CallRestart();
        // Restart clears the used list.
        Assert.Empty(tracker.PatternAlreadyUsedList);
    }

    [Fact]
    public void AutoSlowFactorFallsAcrossTheSessionOnlyWhenOn()
    {
        var tracker = LevelTracker.instance;
        tracker.isAutoSlow = true;
        // With auto slow on, the factor drops by 5 per level: 25 at level 0, 20 at level 1, and 15
        // at level 2.
        foreach (var (level, factor) in new[] { (0, 25f), (1, 20f), (2, 15f) })
        {
            tracker.currentLevel = level;
            GameEvents.CallAutoSlowChanged();
            Assert.Equal(factor, tracker.autoSlowFactor, 3);
        }
        tracker.isAutoSlow = false;
        GameEvents.CallAutoSlowChanged();
        // The level is still 2 from the loop, so getting 25 shows that with auto slow off the
        // factor ignores the level.
        Assert.Equal(25f, tracker.autoSlowFactor);
    }

    [Fact]
    public void NextLevelStepsForwardAndWrapsToZeroAfterTheLastPattern()
    {
        StartLevel();
        LevelTracker.instance.currentLevel = 3;
        GameEvents.CallLoadNextLevel();
        Assert.Equal(4, LevelTracker.instance.currentLevel);

        // Advancing from the last pattern index wraps the level round to 0.
        LevelTracker.instance.currentLevel = ConsPatterns.instance.consPatternsList.Count - 1;
        GameEvents.CallLoadNextLevel();
        Assert.Equal(0, LevelTracker.instance.currentLevel);
    }

    [Fact]
    public void WithoutRandomConstellationsTheLevelPicksThePattern()
    {
        LevelTracker.instance.isRandomeConstellation = false;
        LevelTracker.instance.currentLevel = 4;
        StartLevel();
        // With random constellations off, the current level chooses the pattern, here the one at
        // index 4.
        Assert.Same(ConsPatterns.instance.consPatternsList[4], ActivePattern);
    }

    [Fact]
    public void ALineGrowsOnlyWhileItsMovingDotIsGazedAndKeepsWhatItGrew()
    {
        StartLevel();
        var line = LinkingDots.instance.LineArray[0];
        var dots = LinkingDots.instance.MovingDotArray;
        // A line starts with zero length, both points on its static dot.
        Assert.Equal(line.pointA, line.pointB);

        player.Gaze(true);
        player.Wait(0.2f);
        player.Gaze(false);
        Vector3 grown = line.pointB;
        Assert.NotEqual(line.pointA, grown);
        // A second with no gaze must leave the grown end where it stopped.
        player.Wait(1);
        Assert.Equal(grown, line.pointB);
        // Only the first moving dot's collider is on, so the second dot cannot be gazed at yet.
        Assert.True(dots[0].GetComponent<SphereCollider>().enabled);
        Assert.False(dots[1].GetComponent<SphereCollider>().enabled);

        player.Gaze(true);
        player.Wait(2);
        // Two more seconds of gaze take the line all the way to the next static dot and hide the
        // moving dot.
        Assert.Equal(line.nextStaticDotPos, line.pointB);
        Assert.False(dots[0].GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void TheLastMovingDotCompletesTheLevelOnce()
    {
        StartLevel();
        int completions = 0;
        GameEvents.GameEventsHandler count = () => completions++;
        // The handler counts how often the level-complete event fires over 8 seconds of gaze. It
        // is removed afterward because the static event outlives the test.
        GameEvents.EventLevelComplete += count;
        player.Gaze(true);
        player.Wait(8);
        GameEvents.EventLevelComplete -= count;
        Assert.Equal(1, completions);
    }

    [Fact]
    public void TheCloseViewZoomsOutLessFar()
    {
        // The close view is set before the level loads. It must stop the zoom between 250 and 300,
        // short of the 350 or more in the default view.
        PlayerPrefsManager.SetToggleView(1);
        StartLevel();
        LinkEveryStar();
        Assert.InRange(ActivePattern.transform.position.z, 250f, 300f);
        Assert.True(OnScreen("Continue"));
    }
}
