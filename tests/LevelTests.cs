/*
 * Runs the example's scenes, registered by Scenes.Register, through menus, level start, clock,
 * candies, exit, results, ads, buttons, death and screenshots. Most checks read the console lines
 * World captures, either in order with World.Printed or by count, alongside PlayerPrefs and object
 * state. World.Load resets, loads a scene and runs one frame. Tests that need other scenes add
 * them with Host.AddScene before loading.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the example's scenes hold: level select, start, candies, exit, results, buttons, clock, death.</summary>
public class LevelTests
{
    [Fact]
    public void TappingALevelPipeFadesTheMenuOutAndLoadsThatLevel()
    {
        World.Load("Menu");
        Host.Run(1.1f);
        Renderer fade = World.Find("FadeMenu").renderer;
        Assert.False(fade.enabled);
        Transform pipe = World.Find("PipeLevel1").transform;

        // The tap at (358, 384) is expected to land on the level 1 pipe. The pipe then bounces
        // while the fade's alpha rises, before Level1 loads.
        Input.Press(358, 384);
        Host.Frame(1 / 60f);
        Input.Release();
        Host.Run(0.2f);
        Assert.NotEqual(1, pipe.localScale.x);
        Assert.InRange(fade.material.color.a, 0.2f, 0.8f);
        Host.Run(0.4f);

        World.Printed("scene Menu", "sound menu 1", "text LevelNumber: 0", "sound pop 1", "scene Level1");
    }

    [Fact]
    public void ARedirectSceneLoadsItsNextLevelAtOnce()
    {
        World.Start();
        Scenes.Register();
        // This scene holds only a ChangeLevel whose nextLevel is Level2, and two frames are enough
        // for Level2 to load.
        Host.AddScene("Redirect", () => World.Add<ChangeLevel>("ChangeLevel").nextLevel = "Level2");
        Application.LoadLevel("Redirect");
        Host.Run(2 / 60f);
        World.Printed("scene Redirect", "scene Level2");
    }

    [Fact]
    public void TheStartPipeLaunchesTheBodyAlongItsUpAxisThenStartsTheLevel()
    {
        World.Load("Level1");
        Host.Run(0.6f);
        World.Printed("event PIPE_TOUCH", "sound mola 1", "event START", "event PAUSE_CLOSED");
        Assert.False(Scenes.Body.rigidbody2D.isKinematic);
        // The body leaves the pipe at speed 10 along an up axis turned 45 degrees, so its x
        // velocity is 10·sin(π/4) ≈ 7.071.
        Assert.Equal(10 * Mathf.Sin(Mathf.PI / 4), Scenes.Body.rigidbody2D.velocity.x, 3);
    }

    [Fact]
    public void WithHelpAtStartTheLaunchWaitsForTheHelpToClose()
    {
        World.Start();
        Scenes.Register();
        // ShowHelpAtStart is set after Scenes.Level builds the scene. The body must stay kinematic
        // until HELP_CLOSED and PAUSE_CLOSED are raised.
        Host.AddScene("Help", () => { Scenes.Level(); Scenes.Camera.GetComponent<CamControl>().ShowHelpAtStart = true; });
        Application.LoadLevel("Help");
        Host.Run(1);
        Assert.True(Scenes.Body.rigidbody2D.isKinematic);

        GameGUI.GAME_EVENT(EventTypes.HELP_CLOSED);
        GameGUI.GAME_EVENT(EventTypes.PAUSE_CLOSED);
        Host.Run(0.5f);
        World.Printed("event HELP", "event HELP_CLOSED", "event PIPE_TOUCH", "sound mola 1");
    }

    [Fact]
    public void TheClockCountsDownStopsWhilePausedAndRunsOutOnce()
    {
        World.Load("Level1");
        Host.Run(1);
        Scenes.Body.gameObject.SetActive(false);
        Host.Run(1);
        Scenes.Gui.Pause();
        // Counts the Time labels printed so far, and two paused seconds must add none.
        int shown = World.Lines.Count(l => l.StartsWith("label Time"));
        Host.Run(2);
        Assert.Equal(shown, World.Lines.Count(l => l.StartsWith("label Time")));

        Scenes.Gui.PauseOFF();
        Host.Run(120);
        // The clock starts at 02:00, and 120 more seconds run it out. LAST_SECONDS and TIME_OVER
        // must each appear exactly once.
        World.Printed("label Time: 02:00", "label Time: 01:59", "event LAST_SECONDS", "event HIT", "event TIME_OVER", "show TimesupWindow");
        Assert.Equal(1, World.Count("event LAST_SECONDS"));
        Assert.Equal(1, World.Count("event TIME_OVER"));
    }

    [Fact]
    public void EatingBothCandiesCountsThemAndOpensTheExit()
    {
        World.Load("Level1");
        Host.Run(1.5f);
        World.Printed("sound mordida 1", "event SUJA_BOCA", "label Candies: 1/2", "sound mordida 1", "event SUJA_BOCA", "event ABRE_TAMPA", "label Candies: 2/2");
        Assert.Equal(0, World.Found("Candy"));
        Assert.DoesNotContain(World.Listeners, l => l is Wave);
        Assert.Equal(200, GameGUI.score);
        Assert.Equal(3, PlayerPrefs.GetInt("nbiscoitos"));
    }

    [Fact]
    public void TheOpenExitShowsItselfThenTakesTheBodyAndEndsTheLevel()
    {
        World.Load("Level1");
        // Steps frame by frame until ABRE_TAMPA is printed, capped at 300 frames (5 s at 60 fps).
        for (int frame = 0; frame < 300 && World.Count("event ABRE_TAMPA") == 0; frame++) Host.Frame(1 / 60f);
        Vector3 stopped = Scenes.Body.position;
        Host.Run(0.5f);
        Assert.Equal(stopped, Scenes.Body.position);
        Assert.True(Scenes.Camera.transform.position.x > stopped.x + 1);
        Host.Run(0.4f);
        Assert.False(World.Find("Tampa").rigidbody.isKinematic);
        Assert.True(World.Find("CanoFront").activeSelf);

        Host.Run(1.5f);
        World.Printed("event ABRE_TAMPA", "event PAUSE", "sound mola 1", "event PAUSE_CLOSED", "sound cano 1", "event STOP_TIMER", "event END_LEVEL");
        Assert.False(Scenes.Body.gameObject.activeSelf);
        // Destroying CanoEnd must also remove its handler from GAME_EVENT, as read through
        // World.Listeners.
        Object.Destroy(World.Find("CanoEnd"));
        Host.Frame(1 / 60f);
        Assert.DoesNotContain(World.Listeners, l => l is CanoEnd);
    }

    [Fact]
    public void TheResultsCountTheScoreGiveStarsAndSaveTheRecord()
    {
        World.Load("Level1");
        Host.Run(8);
        int best = PlayerPrefs.GetInt("Level1highscores");
        // Only a range is checked for the best score. The same value must then appear in the
        // highscore, analytics and score lines.
        Assert.InRange(best, 1100, 1200);
        Assert.Equal(4, PlayerPrefs.GetInt("Level1"));
        World.Printed("event END_LEVEL", "show EndWindow", "show New", "label Highscore: " + best, "analytics gameOver Level1=" + best,
            "analytics Rate", "sound coins 1", "label Score: " + best);
        World.Printed("sound star 1", "show Star1", "sound star 1", "show Star2", "sound star 1", "show Star3");
        Assert.Contains(World.Lines, l => l.StartsWith("review "));
    }

    /// <summary>
    /// In the first row the new best of 1200 replaces the saved 1100 and New shows once. In the
    /// second row the saved 1300 is kept and New is not shown. rank3 sits just above rank2, so
    /// Star3 never shows, and the saved star count becomes 3 unless 4 was saved.
    /// </summary>
    [Theory]
    [InlineData(1100, 1200, 1, 0, 3)]
    [InlineData(1300, 1300, 0, 4, 4)]
    public void EachRankMetAddsAStarAndTheBestScoreAndStarsAreKeptUnlessBeaten(int saved, int kept, int newShown, int savedStars, int stars)
    {
        World.Load("Level1");
        Scenes.Body.gameObject.SetActive(false);
        PlayerPrefs.SetInt("Level1highscores", saved);
        PlayerPrefs.SetInt("Level1", savedStars);
        Scenes.Gui.rank1 = 100;
        Scenes.Gui.rank2 = 120;
        Scenes.Gui.rank3 = 120.01f;
        GameGUI.GAME_EVENT(EventTypes.END_LEVEL);
        Host.Run(3);
        Assert.Equal(stars, PlayerPrefs.GetInt("Level1"));
        Assert.Equal(0, World.Count("show Star3"));
        Assert.Equal(kept, PlayerPrefs.GetInt("Level1highscores"));
        Assert.Equal(newShown, World.Count("show New"));
    }

    [Theory]
    [InlineData("Level1", 0, "")]
    [InlineData("Level3", 0, "ad iAd banner top|ad Chartboost interstitial Default")]
    [InlineData("Level6", 0, "ad AdMob banner SmartBannerLandscape TopCenter|ad iAd banner bottom|ad Chartboost interstitial Default")]
    [InlineData("Level6", 1, "")]
    public void EachLevelGetsItsAdsUnlessTheyAreRemoved(string level, int removeads, string ads)
    {
        World.Start();
        Scenes.Register();
        World.MoreLevels();
        PlayerPrefs.SetInt("removeads", removeads);
        Application.LoadLevel(level);
        Host.Frame(1 / 60f);
        GameGUI.GAME_EVENT(EventTypes.END_LEVEL);
        // Lines ending in "destroyed" are dropped, so only the ads requested are compared, in
        // order and joined by "|". Level1, and removeads 1, request none.
        Assert.Equal(ads, string.Join("|", World.Lines.Where(l => l.StartsWith("ad ") && !l.EndsWith("destroyed"))));
    }

    [Fact]
    public void ButtonsRaiseTheirEventsAndLoadTheNextOrTheSameLevelWithTheCandiesRecounted()
    {
        World.Load("Level1");
        Host.Run(0.2f);
        Scenes.Gui.Pause();
        Scenes.Gui.PauseOFF();
        Scenes.Gui.NextLevel();
        Host.Run(1);
        // The candy count of 2 is checked after the next level loads and again after Reset, so
        // each load recounts rather than adding.
        Assert.Equal(2, Candy.nCandy);
        Scenes.Gui.Reset();
        Host.Run(1);
        World.Printed("event PAUSE", "event SOM_ON", "event MUSIC_ON", "event PAUSE_CLOSED", "event PASSAR_FASE", "scene Level2", "event TRY_AGAIN", "scene Level2");
        Assert.Equal(2, Candy.nCandy);
    }

    [Theory]
    [InlineData(9, "Menu")]
    [InlineData(10, "Menu 1")]
    [InlineData(19, "Menu 2")]
    public void MenuGoesToTheMenuOfTheLevelsBuildIndex(int index, string menu)
    {
        World.Start();
        Scenes.Register();
        World.MoreLevels();
        // Build index 9 is expected to lead to Menu, 10 to Menu 1 and 19 to Menu 2, the last two
        // being added by MoreLevels.
        Application.LoadLevel(index);
        Host.Frame(1 / 60f);
        Scenes.Gui.Menu();
        Host.Run(1);
        World.Printed("event SELECT_LEVEL", "scene " + menu);
    }

    [Fact]
    public void AHitBurstsTheBodyIntoItsPiecesAndTheLevelStartsAgain()
    {
        World.Load("Level1");
        Host.Run(0.1f);
        Vector3 eye = World.Find("EyeLeft").transform.position;
        GameGUI.GAME_EVENT(EventTypes.HIT);
        // The eye's piece is expected as a clone at the eye's position, moving upward with physics
        // on, while the eye's renderer is hidden.
        Rigidbody2D piece = World.Find("PieceLeft(Clone)").rigidbody2D;
        Assert.Equal(eye, piece.transform.position);
        Assert.False(piece.isKinematic);
        Assert.True(piece.velocity.y > 0);
        Assert.False(World.Find("EyeLeft").renderer.enabled);

        Host.Run(1.8f);
        // "scene Level1" appears twice: once for the first load and once for the restart after
        // TRY_AGAIN.
        World.Printed("event HIT", "event TRY_AGAIN", "scene Level1", "scene Level1");
    }

    [Fact]
    public void TheVKeySavesAScreenshot()
    {
        World.Load("Level1");
        Input.PressKey(KeyCode.V);
        Host.Frame(1 / 60f);
        // Single requires exactly one screenshot line. The file it names must hold more than 8
        // bytes, and is then deleted.
        string file = World.Lines.Single(l => l.StartsWith("screenshot ")).Substring("screenshot ".Length);
        Assert.Matches(@"^screen\d+\.png$", file);
        Assert.True(File.ReadAllBytes(file).Length > 8);
        File.Delete(file);
    }
}
