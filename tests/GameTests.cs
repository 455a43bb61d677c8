/*
 * Drives the example host through typed lines, as a console player would, then checks the active
 * scene, object positions, shown texts, time scale, cursor and the death counts saved as text
 * files. Each test gets a fresh temporary data directory seeded from the build's Assets folder and
 * a freshly loaded menu. The engine's state is static and shared, so parallel runs are turned off.
 * The helpers look objects up by name among active ones only, so a destroyed or deactivated object
 * reads as null.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's own scenes with typed lines, on fresh save files.
public class GameTests
{
    /// <summary>
    /// Start clicks the first level's button. Dodge and Back hold d and then a for three frames
    /// each, and they are used as a pair in the runs that reach the end.
    /// </summary>
    const string Start = "click PlayLevel1", Dodge = "d 3", Back = "a 3";

    public GameTests()
    {
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets")))
        {
            File.Copy(file, Path.Combine(Application.dataPath, Path.GetFileName(file)));
        }
        Host.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Host.Run(line);
        }
    }

    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeSelf);

    static Vector3 At(string name) => Find(name).transform.position;

    static string Shown(string name) => Find(name).GetComponent<TMP_Text>().text;

    static string Scene => SceneManager.GetActiveScene().name;

    static PlayerMvmnt Movement => Find("Player").GetComponent<PlayerMvmnt>();

    /// <summary>
    /// The count names the file, so "level" reads levelDeaths.txt in the current data directory;
    /// Save writes the same file.
    /// </summary>
    static int Saved(string count) => int.Parse(File.ReadAllText(Path.Combine(Application.dataPath, count + "Deaths.txt")));

    static void Save(string count, int deaths) => File.WriteAllText(Path.Combine(Application.dataPath, count + "Deaths.txt"), deaths.ToString());

    [Fact]
    public void MenuButtonsLoadLevelsAndQuit()
    {
        Play("click PlayGame");
        Assert.Equal("Level 1", Scene);
        // Host.Start reloads the menu between clicks, because once a level has loaded there is no
        // MainMenu left for the next click to reach.
        Host.Start();
        Play("click PlayLevel4");
        Assert.Equal("Level 4", Scene);
        Host.Start();
        Play("click QuitGame");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void MenuShowsLifetimeDeaths()
    {
        Save("lifeTime", 7);
        Play("1");
        Assert.Equal("You Have Died: 7 Times!", Shown("Menu Score"));
    }

    [Fact]
    public void PlayerIsPushedSteeredAndFollowed()
    {
        Play(Start, "space", "space", "10");
        Assert.True(At("Player").z > 1);
        Play("d 2");
        Assert.True(At("Player").x > 0);
        Play("a 5");
        Assert.True(At("Player").x < 0);
        // The camera is placed by an offset of -5 on z, and the range lets it trail that position
        // by up to one unit.
        Assert.InRange(At("Camera").z, At("Player").z - 6, At("Player").z - 5);
        Assert.Equal(At("Player").y + 2, At("Camera").y);
    }

    [Fact]
    public void CrashShattersSlowsTimeAndRestartsWithTheCount()
    {
        Play(Start, "space", "space", "40");
        Assert.Null(Find("Obstacle 1"));
        Assert.Equal(20, At("Fractured Obstacle").z);
        Assert.Equal(0.4f, Time.timeScale);
        Assert.False(Movement.enabled);
        Assert.Equal("1", Shown("Score"));
        // These assertions bracket the restart. After 124 more frames the player is still away
        // from the start, and two single frames later the player is back at z 0 with one death
        // saved to both the level and total counts.
        Play("124");
        Assert.NotEqual(0, At("Player").z);
        Assert.Null(Find("Level Complete"));
        Play("1", "1");
        Assert.Equal(0, At("Player").z);
        Assert.Equal((1, 1), (Saved("level"), Saved("total")));
        Assert.Equal("1", Shown("Score"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FallingOffTheTrackEndsTheRun()
    {
        Play(Start, "d 10", "30");
        Assert.True(At("Player").y < -1);
        Assert.Equal("1", Shown("Score"));
        Play("50");
        Assert.Equal(1, Saved("level"));
    }

    [Fact]
    public void HudShowsThisLevelsDeaths()
    {
        Save("level", 2);
        Play(Start, "1");
        Assert.Equal("2", Shown("Score"));
    }

    [Fact]
    public void FinishingShowsTheUiStopsThePushAndGoesOn()
    {
        Save("level", 2);
        Play(Start, "space", "space", Dodge, Back, "60");
        Assert.NotNull(Find("Level Complete"));
        Assert.Equal(0f, Movement.speed);
        Play("space");
        Assert.Equal("Level 2", Scene);
        Assert.Equal(0, Saved("level"));
        Host.Start();
        Play("click PlayLevel5", "space", "space", Dodge, Back, "100", "space");
        Assert.Equal("Final Screen", Scene);
    }

    [Fact]
    public void EscapeSavesAndReturnsToTheMenu()
    {
        // Escape is pressed on the first of 63 frames. The scene is still Level 1 afterwards, and
        // one more frame finds the menu loaded.
        Play(Start, "space", "space", "40", "escape 63");
        Assert.Equal("Level 1", Scene);
        Play("1");
        Assert.Equal("Menu", Scene);
        Assert.Equal((0, 1), (Saved("level"), Saved("total")));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void CursorShowsInTheMenuAndHidesInLevels()
    {
        Cursor.visible = false;
        Play("1");
        Assert.True(Cursor.visible);
        Play(Start, "1");
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void TutorialPopUpsHoldThenStartThePlayer()
    {
        Play(Start, "5");
        Assert.Equal(0, At("Player").z);
        Assert.Null(Find("Pop-up 2"));
        Play("space", "1");
        Assert.Null(Find("Pop-up 1"));
        Assert.NotNull(Find("Pop-up 2"));
        Play("space", "space");
        Assert.NotNull(Find("Pop-up 3"));
        Assert.Equal(3000f, Movement.speed);
    }

    [Fact]
    public void FinalScreenShowsTheRunTotalAndEscapeZeroesIt()
    {
        Save("total", 3);
        Save("level", 1);
        Save("lifeTime", 5);
        // Build index 6 opens the final screen directly, skipping the menu and levels.
        Engine.Load(6);
        Play("1");
        Assert.Equal("Across All Levels You Died 3 Times!", Shown("Final Score"));
        Play("escape");
        Assert.Equal("Menu", Scene);
        Assert.Equal((0, 1, 5), (Saved("total"), Saved("level"), Saved("lifeTime")));
    }

    // Saving across scenes and runs, after the final screen has zeroed the run total.
    [Fact]
    public void LifetimeDeathsGrowAfterTheTotalIsReset()
    {
        Save("lifeTime", 3);
        Play(Start, "space", "space", "40", "125", "escape 25");
        Host.Start();
        Play("1");
        Assert.Equal("You Have Died: 4 Times!", Shown("Menu Score"));
        Assert.Equal(1, Saved("total"));
    }

    [Fact]
    public void CrashAfterFinishingCountsNoDeath()
    {
        Play(Start, "space", "space", Dodge, Back, "60");
        // Moving the obstacle 3 units ahead of the player after the level is finished makes the
        // crash come while the completion screen is already shown.
        Find("Obstacle 1").transform.position = At("Player") + new Vector3(0, 0, 3);
        Play("130");
        Assert.Null(Find("Obstacle 1"));
        Assert.NotNull(Find("Level Complete"));
        Assert.Equal("0", Shown("Score"));
    }

    [Fact]
    public void CrashAndFallTogetherCountOneDeath()
    {
        Play(Start, "d 10", "30");
        // Placing the obstacle on a player who is already falling off the side makes the crash and
        // the fall happen in one run, yet the saved level count reads 1.
        Find("Obstacle 1").transform.position = At("Player");
        Play("125");
        Assert.Equal(1, Saved("level"));
    }

    [Fact]
    public void HittingWhatIsNotAnObstacleCountsNoDeath()
    {
        Play(Start, "space", "space");
        // Once retagged, the obstacle still shatters on contact, but the crash leaves movement
        // running and adds no death.
        Find("Obstacle 1").tag = "Untagged";
        Play("40");
        Assert.Null(Find("Obstacle 1"));
        Assert.True(Movement.enabled);
        Assert.Equal("0", Shown("Score"));
    }
}
