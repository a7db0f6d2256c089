/*
 * Plays the bicycle building minigame with touch drags and checks the spawned parts, their parents
 * and the checklist texts. The class comment gives the spawn points and frame slots that every
 * drag aims at. Drag turns one move into a press, a move and a release. The objects dump lists
 * each clone with its position, prefixed by a parent path such as Bicycle(Clone)/ when attached,
 * and the tests read a bare name as a loose part.
 */
using System.Text.RegularExpressions;
using Xunit;

// With seed 1 the parts land at Wheel1 (-6, -6), Wheel2 (-2, -6), Handlebar (2, -6), Saddle (6, -6);
// the frame's slots: back wheel (-3, -1), front wheel (3, -1), saddle (-1, 2), handlebar (2, 2).
public class KokoamispeliTests
{
    const string Start = "click BuildingGame\nclick StartButton\n";

    /// <summary>
    /// FormattableString.Invariant writes the doubles with a dot whatever the current culture, so
    /// -2.2 stays -2.2 in the script.
    /// </summary>
    static string Drag(double x, double y, double toX, double toY) =>
        FormattableString.Invariant($"touch began {x} {y}\ntouch moved {toX} {toY}\ntouch ended {toX} {toY}\n");

    [Fact]
    public void StartPutsTheFrameAtMainPointAndEachPartOnItsOwnSpawnPointOnce()
    {
        using var host = new HostRun();
        // StartButton is pressed twice, yet the count below expects one frame and four parts, five
        // clones in all.
        string output = host.Run(Start + "click StartButton\nobjects\nshow Saddle(Clone)\n");
        Assert.Contains("\nBicycle(Clone) (0, 0, 0)", output);
        string[] parts = Regex.Matches(output, @"\n(Wheel1|Wheel2|Saddle|Handlebar)\(Clone\) \((-?\d+), (-?\d+), 0\)")
            .Select(m => $"{m.Groups[2]},{m.Groups[3]}").ToArray();
        // Sorting makes the check about the four spawn points alone, not which part got which.
        Assert.Equal(new[] { "-2,-6", "-6,-6", "2,-6", "6,-6" }, parts.Order());
        Assert.Equal(5, Regex.Matches(output, @"\n\w+\(Clone\) ").Count);
        Assert.Contains("rotation (0, 0, 90)", output);
    }

    [Fact]
    public void ATouchDragsThePartItStartsOnAndTheMousePlacesMainPoint()
    {
        using var host = new HostRun();
        // A mouse press before Start sets where the frame appears: at (4, 3), not at the release
        // point (9, 9).
        string output = host.Run("click BuildingGame\nmouse down 4 3\nmouse up 9 9\nclick StartButton\n" +
                                 "touch began -6 -6.5\ntouch moved -4 -3.5\nshow Wheel1(Clone)\n" +
                                 "touch ended -4 -3.5\ntouch moved 0 0\nobjects\n" +
                                 "touch began -4 -3.5\ntouch canceled -4 -3.5\nwait 0.1\ntouch moved 0 0\nobjects Wheel\n");
        Assert.Contains("\nBicycle(Clone) (4, 3, 0)", output);
        // The press at y -6.5 is 0.5 below Wheel1's centre and the part keeps that offset, so a
        // touch at (-4, -3.5) puts it at (-4, -3).
        Assert.Contains("Wheel1(Clone): active, position (-4, -3, 0)", output);
        Assert.Contains("\nWheel1(Clone) (-4, -3, 0)", output);
        // A cancelled touch ends the drag as an ended one does.
        Assert.EndsWith("\nWheel1(Clone) (-4, -3, 0) Wheel\nWheel2(Clone) (-2, -6, 0) Wheel\n", output);
    }

    [Fact]
    public void AWholeBicycleCanBePutTogetherAndEveryChecklistTextTurnsGreen()
    {
        using var host = new HostRun();
        // One dump before the drags, to show a missing part's text red.
        string output = host.Run(Start + "screen\n" + Drag(-6, -6, -3, -1) + Drag(-2, -6, 3, -1) + Drag(6, -6, -1, 2) +
                                 Drag(2, -6, 2, 2) + "objects\nscreen\n");
        Assert.Contains("text SaddleText \"\" color red", output);
        string[] screen = HostRun.LastScreen(output);
        foreach (string text in new[] { "BackWheelText", "FrontWheelText", "SaddleText", "HandlebarText" })
            Assert.Contains($"text {text} \"\" color green", screen);
        foreach (string face in new[] { "Wheel1Face", "Wheel2Face", "SaddleFace", "HandlebarFace" })
            Assert.Contains($"text {face} \":-)\"", screen);
        // Attached wheels sit directly under the frame clone; the saddle and handlebar sit under
        // their slot objects.
        Assert.Contains("\nBicycle(Clone)/Wheel1(Clone) (-3, -1, 0)", output);
        Assert.Contains("\nBicycle(Clone)/Wheel2(Clone) (3, -1, 0)", output);
        Assert.Contains("\nBicycle(Clone)/SaddleSlot/Saddle(Clone) (-1, 2, 0)", output);
        Assert.Contains("\nBicycle(Clone)/HandlebarSlot/Handlebar(Clone) (2, 2, 0)", output);
    }

    [Fact]
    public void BackReturnsToTheMainMenu()
    {
        using var host = new HostRun();
        string[] screen = HostRun.LastScreen(host.Run(Start + "click BackButton\nscreen\n"));
        Assert.Equal("scene SampleScene", screen[0]);
        Assert.Contains("button BuildingGame", screen);
    }

    [Fact]
    public void AnOccupiedSlotRefusesASecondWheelAndTakingPartsOutFreesTheirSlots()
    {
        using var host = new HostRun();
        // Wheel2 reaches only the lower edge of the back slot, so a touch at (-3, -0.5) is on Wheel1 alone.
        string output = host.Run(Start + Drag(-6, -6, -3, -1) + Drag(-2, -6, -3, -2.2) + "screen\nobjects Wheel\n" +
                                 Drag(-3, -2.2, -3, -6) + "screen\n" +
                                 Drag(-3, -0.5, -3, 3.5) + Drag(6, -6, -1, 2) + Drag(-1, 2, 5, 6) + "objects\nscreen\n");
        // Everything before the last dump, so its own last dump is the one after the refused wheel
        // was pulled away.
        string occupied = output.Substring(0, output.LastIndexOf("scene "));
        Assert.Contains("text Wheel2Face \":-(\"", occupied);
        Assert.Contains("\nWheel2(Clone) (-3, -2.2, 0)", occupied);
        // The refused wheel leaving the slot leaves Wheel1 attached.
        Assert.Contains("text BackWheelText \"\" color green", HostRun.LastScreen(occupied));
        Assert.Contains("text Wheel1Face \":-)\"", HostRun.LastScreen(occupied));
        string[] screen = HostRun.LastScreen(output);
        Assert.Contains("text BackWheelText \"\" color red", screen);
        Assert.Contains("text SaddleText \"\" color red", screen);
        Assert.Contains("text Wheel1Face \":-(\"", screen);
        Assert.Contains("text SaddleFace \":-(\"", screen);
        // The same offset applies: a press at y -0.5 on the wheel centred at -1, moved to 3.5,
        // leaves it at y 3, off the frame.
        Assert.Contains("\nWheel1(Clone) (-3, 3, 0)", output);
        Assert.Contains("\nSaddle(Clone) (5, 6, 0)", output);
    }

    [Fact]
    public void ATouchOffThePartsMovesNoneAndAPartOnAnotherPartsSlotStaysOff()
    {
        using var host = new HostRun();
        // (0, -6) lies between Wheel2 and the handlebar and moves nothing. The handlebar goes to
        // the saddle slot and the saddle to the front wheel slot, and neither fits.
        string output = host.Run(Start + Drag(0, -6, 3, -1) + Drag(2, -6, -1, 2) + Drag(6, -6, 3, -1) + "objects\nscreen\n");
        Assert.DoesNotContain(HostRun.LastScreen(output), line => line.Contains("color green") || line.Contains(":-)"));
        Assert.Contains("\nWheel1(Clone) (-6, -6, 0)", output);
        Assert.Contains("\nWheel2(Clone) (-2, -6, 0)", output);
        Assert.Contains("\nHandlebar(Clone) (-1, 2, 0)", output);
        Assert.Contains("\nSaddle(Clone) (3, -1, 0)", output);
    }
}
