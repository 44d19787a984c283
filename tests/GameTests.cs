using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the story, on the example's level 0, through the stand-in's frames and taps.
/// Each frame takes 20 ms, so the n-th frame of a test runs at (n - 1) * 0.02 s.
/// </summary>
public class GameTests
{
    readonly List<string> log = new List<string>();

    public GameTests()
    {
        Player.report = log.Add;
        Player.Start(Scene.Build);
    }

    /// <summary>
    /// Runs one frame with the button released at the object's kept point.
    /// </summary>
    void Tap(string name)
    {
        Player.Frame(Scene.taps[name]);
    }

    /// <summary>
    /// Checks only that each line is present, not their order or what else was logged.
    /// </summary>
    void Saw(params string[] lines)
    {
        foreach (var line in lines)
            Assert.Contains(line, log);
    }

    /// <summary>
    /// Picks the apple, washes it or not, uses the tool at 0.04 s and waits for the ending.
    /// </summary>
    void Finish(bool washed, string tool)
    {
        // These are three frames at 0.00, 0.02 and 0.04, and the empty frame keeps the tool tap at
        // 0.04 either way. Wait(12) then ends with the clock at 12.06, so a following tap runs at
        // 12.06.
        Tap("Object003");
        if (washed)
            Tap("keranutama");
        else
            Player.Frame();
        Tap(tool);
        Player.Wait(12);
    }

    [Fact]
    public void Greeting()
    {
        // Runs frames from 0.00 to 28.98.
        Player.Wait(29);
        Saw("1.00 narator shown", "1.00 narator plays hai", "1.00 sound musik plays", "1.00 sound salam plays",
            "1.00 sound musik volume 0.7", "28.00 sound musik volume 1");
    }

    [Fact]
    public void TargetFoundAndLost()
    {
        Player.Wait(2);
        // This call runs between frames, so it reports at 2.00, and kedetek below reports at 4.00.
        Scene.story.lostDetect();
        Player.Wait(2);
        Scene.story.kedetek();
        Saw("3.00 narator plays hai", "4.00 sound musik volume 0.2", "4.00 narator hidden", "4.00 sound salam stops");
        Tap("Object003");
        Tap("talenan");
        Player.Wait(12);
        log.Clear();
        Scene.story.lostDetect();
        Player.Wait(2);
        // The taps ran at 4.00 and 4.02, so Wait(12) ended at 16.04. The exact list shows that
        // nothing else is reported in the next two seconds.
        Assert.Equal(new[] { "16.04 sound salam stops" }, log);
    }

    [Fact]
    public void Pick()
    {
        Tap("talenan");
        // The exact match shows that tapping talenan before the apple reports nothing.
        Assert.Equal(new[] { "0.00 level 0 loaded" }, log);
        Tap("Object003");
        Player.Wait(9);
        Saw("0.02 snowwhiteambil plays ambilapple", "4.02 camerascene1 shown", "4.02 sound selanjutnya plays",
            "8.02 camerascene1 hidden");
    }

    [Fact]
    public void Wash()
    {
        Tap("Object003");
        Tap("keranutama");
        Player.Wait(8);
        Saw("0.02 snowwhiteambil hidden", "0.02 snowwhitenyuci shown", "0.02 snowwhitenyuci plays cuciapple",
            "2.02 air shown", "7.02 air hidden");
    }

    [Theory, InlineData(true), InlineData(false)]
    public void Cut(bool washed)
    {
        Finish(washed, "talenan");
        Saw("0.04 snowwhitemotong plays motongapple", "0.04 apple shown");
        Saw(washed
            ? new[] { "9.04 camerascene4 shown", "9.04 snowmotongmenang plays makan", "9.04 sound menanglg plays" }
            : new[] { "11.04 camerascene2 shown", "11.04 sound sakitperut plays" });
    }

    [Theory, InlineData(true), InlineData(false)]
    public void BlendThenReplay(bool washed)
    {
        Finish(washed, "blender");
        // After Finish this tap runs at 12.06, and the level reloads at the end of that same
        // frame.
        Tap("replay1");
        Saw("0.04 blender hidden", "0.04 gelas hidden", "0.04 tutpblender hidden", "0.04 snowwhiteblender plays blending",
            "12.06 level 0 loaded");
        Saw(washed
            ? new[] { "4.04 before shown", "4.04 after hidden", "5.04 before hidden", "5.04 after shown",
                "11.04 camerascene3 shown", "11.04 snowminum plays minum", "11.04 sound menanglg plays" }
            : new[] { "11.04 camerascene2 shown", "11.04 sound sakitperut plays" });
    }

    [Fact]
    public void ReplayStartsOver()
    {
        Tap("Object003");
        Tap("talenan");
        Player.Wait(12);
        Tap("replay1");
        Tap("Object003");
        // The reload happens before the clock advances, so it logs at 12.04, and the next tap hits
        // Object003 of the rebuilt level at 12.06.
        Saw("12.04 level 0 loaded", "12.06 snowwhiteambil plays ambilapple");
    }

    [Fact]
    public void NarratorTap()
    {
        Tap("Object002");
        Assert.Equal(new[] { "0.00 level 0 loaded" }, log);
        Player.Wait(2);
        // Wait(2) started at 0.02, so this tap runs at 2.02.
        Tap("Object002");
        Saw("2.02 narator plays hai", "2.02 sound salam stops", "2.02 sound salam plays");
    }

    [Fact]
    public void BackQuits()
    {
        Player.Frame(null, KeyCode.Escape);
        Assert.True(Player.quit);
        Saw("0.00 quit");
    }

    [Fact]
    public void FigureTapReplaysGreeting()
    {
        Tap("objbajudankaki");
        Player.Wait(14);
        Saw("0.00 sound musik volume 0.3", "0.00 sound _man plays salam", "0.00 narator plays salambebi",
            "13.00 sound musik volume 1");
    }
}
