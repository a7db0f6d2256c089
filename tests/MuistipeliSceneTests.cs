/*
 * Tests the memory-game scene by running command scripts through HostRun and checking its text
 * output and its saved prefs file. Most tests build a script, let Board learn the card positions
 * from a probe run, and append clicks that flip every pair. The output is split on the scene
 * header, so each part covers what was printed from one screen dump up to the next. Win joins the
 * opening commands, the pair clicks and the return from the win view, and Count tallies log lines
 * in one part.
 */
using System.Text.RegularExpressions;
using Xunit;

public class MuistipeliSceneTests
{
    const string Four = "load 5\nclick FourPairs\n";
    const string Wins = "wait 0.6\nclick WinBackButton\n";
    /// <summary>
    /// Prefs with the four- and twelve-pair sizes passed, written before the timed tests and
    /// compared in full after a timed win.
    /// </summary>
    const string Passed = "{\"PassedFourPairs\":1,\"PassedTwelvePairs\":1}";

    /// <summary>
    /// A click on each card of the board the commands lead to, a pair's two cards side by side: a seeded
    /// run repeats, so a probe run from the same saved data shows where each pair lies.
    /// </summary>
    static string[] Board(HostRun host, string commands)
    {
        // The probe copies the host's prefs file before the host runs anything, so it replays the
        // whole script, earlier wins included, from the same saved state.
        using var probe = new HostRun();
        if (File.Exists(host.Prefs)) File.Copy(host.Prefs, probe.Prefs);
        // OrderBy is stable, so both cards of a pair stay next to each other even where the names
        // sort out of numeric order, such as Pair10 before Pair2.
        return Regex.Matches(probe.Run(commands + "objects\n"), @"/Card \((\S+), (\S+), \S+\) (Pair\d+)")
            .OrderBy(m => m.Groups[3].Value)
            .Select(m => $"mouse down {m.Groups[1]} {m.Groups[2]}\nmouse up {m.Groups[1]} {m.Groups[2]}\n").ToArray();
    }

    static string Win(HostRun host, string commands) => commands + string.Concat(Board(host, commands)) + Wins;

    /// <summary>
    /// Splitting on the part gives one more piece than the number of non-overlapping matches: "a X
    /// b X" gives three pieces, so 2.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;

    [Fact]
    public void WinningASizeUnlocksTheNextNowAndOnANewRun()
    {
        using var host = new HostRun();
        string first = host.Run(Win(host, "load 5\nscreen\nclick FourPairs\n") + "screen\n");
        // Everything before the last scene header covers every screen dump except the final one.
        string start = first.Substring(0, first.LastIndexOf("scene "));
        Assert.Contains("button TutorialButton [NormalIcon]\n", start);
        Assert.Contains("button FourPairs [NormalIcon]\n", start);
        Assert.Contains("button SixPairs [LockIcon] (locked)", start);
        Assert.DoesNotContain("SixPairsLabel", start);
        // Only the final screen, after the win, shows SixPairs unlocked together with its label.
        Assert.Contains("button SixPairs [NormalIcon]\ntext SixPairsLabel \"6\"", first.Substring(start.Length));
        string again = host.Run("load 5\nscreen\n");
        Assert.Contains("button SixPairs [NormalIcon]\n", again);
        Assert.Contains("button EightPairs [LockIcon] (locked)", again);
    }

    [Fact]
    public void TwelvePairsShowTheTimerToggleAndTwelveTimedTheDifficultToggle()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"PassedTenPairs\":1,\"PassedTimedTenPairs\":1}");
        // This is only a script, never run on its own; the Win on the next line probes the board
        // with it as its prefix.
        string twelve = Win(host, "load 5\nclick TwelvePairs\n") + "screen\n";
        string output = host.Run(Win(host, twelve + "click TimerToggle\nclick TwelvePairs\n") + "screen\n");
        // parts[1] is the menu after the twelve-pair win and parts[2] the menu after the timed
        // twelve-pair win.
        string[] parts = output.Split("scene MuistipeliScene\n");
        Assert.Contains("toggle TimerToggle off", parts[1]);
        Assert.DoesNotContain("DifficultToggle", parts[1]);
        Assert.Contains("toggle DifficultToggle off", parts[2]);
        Assert.Contains("\"PassedTimedTwelvePairs\":1", File.ReadAllText(host.Prefs));
    }

    [Fact]
    public void CardsFlipMatchStayUpMissFlipBackAndTheLastPairWins()
    {
        using var host = new HostRun();
        string[] card = Board(host, Four);
        // Cards 0, 2 and 4 come from three different pairs, so the third click lands while two
        // unmatched cards are up, and parts[0] must log only two flips.
        string output = host.Run(Four + "show FourPair1(Clone)\n" + card[0] + card[2] + card[4] + "screen\nobjects\nwait 1\nscreen\nobjects\n" +
                                 card[0] + card[1] + "wait 0.6\nscreen\n" + string.Concat(card.Skip(2)) + "wait 0.6\nscreen\n");
        string[] parts = output.Split("scene MuistipeliScene\n");
        Assert.Contains("scale (0.6, 0.6, 0.6)", parts[0]);
        Assert.Equal(2, Count(parts[0], "sound SoundManager: CardFlip"));
        Assert.Equal(2, Count(parts[1], "/Card/Face "));
        // The NoMatch sound falls in parts[1], so it is logged during the one-second wait after
        // the objects dump that still shows two faces.
        Assert.Contains("sound SoundManager: NoMatch", parts[1]);
        Assert.Equal(0, Count(parts[2], "/Card/Face "));
        Assert.Contains("sound SoundManager: PairMatched", parts[2]);
        Assert.Contains("text MatchText \"1/4\"", parts[3]);
        Assert.Contains("sound SoundManager: Win", parts[3]);
        Assert.Contains("text MatchText \"4/4\"\nbutton WinBackButton", parts[4]);
    }

    [Fact]
    public void TheTutorialWinsSilentlySavesNothingAndTurnsTheTimerOff()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"PassedTwelvePairs\":1}");
        string tutorial = "load 5\nclick TimerToggle\nclick TutorialButton\n";
        // The timer is switched on before the tutorial starts, yet parts[1] must show no timer
        // text.
        string output = host.Run(tutorial + "screen\n" + string.Concat(Board(host, tutorial)) + "wait 0.6\nscreen\nclick WinBackButton\nscreen\n");
        string[] parts = output.Split("scene MuistipeliScene\n");
        Assert.DoesNotContain("TimerText", parts[1]);
        Assert.Contains("text MatchText \"2/2\"\nbutton WinBackButton", parts[2]);
        Assert.DoesNotContain("sound SoundManager: Win", output);
        Assert.Contains("button TutorialButton [LockIcon]\n", parts[3]);
        Assert.Contains("toggle TimerToggle off", parts[3]);
        // The prefs must equal the seeded text exactly, so a tutorial win writes no key.
        Assert.Equal("{\"PassedTwelvePairs\":1}", File.ReadAllText(host.Prefs));
    }

    [Fact]
    public void TheClockCountsTenSecondsAPairAndAtZeroTheGameIsOver()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, Passed);
        // With four pairs the clock starts at 40, ten seconds a pair; one second later it reads
        // 39, and after 39 more it reaches zero.
        string output = host.Run("load 5\nclick TimerToggle\nscreen\nclick FourPairs\nscreen\nwait 1\nscreen\nwait 39\nscreen\n" +
                                 "mouse down -3 1.5\nmouse up -3 1.5\nobjects\nshow GameManager\n");
        string[] parts = output.Split("scene MuistipeliScene\n");
        Assert.Contains("button SixPairs [LockIcon] (locked)", parts[1]);
        Assert.Contains("text TimerText \"40\"", parts[2]);
        Assert.Contains("text TimerText \"39\"", parts[3]);
        Assert.Contains("button GameOverBackButton", parts[4]);
        Assert.DoesNotContain("SettingsButton", parts[4]);
        Assert.DoesNotContain("/Card ", parts[4]);
        // The click after time runs out must flip nothing, and no card lines appear in the dump
        // that follows it.
        Assert.DoesNotContain("CardFlip", output);
        Assert.Contains("gameStarted = False", parts[4]);
    }

    [Fact]
    public void ATimedWinStopsTheClockAndUnlocksTheNextTimedSize()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, Passed);
        string open = "load 5\nclick TimerToggle\nclick FourPairs\n";
        // All pairs are matched, then 40 seconds pass, more than the four-pair limit, so a running
        // clock would have ended the game.
        string output = host.Run(open + string.Concat(Board(host, open)) + "wait 40\nscreen\nclick WinBackButton\nscreen\n");
        Assert.DoesNotContain("GameOverBackButton", output);
        Assert.Contains("button SixPairs [NormalIcon]", HostRun.LastScreen(output));
        // An exact match: the timed key must be appended after the existing ones, in that order.
        Assert.Equal(Passed.Replace("}", ",\"PassedTimedFourPairs\":1}"), File.ReadAllText(host.Prefs));
    }

    [Fact]
    public void DifficultModeTradesTwoCardsOverASecondAndTheBoardCanStillBeWon()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"PassedTwelvePairs\":1,\"PassedTimedTwelvePairs\":1}");
        string open = "load 5\nclick DifficultToggle\nclick FourPairs\n";
        // Dumps are taken at 0, 3.3 and 4.3 seconds, and the board is probed after 4.3 seconds so
        // that the clicks hit the traded positions.
        string output = host.Run(open + "objects\nwait 3.3\nscreen\nobjects\nwait 1\nscreen\nobjects\n" +
                                 string.Concat(Board(host, open + "wait 4.3\n")) + "wait 0.6\nscreen\n");
        // Each of the first three parts holds one objects dump, reduced here to its card lines.
        string[][] cards = output.Split("scene MuistipeliScene\n").Take(3)
            .Select(part => Regex.Matches(part, @"\S+/Card \(.*").Select(m => m.Value).ToArray()).ToArray();
        Assert.Equal(2, cards[1].Except(cards[0]).Count());
        Assert.DoesNotContain(cards[1].Except(cards[0]), line => Regex.IsMatch(line, @"\((-?\d+), (-?1\.5), 0\)"));
        Assert.Equal(2, cards[2].Except(cards[0]).Count());
        // Compared as sorted position strings, the board holds the same set of places, so the
        // cards swap places rather than move to new ones.
        Assert.Equal(cards[0].Select(c => Regex.Match(c, @"\(.*\)").Value).Order(), cards[2].Select(c => Regex.Match(c, @"\(.*\)").Value).Order());
        Assert.Contains("sound SoundManager: Win", output);
    }

    [Fact]
    public void SettingsHideTheCardsAndTheWaysBackClearTheBoardAndLeave()
    {
        using var host = new HostRun();
        string output = host.Run(Four + "click SettingsButton\nscreen\nobjects\nclick ContinueButton\nscreen\nobjects\n" +
                                 "click SettingsButton\nclick SizeMenuButton\nscreen\nobjects\nshow GameManager\nclick MenuViewButton\nclick MainMenuButton\nscreen\n");
        string[] parts = output.Split("scene MuistipeliScene\n");
        Assert.Equal(0, Count(parts[1], "/Card "));
        Assert.Equal(8, Count(parts[2], "/Card "));
        Assert.Equal(0, Count(parts[3], "/Card "));
        Assert.Contains("button FourPairs", parts[3]);
        Assert.Contains("gameStarted = False", parts[3]);
        Assert.Contains("scene SampleScene", parts[3]);
    }

    [Fact]
    public void ANewBoardCountsItsPairsFromNaught()
    {
        using var host = new HostRun();
        // After the first win a second four-pair board is opened, and the probe reads this new
        // layout.
        string won = Win(host, Four) + "click FourPairs\n";
        string[] card = Board(host, won);
        string output = host.Run(won + "screen\n" + card[0] + card[1] + "wait 0.6\nscreen\n");
        string[] parts = output.Split("scene MuistipeliScene\n");
        Assert.Contains("text MatchText \"0/4\"", parts[1]);
        Assert.Contains("text MatchText \"1/4\"", parts[2]);
        // One Win sound in the whole output means the single matched pair on the second board does
        // not count as a win.
        Assert.Equal(1, Count(output, "sound SoundManager: Win"));
    }
}
