/*
 * Checks the menus, level progress, countdown, timer and race controls with xunit facts. Each test
 * builds a scene with the example's own builders, feeds it typed actions and reads three things:
 * console output, which objects are active, and the engine's statics. Output swaps Console.Out
 * while an action runs. Run passes each line to Program.Act, which also runs the frames that
 * follow it. StartMenu and StartRace reset the state that each test depends on. That state is
 * static and PlayerPrefs lives in a file, so the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state (main_menu.levelNo, Time.timeScale, AudioListener.pause, PlayerPrefs).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a scene with the example's own builders, drives the scripts with the example's
/// typed actions and frames, and reads what a player would see and hear.
/// </summary>
public class GameTests
{
    static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally, so an action that throws still hands the console back before
            // the next test writes to it.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Each line runs as it would in the example, frames included. The captured text holds the
    /// sounds, ads, URLs and refusals that those frames print.
    /// </summary>
    static string Run(params string[] lines) => Output(() => Array.ForEach(lines, Program.Act));

    static GameObject Find(string name) => Host.Objects.Find(o => o.name == name);

    /// <summary>
    /// Throws NullReferenceException when no object has the name, because Find then returns null.
    /// </summary>
    static bool Shows(string name) => Find(name).activeInHierarchy;

    static bool[] Tyres() => new[] { Shows("Left_Tyre"), Shows("Right_Tyre"), Shows("Center_Tyre") };

    /// <summary>
    /// True where a level button can be clicked; index 0 is Level1.
    /// </summary>
    static bool[] Unlocked() =>
        Enumerable.Range(1, 10).Select(i => Find("Level" + i).GetComponent<Button>().interactable).ToArray();

    /// <summary>A fresh start of the program, with "levels" stored as given or missing.</summary>
    static void StartMenu(int? levels = null)
    {
        // Removing the file makes GetInt return 0 for every key, as on a first start. File.Delete
        // does not throw when the file is missing.
        File.Delete("PlayerPrefs.txt");
        if (levels != null) PlayerPrefs.SetInt("levels", levels.Value);
        // Reset because a sound test may leave audio paused, and that would mark every click sound
        // " (muted)".
        AudioListener.pause = false;
        Program.Start();
    }

    static void StartRace(int level)
    {
        // Loads the race without running a frame, so its scripts start in the first frame the test
        // runs. This is why timer tests wait one frame before reading the text.
        Host.quit = false;
        // levelNo is static and is what BuildRace reads, so setting it here skips the menu.
        main_menu.levelNo = level;
        Program.Load(Program.RaceLevel);
    }

    [Fact]
    public void MenuPanelsSwitchWithTheirClickSound()
    {
        StartMenu();
        // Trim drops the newline. The Menu object holds the menu's only AudioSource, so each panel
        // switch prints one click.
        Assert.Equal("sound: Menu", Run("click Play").Trim());
        Assert.True(Shows("selection"));
        Assert.False(Shows("Main_menu"));
        Assert.Equal("sound: Menu", Run("click Back").Trim());
        Assert.True(Shows("Main_menu"));
        Assert.False(Shows("selection"));
        Assert.Equal("sound: Menu", Run("click More").Trim());
        Assert.True(Shows("moreDlg"));
        Run("click Cancel");
        Assert.False(Shows("moreDlg"));
        Assert.True(Shows("Main_menu"));
    }

    [Fact]
    public void TryItOpensTheStorePage()
    {
        StartMenu();
        // The first line is More's click sound, so index 1 is the first thing TryIt prints.
        Assert.StartsWith("open URL: https://", Run("click More", "click TryIt").Split('\n')[1]);
    }

    [Fact]
    public void SoundTogglePausesAudioAndSoundOffPlaysItsClickHeard()
    {
        StartMenu();
        Run("click soundON");
        Assert.True(Shows("soundOFF"));
        Assert.False(Shows("soundON"));
        Assert.True(AudioListener.pause);
        Assert.True(audioONOFF.isSound);
        string heard = Run("click soundOFF");
        Assert.True(Shows("soundON"));
        Assert.False(AudioListener.pause);
        Assert.False(audioONOFF.isSound);
        // The soundOFF click is heard without "(muted)", which shows that audio is unpaused before
        // that click plays.
        Assert.Contains("sound: Menu", heard);
        Assert.DoesNotContain("muted", heard);
    }

    [Fact]
    public void QuitDialogRequestsAdsNoClosesItAndYesQuits()
    {
        StartMenu();
        string ads = Run("click Quit");
        Assert.True(Shows("quitshow"));
        Assert.False(Shows("Main_menu"));
        // The three ad requests come in this order, with no click sound among them.
        Assert.Equal("ad requested: banner\nad requested: native\nad requested: quit\n", ads);
        Run("click No");
        Assert.False(Shows("quitshow"));
        Assert.True(Shows("Main_menu"));
        Run("click Quit");
        // Yes prints only the quit line and sets the flag that ends Main's loop.
        Assert.Equal("quit\n", Run("click Yes"));
        Assert.True(Host.quit);
    }

    [Fact]
    public void EscapeClosesTheMoreGamesDialogElseTogglesTheQuitDialog()
    {
        StartMenu();
        // Act records Escape, and the frame after it reads the key. From the more-games dialog
        // this returns to the main menu without opening the quit dialog.
        Run("click More", "key Escape");
        Assert.False(Shows("moreDlg"));
        Assert.False(Shows("quitshow"));
        Assert.True(Shows("Main_menu"));
        Run("key Escape");
        Assert.True(Shows("quitshow"));
        Run("key Escape");
        Assert.False(Shows("quitshow"));
        Assert.True(Shows("Main_menu"));
    }

    [Fact]
    public void EscapeAfterNoOpensTheQuitDialogAgain()
    {
        StartMenu();
        // No must leave the menu in a state where a further Escape opens the quit dialog again.
        Run("key Escape", "click No", "key Escape");
        Assert.True(Shows("quitshow"));
    }

    [Fact]
    public void LevelButtonShowsLoadingThenLoadsTheRaceAfterTheFrame()
    {
        StartMenu();
        Run("click Play");
        // Clicking the button directly runs no frame. The load request therefore stays pending,
        // and level 0 stays loaded until Program.Frame runs.
        string ad = Output(() => Find("Level1").GetComponent<Button>().Click());
        Assert.Equal("ad requested: interstitial\n", ad);
        Assert.True(Shows("loading"));
        Assert.False(Shows("selection"));
        Assert.Equal(0, Application.loadedLevel);
        Program.Frame();
        Assert.Equal(Program.RaceLevel, Application.loadedLevel);
        Assert.Equal(1, main_menu.levelNo);
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void StoredLevelsUnlockTheirButtonsAndALockedLevelCannotBeClicked()
    {
        StartMenu(levels: 3);
        Run("click Play");
        Assert.Equal(new[] { true, true, true, false, false, false, false, false, false, false }, Unlocked());
        // The refusal is the whole output: a locked button runs no listener, so no click sound or
        // ad appears, and the frame after it loads nothing.
        Assert.Equal("can't click Level4\n", Run("click Level4"));
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Shows("selection"));
    }

    [Fact]
    public void NoStoredLevelsUnlockNothing()
    {
        StartMenu();
        Run("click Play");
        Assert.Equal(1, Unlocked().Count(unlocked => unlocked));
    }

    [Fact]
    public void FinishingALevelOpensTheNextOnTheNextStart()
    {
        StartMenu(levels: 4);
        Run("click Play", "click Level4", "finish");
        Assert.True(Shows("LevelComplete"));
        // Start without StartMenu keeps the PlayerPrefs file, as a relaunch would. Level5 then
        // loads, so finishing level 4 stored at least 5.
        Program.Start();
        Run("click Play", "click Level5");
        Assert.Equal(Program.RaceLevel, Application.loadedLevel);
        Assert.Equal(5, main_menu.levelNo);
    }

    [Fact]
    public void FinishingTheLastLevelLeavesEveryLevelOpenOnTheNextStart()
    {
        StartMenu(levels: 10);
        Run("click Play", "click Level10", "finish");
        Program.Start();
        Run("click Play");
        Assert.All(Unlocked(), Assert.True);
    }

    [Fact]
    public void FinishingNeverLowersTheStoredLevel()
    {
        StartMenu(levels: 8);
        StartRace(4);
        Run("finish");
        // Finishing level 4 with 8 stored leaves 8, not 5.
        Assert.Equal(8, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void CountdownReleasesPlayerAndOpponentsTogetherAtFourSeconds()
    {
        StartRace(1);
        var racers = new Behaviour[] { Find("Player").GetComponent<RCCCarControllerV2>() }
            .Concat(new[] { 1, 2, 3 }.Select(i => Find("Opponent" + i).GetComponent<SWS.splineMove>())).ToArray();
        // 0.5 s is 4 frames and 3.5 s is 28 more, 32 frames or 4 s in all. At that point Go shows
        // while the racers are still disabled. One more frame hides Go and enables all four
        // racers.
        string sounds = Run("wait 0.5");
        Assert.True(Shows("Count_3"));
        sounds += Run("wait 3.5");
        Assert.True(Shows("Go"));
        Assert.False(Shows("Count_1"));
        Assert.All(racers, racer => Assert.False(racer.enabled));
        Run("wait 0.125");
        Assert.False(Shows("Go"));
        Assert.All(racers, racer => Assert.True(racer.enabled));
        Assert.Equal("sound: Sound_Three\nsound: Sound_Two\nsound: Sound_One\nsound: Sound_Go\n", sounds);
    }

    [Fact]
    public void TimerCountsDownFromTheLevelsTime()
    {
        StartRace(1);
        Run("wait 5");
        // 40 frames of 0.125 s take level 1's timer from 060 to 055, always shown as three digits.
        Assert.Equal("055", Find("Time").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData(3, "060")]
    [InlineData(4, "100")]
    [InlineData(8, "110")]
    public void TimerStartsAtTheTimeOfTheLevelsGroup(int level, string shown)
    {
        StartRace(level);
        // One frame lets the timer scripts start before the text is read.
        Run("wait 0.125");
        Assert.Equal(shown, Find("Time").GetComponent<Text>().text);
    }

    [Fact]
    public void TimerAtZeroShowsGameOverAndStopsTime()
    {
        StartRace(1);
        // 59 s is 472 frames and GameOver is still hidden. The two further seconds bring the total
        // to 61 s, past the 60 s that level 1 starts from.
        Run("wait 59");
        Assert.False(Shows("GameOver"));
        Run("wait 1", "wait 1");
        Assert.Equal("000", Find("Time").GetComponent<Text>().text);
        Assert.True(Shows("GameOver"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SteeringButtonsShowOnlyTheirSidesTyreWhileHeld()
    {
        StartRace(5);
        Run("wait 0.125");
        // The press and release steps only change tyres if Left and Right have steering classes
        // for level 5. After the first frame, only the centre tyre shows.
        Assert.Equal(new[] { false, false, true }, Tyres());
        Run("press Right");
        Assert.Equal(new[] { false, true, false }, Tyres());
        Run("release Right");
        Assert.Equal(new[] { false, false, true }, Tyres());
        Run("press Left");
        Assert.Equal(new[] { true, false, false }, Tyres());
    }

    [Fact]
    public void PedalPlaysAllTenCyclesWhileHeld()
    {
        StartRace(1);
        var cycles = Enumerable.Range(1, 10).Select(i => Find("Cycle" + i).GetComponent<Animation>()).ToArray();
        // Press and release send OnPointerDown and OnPointerUp to Pedal's animationstop, which
        // starts or stops all ten Animations.
        Run("press Pedal");
        Assert.All(cycles, cycle => Assert.True(cycle.isPlaying));
        Run("release Pedal");
        Assert.All(cycles, cycle => Assert.False(cycle.isPlaying));
    }

    [Fact]
    public void WheelTurnsFifteenDegreesAFrame()
    {
        StartRace(1);
        Run("wait 1");
        // 1 s is 8 frames at 15 degrees each, 120 degrees in all; the angle wraps at 360.
        Assert.Equal(8 * 15, Find("Wheel").transform.eulerAngles.y);
    }
}
