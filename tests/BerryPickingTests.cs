/*
 * Drives the BerryPicking scene end to end through HostRun. Each test types one script of load,
 * wait, click, mouse, touch, show and screen commands into a fresh host, then asserts on the
 * printed text. Most scripts begin with Started, so the opening freeze is over before any input
 * arrives, and Click turns a ground point into a press and a release. Screens cuts the output at
 * each scene header, so an assertion sees one screen plus whatever the commands after it printed.
 * Clock lists every printed timeOfDay in order, so a test can tell whether game time ran between
 * two shows.
 */
using System.Text.RegularExpressions;
using Xunit;

public class BerryPickingTests
{
    // The intro freezes the game for about 5.5 s; after this the game runs.
    const string Started = "load BerryPicking\nwait 6\n";

    /// <summary>
    /// The two values land in the world as x and z: Click(3, -2) is answered by a walk to (3, 0,
    /// -2), and Click(28, 0) leads to where the bridge message appears.
    /// </summary>
    static string Click(float x, float y) => $"mouse down {x} {y}\nmouse up {x} {y}\n";

    /// <summary>The output cut at each screen of the scene: part i holds screen i and what was printed after it.</summary>
    static string[] Screens(string output, string scene = "BerryPicking") => output.Split($"scene {scene}\n");

    /// <summary>
    /// Collects the integer after each "timeOfDay = " in print order. Two shows of DayNightCycle
    /// give two entries, and a run that never shows it gives an empty array; equal neighbours mean
    /// the clock stood still between those shows.
    /// </summary>
    static int[] Clock(string output) => Regex.Matches(output, @"timeOfDay = (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();

    [Fact]
    public void StorySwitchesImagesRoundAndTheStartButtonOnTheLastLoadsTheGame()
    {
        using var host = new HostRun();
        // Each SwitchButton click is followed by show DisplayImage, so the sprite printed after
        // the nth switch is the page that switch moved to; the third switch wraps from Story3 back
        // to Story1.
        string output = host.Run("click BerryPickingGame\nwait 0.02\nscreen\nclick SwitchButton\nshow DisplayImage\nshow StoryImage1\n" +
                                 "screen\nclick SwitchButton\nshow DisplayImage\nscreen\nclick SwitchButton\nshow DisplayImage\nscreen\n" +
                                 "click StartGameButton\nscreen\n");
        // Splits on the instructions scene's header, under which the story pages are printed. Part
        // 1 is the first screen plus the shows after the first switch; the start button is absent
        // from parts 1 and 2 and present from part 3, when the third page is on screen.
        string[] s = Screens(output, "Instructions_Berry");
        Assert.DoesNotContain("StartGameButton", s[1]);
        Assert.Contains("sprite Story2", s[1]);
        Assert.Contains("StoryImage1: inactive", s[1]);
        Assert.DoesNotContain("StartGameButton", s[2]);
        Assert.Contains("sprite Story3", s[2]);
        Assert.Contains("button StartGameButton", s[3]);
        Assert.Contains("sprite Story1", s[3]);
        Assert.Contains("button StartGameButton", s[4]);
        // The BerryPicking header is not a split point here, so the loaded game's screen stays
        // inside s[4]; LastScreen finds it from the last "scene " in the output.
        Assert.Equal("scene BerryPicking", HostRun.LastScreen(output)[0]);
    }

    [Fact]
    public void IntroTypesWhileFrozenShowsTheSecondTextThenResumesAndLaterATouchUnfreezes()
    {
        using var host = new HostRun();
        // Screens are taken 0.5 s, 3 s and 7.3 s after loading, and DayNightCycle is shown at 3 s
        // and 7.3 s. The intro is thus seen mid-typing, on its second text, and after it ends.
        string output = host.Run("load BerryPicking\nwait 0.5\nscreen\nwait 2.5\nscreen\nshow DayNightCycle\nwait 4.3\nscreen\n" +
                                 "show DayNightCycle\n" + Click(28, 0) + "wait 8.5\nclick TypeBridgeMessageButton\nwait 0.3\n" +
                                 "touch began 28 0\ntouch ended 28 0\n" + Click(20, 0) + "wait 0.2\nshow Grandma\n");
        string[] s = Screens(output);
        // The regex accepts any prefix of the first text closed by a quote on the same line, and
        // the next assert rules out the ending, so at 0.5 s the text is still only partly typed.
        Assert.Matches("text FirstText \"\\(pla[^\"]*\"\n", s[1]);
        Assert.DoesNotContain("intro 1)", s[1]);
        Assert.DoesNotContain("SecondText", s[1]);
        Assert.DoesNotContain("FirstText", s[2]);
        Assert.Contains("text SecondText \"(placeholder intro 2)\"", s[2]);
        Assert.DoesNotContain("SecondText", s[3]);
        // The clock still reads 0 at 3 s, while the intro holds the game frozen, and 1 at 7.3 s,
        // after it has resumed.
        Assert.Equal(new[] { 0, 1 }, Clock(output));
        // The bridge message froze the game; the touch unfroze it before the typing ended, so she walks.
        Assert.Contains("NavMeshAgent walking to (20, 0, 0)", s[3]);
        Assert.DoesNotContain("position (28, 0, 0)", s[3]);
    }

    [Fact]
    public void AClickOrATapOnTheGroundWalksGrandmaThereWithTheWalkAndTheClickEffect()
    {
        using var host = new HostRun();
        // ClickEffect is shown once before the click, giving the inactive line, and once after it.
        // The 2 s wait lets her reach (3, 0, -2), and the final tap at (0, 1) checks that a touch
        // is taken like a click.
        string output = host.Run(Started + "show ClickEffect\n" + Click(3, -2) + "show Grandma\nshow ClickEffect\nwait 2\nshow Grandma\n" +
                                 "touch began 0 1\ntouch ended 0 1\nshow Grandma\n");
        Assert.Contains("ClickEffect: inactive", output);
        Assert.Contains("NavMeshAgent walking to (3, 0, -2)", output);
        Assert.Contains("IsWalking=True", output);
        Assert.Contains("ClickEffect: active, position (3, 0, -2)", output);
        Assert.Contains("ParticleSystem playing", output);
        Assert.Contains("Grandma: active, position (3, 0, -2)", output);
        // Searches only from the show where she has arrived, so the IsWalking=False found is the
        // one printed at the target.
        Assert.Contains("IsWalking=False", output.Substring(output.IndexOf("Grandma: active, position (3, 0, -2)")));
        Assert.Contains("NavMeshAgent walking to (0, 0, 1)", output);
    }

    [Fact]
    public void ClicksAreIgnoredWhileFrozenPausedOrPickingAndOffTheGround()
    {
        using var host = new HostRun();
        // The 1 s wait leaves the intro freeze on, so the first click at (3, -2) is dropped. After
        // 6 s the game runs, but the Settings pause drops the second click, (3, 20) is off the
        // ground, and the click at (0, 0) comes while she picks at the bush at (5, 2).
        string output = host.Run("load BerryPicking\nwait 1\n" + Click(3, -2) + "wait 5\nclick Settings\n" + Click(3, -2) +
                                 "click ContinueButton\n" + Click(3, 20) + "show Grandma\n" + Click(5, 2) + "wait 2\n" + Click(0, 0) +
                                 "wait 1\nshow Grandma\n");
        // Splitting on "Grandma: " gives each show its own part: part 1 is the show before the
        // bush click and part 2 the last one.
        string[] shows = output.Split("Grandma: ");
        Assert.StartsWith("active, position (0, 0, 0)", shows[1]);
        Assert.Contains("NavMeshAgent standing", shows[1]);
        Assert.StartsWith("active, position (5, 0, 2)", shows[2]);
        Assert.Contains("IsPicking=True", shows[2]);
        Assert.Contains("NavMeshAgent standing", shows[2]);
    }

    [Fact]
    public void WalkingIntoABushPicksForFiveSecondsThenTheCountRisesAndTheBushIsGone()
    {
        using var host = new HostRun();
        // Bush one is at (5, 2): she is shown 1.3 s after the click, and screens follow at 6.4 s
        // and 6.7 s after it.
        string output = host.Run(Started + Click(5, 2) + "wait 1.3\nshow Grandma\nwait 5.1\nscreen\nshow BerryBush1\nwait 0.3\nscreen\n" +
                                 "show BerryBush1\nshow Grandma\n");
        string[] s = Screens(output);
        // The two spellings are separate printed lines and both must flip together: True here, and
        // False in s[2].
        Assert.Contains("IsPicking=True", s[0]);
        Assert.Contains("isPicking = True", s[0]);
        // At 6.4 s the count still reads 0 and the bush stands; by 6.7 s the count is 1 and the
        // bush is gone, so picking ends inside that 0.3 s window.
        Assert.Contains("text BerryCount \"0\"", s[1]);
        Assert.Contains("BerryBush1: active", s[1]);
        Assert.Contains("sound BerryBush1: PickBerries", s[1]);
        Assert.Contains("text BerryCount \"1\"", s[2]);
        Assert.Contains("no BerryBush1 here", s[2]);
        Assert.Contains("IsPicking=False", s[2]);
        Assert.Contains("isPicking = False", s[2]);
    }

    [Fact]
    public void WithoutThePlankTheBridgeOnlyTellsAndWithItTheBridgeIsMended()
    {
        using var host = new HostRun();
        // The first visit to (28, 0) comes without the plank, Click(22, -3) then fetches it, and
        // the second visit mends the bridge. InvisibleWall is shown after each screen so its state
        // falls into the part checked.
        string output = host.Run(Started + Click(28, 0) + "wait 8.2\nscreen\nshow InvisibleWall\n" + Click(22, -3) + "wait 2.5\nscreen\n" +
                                 "show Grandma\nshow InvisibleWall\n" + Click(28, 0) + "wait 2\nscreen\nshow Bridge\nshow InvisibleWall\n");
        string[] s = Screens(output);
        Assert.Contains("text BridgeMessage \"(placeholder bridge msg)\"", s[1]);
        Assert.Contains("text ObjectiveText \"Lankku: 0/1\"", s[1]);
        Assert.Contains("InvisibleWall: active", s[1]);
        // With the plank the objective reads 1/1 and she crouches, yet the wall stays active until
        // she returns to the bridge.
        Assert.Contains("text ObjectiveText \"Lankku: 1/1\"", s[2]);
        Assert.DoesNotContain("FindWoodenText", s[2]);
        Assert.DoesNotContain("BridgeMessage", s[2]);
        Assert.Contains("sound BridgeTrigger: PlankFound", s[1]);
        Assert.Contains("Animator on state Crouch", s[2]);
        Assert.Contains("InvisibleWall: active", s[2]);
        // On the mended visit the objective and go-to-bridge texts leave the screen, the bridge
        // appears and the wall goes inactive.
        Assert.DoesNotContain("ObjectiveText", s[3]);
        Assert.DoesNotContain("GoToBridgeText", s[3]);
        Assert.Contains("Bridge: active", s[3]);
        Assert.Contains("InvisibleWall: inactive", s[3]);
    }

    [Fact]
    public void TheTypedBridgeMessageFreezesTheGameThenHidesAndResumesAfterASecondAndIsOfferedAgainOnTheNextVisit()
    {
        using var host = new HostRun();
        // Screens come 0.5 s, 2.5 s and 3.1 s after the typing button. DayNightCycle is shown
        // after the first two and again 1 s after the third. The round trip to (20, 0) and back
        // checks that the message is offered again.
        string output = host.Run(Started + Click(28, 0) + "wait 8.2\nclick TypeBridgeMessageButton\nwait 0.5\nscreen\nshow DayNightCycle\n" +
                                 "wait 2\nscreen\nshow DayNightCycle\nwait 0.6\nscreen\nwait 1\nshow DayNightCycle\n" +
                                 Click(20, 0) + "wait 3\n" + Click(28, 0) + "wait 3\nscreen\n");
        string[] s = Screens(output);
        Assert.Matches("text BridgeMessage \"\\(pla[^\"]*\"", s[1]);
        Assert.DoesNotContain("bridge msg)", s[1]);
        Assert.Contains("text BridgeMessage \"(placeholder bridge msg)\"", s[2]);
        Assert.DoesNotContain("BridgeMessage", s[3]);
        Assert.DoesNotContain("TypeBridgeMessageButton", s[3]);
        Assert.Contains("text BridgeMessage \"(placeholder bridge msg)\"\nbutton TypeBridgeMessageButton", s[4]);
        int[] clock = Clock(output);
        // The first two readings, 2 s apart while the message shows, are equal; the third, taken
        // after it hid, is larger.
        Assert.Equal(clock[0], clock[1]);
        Assert.True(clock[2] > clock[1]);
    }

    [Fact]
    public void TheMosquitoWakesChasesHoldsHerAndTheSprayRemovesIt()
    {
        using var host = new HostRun();
        // Ten shows of Body a tenth of a second apart sample its renderer often enough to catch it
        // both hidden and shown.
        string twinkle = string.Concat(Enumerable.Repeat("wait 0.1\nshow Body\n", 10));
        string output = host.Run(Started + Click(40, 0) + "wait 10.6\nshow MosquitoWarning\nshow Mosquito\nwait 0.5\nshow Mosquito\n" +
                                 twinkle + "screen\n" + Click(30, 0) + "wait 2\nshow MosquitoWarning\nclick SprayButton\nshow Mosquito\n" +
                                 Click(30, 0) + "show Grandma\nwait 3\nscreen\n" + Click(30, 0) + "show Grandma\n");
        string[] s = Screens(output);
        Assert.Contains("MosquitoWarning: active", s[0]);
        float[] x = Regex.Matches(s[0], @"Mosquito: active, position \(([\d.]+)").Select(m => float.Parse(m.Groups[1].Value)).ToArray();
        // The mosquito's x is below 44 at the first show and smaller half a second later, so it
        // moves toward lower x after her walk to x 40.
        Assert.True(x[0] < 44 && x[1] < x[0]);
        Assert.Contains("sound Mosquito: MosquitoBuzz", s[0]);
        // Looks only after the buzz, and for "shown" only after the first "hidden", so the body
        // must be hidden and then shown again in that order.
        string body = s[0].Substring(s[0].IndexOf("MosquitoBuzz"));
        Assert.Contains("SkinnedMeshRenderer hidden", body);
        Assert.Contains("SkinnedMeshRenderer shown", body.Substring(body.IndexOf("hidden")));
        Assert.Contains("button SprayButton", s[1]);
        Assert.Contains("MosquitoWarning: inactive", s[1]);
        Assert.Contains("sound SprayCloud: Spray", s[1]);
        Assert.Contains("Mosquito: inactive", s[1]);
        Assert.Contains("AudioSource stopped MosquitoBuzz", s[1]);
        // After the spray she is still held: the click at (30, 0) gives no walk. Only 3 s later
        // does IsHolding turn False and the same click walk her.
        Assert.Contains("IsHolding=True", s[1]);
        Assert.DoesNotContain("walking to (30", s[1]);
        Assert.DoesNotContain("SprayButton", s[2]);
        Assert.Contains("IsHolding=False", s[2]);
        Assert.Contains("NavMeshAgent walking to (30, 0, 0)", s[2]);
    }

    [Fact]
    public void ErrandPopupClosesTheCompanionFollowsWithItsHintToItsStopSoundZonesPlayAndTheCameraFollows()
    {
        using var host = new HostRun();
        // The errand popup is screened 12 s after the click at (40, 0). After closing it and
        // spraying, walks to (50, 2), (60, 0), (68, 0) and (74, 0) bring out the companion, the
        // ducks, the sound zone and the camera.
        string output = host.Run(Started + Click(40, 0) + "wait 12\nscreen\nclick ErrandCloseButton\nclick SprayButton\nwait 3.1\n" +
                                 Click(50, 2) + "wait 3\nshow Companion\n" + Click(60, 0) + "wait 3\nscreen\nshow Companion\nshow Ducks\n" +
                                 Click(68, 0) + "wait 2.5\nshow SoundZone\nshow Companion\nshow Main Camera\nshow FollowHint\n" + Click(74, 0) +
                                 "wait 2\nshow SoundZone\n");
        string[] s = Screens(output);
        Assert.Contains("text ErrandText \"(placeholder errand)\"", s[1]);
        Assert.Contains("button ErrandCloseButton", s[1]);
        // Only the part of s[2] before the companion show is searched, so the errand lines must be
        // gone from the screen itself.
        Assert.DoesNotContain("Errand", s[2].Substring(0, s[2].IndexOf("Companion:")));
        Assert.DoesNotContain("GoToDucksText", s[2]);
        string[] companion = Regex.Matches(output, @"Companion: active, position (\S+, \S+, \S+)").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(3, companion.Length);
        Assert.NotEqual(companion[0], companion[1]);
        // The companion moves between the first two shows and stops at x 58. It is still there
        // after she walks on to 68.
        Assert.StartsWith("(58", companion[1]);
        Assert.Equal(companion[1], companion[2]);
        Assert.Contains("text FollowHint \"(placeholder follow)\"", s[2]);
        Assert.Contains("FollowHint: inactive", s[2]);
        Assert.Contains("Ducks: active", s[2]);
        Assert.Contains("sound SoundZone: Birdsong", s[2]);
        Assert.Contains("AudioSource playing Birdsong", s[2]);
        // She stands at (68, 0, 0) after that walk, so the camera sits 8 up and 12 back from her.
        Assert.Contains("Main Camera: active, position (68, 8, -12)", s[2]);
        // After she moves on to (74, 0), the last SoundZone show reports Birdsong stopped, ending
        // the output.
        Assert.EndsWith("AudioSource stopped Birdsong\n  PlayAudio: \n", output);
    }

    [Fact]
    public void TheDayDimsByTheSecondTheEveningMessageShowsAndNightfallEndsTheGame()
    {
        using var host = new HostRun();
        // Settings pauses at once; DayNightCycle is shown before and after 3 s of pause, then
        // Continue resumes. The lights are shown after 2.5 s and 480 s more, 6 s later the evening
        // message is gone, and 106 s after that nightfall ends the game during a walk to (25, 0).
        string output = host.Run(Started + "click Settings\nscreen\nshow DayNightCycle\nshow Grandma\nwait 3\nshow DayNightCycle\n" +
                                 "click ContinueButton\nshow Grandma\nwait 2.5\nshow DayLight\nwait 480\nscreen\nshow DayLight\nshow NightLight\n" +
                                 "wait 6\nscreen\nwait 106\n" + Click(25, 0) + "wait 6\nscreen\nshow EndImage\nshow Grandma\nshow DayNightCycle\n" +
                                 "wait 2\nshow DayNightCycle\nshow Grandma\n");
        string[] s = Screens(output);
        Assert.Contains("button Settings (locked)", s[1]);
        Assert.Contains("button ContinueButton", s[1]);
        // While paused the Grandma show prints the animator off, and after Continue it is on
        // again; both lines fall into s[1].
        Assert.Contains("isGamePaused = True", s[1]);
        Assert.Contains("Animator off", s[1]);
        Assert.Contains("Animator on", s[1]);
        Assert.Contains("Light intensity 0.998", s[1]);
        Assert.Contains("text EveningMessage", s[2]);
        // The day light's 0.598 and the night light's 0.402, shown together, add up to 1.
        Assert.Contains("Light intensity 0.598", s[2]);
        Assert.Contains("Light intensity 0.402", s[2]);
        Assert.DoesNotContain("EveningMessage", s[3]);
        Assert.DoesNotContain("button Settings", s[4]);
        Assert.Contains("EndImage: active", s[4]);
        Assert.Contains("isGamePaused = True", s[4]);
        int[] clock = Clock(output);
        // Two zeros from before and after the 3 s pause, and two 600s from after nightfall, 2 s
        // apart, so the clock stops once the game has ended.
        Assert.Equal(new[] { 0, 0, 600, 600 }, clock);
        // Time froze while she was walking, so she stays where the night found her.
        string[] walked = Regex.Matches(output, @"Grandma: active, position (\S+, \S+, \S+)").Select(m => m.Groups[1].Value).ToArray();
        // The last two Grandma shows, 2 s apart after the end, print the same position, and its x
        // is not 25 though the walk there had begun.
        Assert.Equal(walked[^2], walked[^1]);
        Assert.Contains("walking to (25, 0, 0)", s[4]);
        Assert.NotEqual("(25,", walked[^1].Substring(0, 4));
    }
}
