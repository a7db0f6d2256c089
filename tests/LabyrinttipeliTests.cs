/*
 * Rides the maze bike game by dragging the bike between world points, then checks panels, sounds,
 * the saved prefs and the positions of the bike, people and camera. The maps lie side by side
 * along x, so ToGoal can reach any map's goal from its start. AllGoals chains all five with the
 * Continue clicks between them. The time trial toggle is checked absent in a fresh run and present
 * once WinState 1 is in the prefs.
 */
using Xunit;

public class LabyrinttipeliTests
{
    // The scene's objects start on the frame after the load; the wait lets them.
    const string Load = "load Labyrinttipeli\nwait 0.02\n";
    const string Start = Load + "click StartButton\n";

    /// <summary>A drag of the bike from one world point to another, let go there.</summary>
    static string Ride(string from, string to) => $"touch began {from}\ntouch moved {to}\ntouch ended {to}\n";

    /// <summary>Each map starts at x = 50 × its number, with its goal 30 further on.</summary>
    static string ToGoal(int map) => Ride($"{50 * map} 0", $"{50 * map + 29} 0");

    /// <summary>The five goals in a row; map 1 is ridden as given.</summary>
    static string AllGoals(string map1) => ToGoal(0) + "click ContinueButton\n" + map1 + "click ContinueButton\n" +
        ToGoal(2) + "click ContinueButton\n" + ToGoal(3) + "click ContinueButton\n" + ToGoal(4) + "wait 0.02\n";

    /// <summary>
    /// Joins the last dump's lines so a whole screen can be compared as one string.
    /// </summary>
    static string Shown(string output) => string.Join("\n", HostRun.LastScreen(output));

    [Fact]
    public void StartPanelShowsTheTutorialAndStartsTheRide()
    {
        using var host = new HostRun();
        string output = host.Run(Load + "screen\nclick TutorialShow\nscreen\nclick TutorialClose\nclick StartButton\nscreen\n");
        // The first dump is all the text before the tutorial's close button appears.
        string first = output.Substring(0, output.IndexOf("button TutorialClose"));
        Assert.Contains("button StartButton", first);
        Assert.Contains("button HomeButton", first);
        // No toggle shows anywhere in a run without saved prefs.
        Assert.DoesNotContain("toggle Toggle", output);
        Assert.DoesNotContain("button BellButton", first);
        Assert.Contains("sound StartButton: Same3Npcs", output);
        Assert.Equal("scene Labyrinttipeli\nbutton BellButton", Shown(output));
    }

    [Fact]
    public void DragMovesTheBikeOnlyFromOnItAndNotWhileTheTutorialShows()
    {
        using var host = new HostRun();
        // Four rides: one during the tutorial, one pressed at (3, 0) off the bike, and one from
        // the bike to (6, 0). Then a press at (6, 0) is moved left to (4, 1).
        string output = host.Run(Load + "click TutorialShow\n" + Ride("0 0", "5 0") + "show Bike\nclick TutorialClose\n" +
                                 Ride("3 0", "5 0") + "show Bike\n" + Ride("0 0", "6 0") + "touch began 6 0\ntouch moved 4 1\nwait 0.02\nshow Bike\nshow BikeSprite\n");
        // Two occurrences mean the bike was still at the origin after both of the first two rides.
        Assert.Equal(2, output.Split("Bike: active, position (0, 0, 0)").Length - 1);
        Assert.Contains("Bike: active, position (4, 1, 0)", output);
        Assert.Contains("flipX True", output);
    }

    [Fact]
    public void CrashShowsGameOverClosesTheLocksAndRestartGoesBackToTheFloorStart()
    {
        using var host = new HostRun();
        // The lock is shown inactive at (66, 3.5) and active again in the crash output.
        string output = host.Run(Start + ToGoal(0) + "click ContinueButton\n" + Ride("50 0", "66 3.5") + "show Map1/Lock\n" +
                                 Ride("66 3.5", "66 -5.5") + "screen\nshow Map1/Lock\n" + Ride("66 -5.5", "60 0") + "show Bike\n" +
                                 "click RestartButton\nwait 0.02\nshow Bike\n" + Ride("50 0", "55 0") + "show Bike\nscreen\n");
        Assert.Contains("Map1/Lock: inactive", output);
        Assert.Contains("sound AudioSource: Crash", output);
        // Everything from the crash sound onward.
        string crashed = output.Substring(output.IndexOf("sound AudioSource"));
        Assert.Contains("button RestartButton", crashed);
        Assert.Contains("Map1/Lock: active", crashed);
        // After the crash, the drag to (60, 0) leaves the bike at the crash point. Restart puts it
        // at map 1's start (50, 0), and it can ride again.
        Assert.Contains("Bike: active, position (66, -5.5, 0)", crashed);
        Assert.Contains("Bike: active, position (50, 0, 0)", crashed);
        Assert.Contains("Bike: active, position (55, 0, 0)", crashed);
        Assert.DoesNotContain("button RestartButton", Shown(output));
    }

    [Fact]
    public void CrashOnTheStartingMapRestartsTheMaze()
    {
        using var host = new HostRun();
        string output = host.Run(Start + Ride("0 0", "-2 0") + "click RestartButton\nwait 0.02\nscreen\nshow Bike\n");
        Assert.Contains("sound AudioSource: Crash", output);
        Assert.Contains("button StartButton", Shown(output));
        Assert.Contains("Bike: active, position (0, 0, 0)", output);
    }

    [Fact]
    public void GoalsLeadThroughTheMapsWithTipsAndTheLastWinsTheGame()
    {
        using var host = new HostRun();
        // ToGoal(2), for example, rides from (100, 0) to (129, 0). The two rides from (50, 0) to
        // (55, 0) come before and after a Continue click.
        string output = host.Run(Start + ToGoal(0) + "wait 0.04\nscreen\nshow Main Camera\n" + Ride("50 0", "55 0") + "show Bike\n" +
                                 "click ContinueButton\n" + Ride("50 0", "55 0") + "show Bike\n" + Ride("55 0", "79 0") + "wait 0.04\nscreen\n" +
                                 "click ContinueButton\n" + ToGoal(2) + "click ContinueButton\n" + ToGoal(3) + "click ContinueButton\n" +
                                 ToGoal(4) + "screen\n");
        Assert.Contains("text InfoText \"Säännöllinen", output);
        Assert.Contains("Main Camera: active, position (64, 0, -10)", output);
        // The ride before Continue leaves the bike at map 1's start; only the one after it moves
        // the bike to (55, 0).
        Assert.Contains("Bike: active, position (50, 0, 0)", output);
        Assert.Contains("Bike: active, position (55, 0, 0)", output);
        Assert.Contains("text InfoText \"Kaikenlainen", output);
        Assert.Contains("sound VictoryAudio: Cheer", output);
        Assert.Equal("scene Labyrinttipeli\nbutton BellButton\nbutton SaveButton", Shown(output));
        Assert.Contains("\"WinState\":1", File.ReadAllText(host.Prefs));
        // A new run on the same host reads the saved WinState, and the start panel offers the time
        // trial toggle, off.
        Assert.Contains("toggle Toggle off", host.Run(Load + "screen\n"));
    }

    [Fact]
    public void BellBlinksNearAPersonRingingLiftsThemAndRidingIntoOneRemovesThem()
    {
        using var host = new HostRun();
        // Rides near the first person and watches Belle across two waits. It then rings the bell
        // and, after the first goal, rides into map 1's person.
        string output = host.Run(Start + Ride("0 0", "7 0") + "wait 1.1\nshow Belle\nwait 1\nshow Belle\nclick BellButton\nwait 0.6\n" +
                                 "show StartMap/Person\n" + Ride("7 0", "29 0") + "click ContinueButton\n" + Ride("50 0", "59 0") +
                                 "wait 0.02\nshow NPCManager\nobjects NPC\n");
        // Belle sits above the bike at (7, 2.2) and is hidden after 1.1 s; the next check finds it
        // shown later.
        Assert.Contains("Belle: active, position (7, 2.2, 0), rotation (0, 0, 0), scale (1, 1, 1), tag Untagged\n  SpriteRenderer hidden", output);
        Assert.Contains("SpriteRenderer shown", output.Substring(output.IndexOf("SpriteRenderer hidden")));
        Assert.Contains("sound Bell: BellRing", output);
        Assert.Contains("StartMap/Person: active, position (10, 4.56, 0)", output);
        Assert.Matches("sound NpcGrunt: Grunt[123]", output);
        // The newline after the bracket makes four the exact list length once map 1's person is
        // removed.
        Assert.Contains("npcList = [Person, Person, Person, Person]\n", output);
        Assert.DoesNotContain("Map1/Person", output);
    }

    [Fact]
    public void TimeTrialCountsWhileRidingPausesOnTheStagePanelAndEndsTheGameAtZero()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"WinState\":1}");
        // WinState 1 is written first so the toggle can be clicked; two dumps then bracket the 2
        // second wait on the stage panel.
        string output = host.Run(Load + "click Toggle\nclick StartButton\nwait 1\n" + ToGoal(0) + "screen\nwait 2\nscreen\n" +
                                 "click ContinueButton\nwait 179\nscreen\nclick RestartButton\nwait 0.02\nscreen\n");
        // The same clock value in both dumps means it stood still during the wait.
        Assert.Equal(2, output.Split("text monkaS \"178.91977\"").Length - 1);
        // After 179 more seconds the clock is below zero, with game over and Restart shown.
        Assert.Matches("text monkaS \"-0\\.[0-9]+\"\ntext GameOverText \"\"\nbutton RestartButton", output);
        Assert.Contains("toggle Toggle off", Shown(output));
    }

    [Fact]
    public void FifthGoalScoresFiveForEachPersonStandingPlusTheTimeLeftAndStopsTheClock()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"WinState\":1}");
        string output = host.Run(Load + "click Toggle\nclick StartButton\n" + AllGoals(Ride("50 0", "59 0") + Ride("59 0", "79 0")) +
                                 "screen\nwait 181\nscreen\nclick SaveButton\nwait 0.02\n");
        Assert.Contains("sound NpcGrunt", output);
        Assert.Equal(2, output.Split("text monkaS \"179.5399\"").Length - 1);
        // The 181 s wait after the last goal brings no game over. The score 4 × 5 + 179.54 =
        // 199.54 is saved as 199.
        Assert.DoesNotContain("GameOverText", output);
        // Four people standing, 5 each, and 179.54 s left on the clock.
        Assert.Contains("\"Score\":199", File.ReadAllText(host.Prefs));
    }

    [Fact]
    public void SavingAddsThePointsToTheTotalShownOnTheMap()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"Score\":40}");
        string output = host.Run("click BicycleGame\nwait 0.02\nclick StartButton\n" + AllGoals(ToGoal(1)) + "click SaveButton\nwait 0.02\nscreen\n");
        // The 40 stored plus 25 from this run, which has no time trial, gives the 65 shown and
        // saved.
        Assert.Contains("text ScoreText \"65\"", Shown(output));
        Assert.Contains("\"Score\":65", File.ReadAllText(host.Prefs));
    }
}
