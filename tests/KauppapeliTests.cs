/*
 * Plays the Kauppapeli shopping game through HostRun. Tests enter from the main menu with Open,
 * fill the protein calculator, start a run and steer the basket with mouse down commands along y
 * -3.5. They then check texts, sounds, object listings and the prefs file. Started, Win and the
 * drop timings in tests passing seed 5 depend on that seed's fall order, while the tutorial
 * scripts rely on the default seed 1. Between slices the output from one marker to the next, and
 * some tests write the prefs file before a run and read it afterwards to follow the stored scores.
 */
using Xunit;

public class KauppapeliTests
{
    /// <summary>
    /// Each scene-changing click in this file is followed by this same 0.02 s wait before anything
    /// else is typed.
    /// </summary>
    const string Open = "click StoreGame\nwait 0.02\n";

    /// <summary>Calculated for 70 years, 50 kg and 170 cm (a need of 60 g), started, and 5 s of the guide gone.</summary>
    const string Started = Open + "click CalculateButton\ntype SetAge 70\ntype SetWeight 50\ntype SetHeight 170\nclick CountButton\n" +
                           "click CalculateBackButton\nclick StartButton\nclick StartGameCheckButton\nwait 5\n";

    /// <summary>Grabs the store basket where it starts.</summary>
    const string Drag = "mouse down 0 -3.5\n";

    // With seed 5 the list is Kananmunat, Maito, Kanafilee and Juusto, and the foods fall every 2 s from
    // x 8 (Maito), -8 (Karkki), -4 (Keksit), -8 (Rahka, Lohi, Pulla), -4 (Limsa), -8 (Kanafilee), 4 (Sipsit, Maito)...

    const string Win = Started + Drag + "mouse down 8 -3.5\nwait 14.2\nmouse down -8 -3.5\nwait 4\nmouse down 4 -3.5\nwait 5.4\n" +
                       "mouse down -8 -3.5\nwait 2\nmouse down 4 -3.5\nwait 2\nmouse down -8 -3.5\nwait 2\nmouse down 8 -3.5\nwait 1.2\n";

    /// <summary>
    /// The slice starts at the first occurrence of from and stops before the first occurrence of to
    /// found after the whole of from. If either marker is missing, Substring gets a negative start
    /// or length and throws, failing the test.
    /// </summary>
    static string Between(string output, string from, string to)
    {
        int start = output.IndexOf(from, StringComparison.Ordinal);
        return output.Substring(start, output.IndexOf(to, start + from.Length, StringComparison.Ordinal) - start);
    }

    [Fact]
    public void CalculatorShowsNeedAndBmiThenTheBandAndUnlocksTheStart()
    {
        using var host = new HostRun();
        // Weight 70 and height 170 give a BMI of 70 / 1.7² = 24.22. Age 120 takes the 1.2 g per
        // kilo rate, so the need reads 84.00 to 84.20.
        string output = host.Run(Open + "click CalculateButton\ntype SetAge 120\ntype SetWeight 70\ntype SetHeight 170\nclick CountButton\n" +
                                 "screen\nwait 2\nscreen\nclick CalculateBackButton\nclick StartButton\nscreen\n");
        // The slice runs from the echoed age input to the next scene header, the screen after
        // counting. The weight band sentence is searched in the whole output, since this screen
        // holds the success sentence in that field.
        string done = Between(output, "input SetAge", "scene ");
        Assert.Contains("text ProteinNeed \"Päivittäinen proteiinintarve : 84.00 - 84.20 g per vrk\"", done);
        Assert.Contains("text BMI \"Painoindeksisi: 24.22\"", done);
        Assert.Contains("text Feedback \"Laskutoimitus onnistui\"", done);
        Assert.Contains("text Feedback \"Painoindeksisi viittaa normaaliin painoon\"", output);
        // The last screen comes after StartButton and lists the start check without "(locked)", so
        // a good calculation opens it.
        string[] check = HostRun.LastScreen(output);
        Assert.Contains("button StartGameCheckButton", check);
    }

    [Fact]
    public void EachFailedFieldGivesItsSentenceAndTheStartLocksAgain()
    {
        using var host = new HostRun();
        // Five counts in turn: all fields empty; age 70, weight 45, height 70; weight 70, height
        // 250; 30, 70 and 170; then weight 201 and height 60 on top of age 30.
        string output = host.Run(Open + "click CalculateButton\nclick CountButton\nscreen\n" +
                                 "type SetAge 70\ntype SetWeight 45\ntype SetHeight 70\nclick CountButton\nshow Feedback\n" +
                                 "type SetWeight 70\ntype SetHeight 250\nclick CountButton\nshow BMI\ntype SetAge 30\ntype SetWeight 70\ntype SetHeight 170\n" +
                                 "click CountButton\ntype SetWeight 201\ntype SetHeight 60\nclick CountButton\nscreen\n" +
                                 "click CalculateBackButton\nclick StartButton\nscreen\n");
        const string weight = "Syötä painosi", age = "Syötä ikäsi", height = "Syötä pituutesi";
        // The first Feedback line in the output belongs to the screen after the empty count, and
        // it must name all three fields.
        string empty = Between(output, "text Feedback", "\n");
        Assert.True(empty.Contains(weight) && empty.Contains(age) && empty.Contains(height), empty);
        // Age 70 stands though the weight is wrong, and heights 70 and 250 are taken.
        string weightOnly = Between(output, "Feedback: active", "\nCalculateCanvas/BMI");
        Assert.True(weightOnly.Contains(weight) && !weightOnly.Contains(age) && !weightOnly.Contains(height), weightOnly);
        // Weight 70 at height 250 gives 70 / 2.5² = 11.20, so the count went through with that
        // height.
        Assert.Contains("Text \"Painoindeksisi: 11.20\"", output);
        // Starts from the echoed age 30 input, which only the last screen before the start menu
        // holds, so this Feedback line is the one for weight 201 and height 60.
        string wrong = Between(output.Substring(output.IndexOf("input SetAge \"30\"")), "text Feedback", "\n");
        Assert.True(wrong.Contains(weight) && !wrong.Contains(age) && wrong.Contains(height), wrong);
        string[] check = HostRun.LastScreen(output);
        // A good count came before, yet the failed last one locks the start check again.
        Assert.Contains("button StartGameCheckButton (locked)", check);
        Assert.Contains("text IfNotProtein \"\"", check);
    }

    [Fact]
    public void TheNeedIsOnePointOneGramsAKiloUnderSixtyFourAndOnePointTwoFromIt()
    {
        using var host = new HostRun();
        // Weight 100 makes the rate plain: 110 g at age 63 and 120 g at 64, each with the upper
        // end 0.20 above the lower.
        string output = host.Run(Open + "click CalculateButton\ntype SetAge 63\ntype SetWeight 100\ntype SetHeight 170\nclick CountButton\n" +
                                 "show ProteinNeed\ntype SetAge 64\nclick CountButton\nshow ProteinNeed\n");
        Assert.Contains("110.00 - 110.20 g per vrk", output);
        Assert.Contains("120.00 - 120.20 g per vrk", output);
    }

    [Fact]
    public void StartCheckLocksWithoutACalculationNoticesTheTutorialAndPlayFollowsTheGuide()
    {
        using var host = new HostRun();
        // The first StartButton screen comes with no calculation, the second after one but with
        // the tutorial not done. The guide is then screened 4.9 s and 5.0 s after the game starts.
        string output = host.Run(Open + "click StartButton\nscreen\nclick StartCheckCloseButton\nclick CalculateButton\n" +
                                 "type SetAge 70\ntype SetWeight 50\ntype SetHeight 170\nclick CountButton\nclick CalculateBackButton\n" +
                                 "click StartButton\nscreen\nclick StartGameCheckButton\nwait 4.9\nscreen\nwait 0.1\nscreen\n");
        // Part 1 holds the screen before calculating, part 2 the one after it, and parts 3 and 4
        // the guide checks.
        string[] screens = output.Split("scene Kauppapeli\n");
        Assert.Contains("button StartGameCheckButton (locked)", screens[1]);
        Assert.Contains("text IfNotProtein", screens[1]);
        Assert.Contains("text IfNotTutorial", screens[2]);
        Assert.DoesNotContain("text IfNotProtein", screens[2]);
        Assert.Contains("button StartGameCheckButton\n", screens[2]);
        Assert.Contains("text Selitys", screens[3]);
        Assert.DoesNotContain("button PauseButton", screens[3]);
        Assert.DoesNotContain("text Selitys", screens[4]);
        Assert.Contains("button PauseButton\ntext PauseText \" I I \"\nbutton ListButton\n", screens[4]);
        Assert.Contains("button BasketButton", screens[4]);
    }

    [Fact]
    public void CaughtFoodsStickScoreSoundColourTheListAndGiveTheProteinBonusOnce()
    {
        using var host = new HostRun();
        // With seed 5 the basket goes to x 8 under Maito, then to -8 for 10 s, catching Karkki,
        // Rahka, Lohi and Pulla while Keksit falls at -4. The last command drags to x 20.
        string output = host.Run(Started + Drag + "mouse down 8 -3.5\nwait 4\nobjects\nclick ListButton\nscreen\n" +
                                 "mouse down -8 -3.5\nwait 10\nobjects Food\nscreen\nshow HeartSystem\nmouse down 20 -3.5\nwait 0.1\nobjects Basket\n", 5);
        string first = output.Substring(0, output.IndexOf("scene "));
        // "first" is everything before the first screen. The caught Maito is listed as a child of
        // the basket, at the basket's own position, with tag InBasket.
        Assert.Contains("Basket (8, -3.5, 0) Basket\nBasket/Maito (8, -3.5, 0) InBasket\n", first);
        Assert.Contains("sound Ambience: ambience\nsound PickUp: pickup\nsound Correct: correct\n", first);
        Assert.Contains("\nMainCanvas/HeartSystem/Heart(Clone) (-8, 4, 0)", first);
        Assert.Contains("\nMainCanvas/HeartSystem/Heart(Clone) (67, 4, 0)", first);
        string list = Between(output, "scene ", "sound PickUp");
        // After Maito alone the score is 7 and the basket holds 33.0 g. Maito, second on the list,
        // turns green, while Kananmunat, first, keeps its plain line.
        Assert.Contains("text Points \"Pisteet: 7\"", list);
        Assert.Contains("text ProteinInBasket \"Proteiinia: 33.0 g\"", list);
        Assert.Contains("text product2 \"Maito\" color green face green", list);
        Assert.Contains("text product1 \"Kananmunat\"\n", list);
        // Karkki (bad), Rahka and Lohi (good, the need of 60 g passed) and Pulla (bad); Keksit fell past.
        string later = output.Substring(output.LastIndexOf("sound Correct"));
        // A split gives one part more than there are matches, so 3 parts mean two Incorrect
        // sounds, for Karkki and Pulla.
        Assert.Equal(3, output.Split("sound Incorrect: incorrect").Length);
        Assert.DoesNotContain("Keksit", later);
        // From 33.0 g the basket reaches 104.0 g, past the 60 g need. The score reaches 17, and
        // the two bad foods leave currentHearts at 3.
        Assert.Contains("text Points \"Pisteet: 17\"", later);
        Assert.Contains("text Protein \"Päivittäinen proteiinintarve saavutettu\" face green", later);
        Assert.Contains("text ProteinInBasket \"Proteiinia: 104.0 g\"", later);
        Assert.Contains("currentHearts = 3", later);
        // The drag to x 20 leaves the basket at 9.12, so its x is held at that edge.
        Assert.Contains("Basket (9.12, -3.5, 0) Basket", later);
    }

    [Fact]
    public void FourthListFoodWinsSavesTheNewBestAndExitAddsThePointsToTheMenuTotal()
    {
        using var host = new HostRun();
        // The prefs start with a menu Score of 5 and no best, so the win of 40 counts as a new
        // best and the menu total becomes 5 + 40 = 45.
        File.WriteAllText(host.Prefs, "{\"Score\":5}");
        string output = host.Run(Win + "wait 1\nscreen\nclick VictoryExitButton\nwait 0.02\nscreen\n", 5);
        // Two parts from the split mean exactly one win sound.
        Assert.Equal(2, output.Split("sound Win: win").Length);
        string victory = Between(output, "scene Kauppapeli", "scene SampleScene");
        Assert.Contains("text FinalPoints \"Pisteet: 40\"", victory);
        Assert.Contains("text FinalProteinInBasket \"Proteiinia: 268.0 g\"", victory);
        Assert.Contains("text NewHighscoreText", victory);
        Assert.Contains("text ScoreText \"45\"", HostRun.LastScreen(output));
        // The new best is written to the prefs as SavedFinalPoints.
        Assert.Contains("\"SavedFinalPoints\":40", File.ReadAllText(host.Prefs));
    }

    [Fact]
    public void AWinBelowTheStoredBestKeepsItAndPlayAgainStartsAfresh()
    {
        using var host = new HostRun();
        // A stored best of 50 beats the win's 40, so no new best text shows and the file keeps 50.
        File.WriteAllText(host.Prefs, "{\"SavedFinalPoints\":50}");
        string output = host.Run(Win + "screen\nclick VictoryPlayAgainButton\nwait 0.02\nscreen\n", 5);
        string victory = Between(output, "text FinalPoints", "scene ");
        Assert.DoesNotContain("NewHighscoreText", victory);
        string[] again = HostRun.LastScreen(output);
        // Play again returns to the start menu with the best of 50, the score reset to 0 and the
        // start button back.
        Assert.Contains("text SavedFinalPoints \"Piste-ennätys : 50\"", again);
        Assert.Contains("text Points \"Pisteet: 0\"", again);
        Assert.Contains("button StartButton", again);
        Assert.Contains("\"SavedFinalPoints\":50", File.ReadAllText(host.Prefs));
    }

    [Fact]
    public void FiveBadFoodsLeaveNoHeartsAndTheDefeatExitAddsNothing()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"Score\":5}");
        // With seed 5 these moves put the basket under the bad foods; six parts from the split
        // below mean five Incorrect sounds.
        string output = host.Run(Started + Drag + "mouse down -8 -3.5\nwait 5.6\nmouse down -4 -3.5\nwait 6.8\nmouse down -8 -3.5\nwait 1.3\n" +
                                 "mouse down -4 -3.5\nwait 2.5\nmouse down 4 -3.5\nwait 4\nscreen\nclick DefeatExitButton\nwait 0.02\nscreen\n", 5);
        Assert.Equal(6, output.Split("sound Incorrect: incorrect").Length);
        string defeat = Between(output, "scene Kauppapeli", "scene SampleScene");
        // The defeat screen shows 0 points and 18.0 g, and the menu total stays at the 5 from the
        // prefs.
        Assert.Contains("text PointsGotten \"Pisteet: 0\"", defeat);
        Assert.Contains("text ProteinGotten \"Proteiinia: 18.0 g\"", defeat);
        Assert.Contains("text ScoreText \"5\"", HostRun.LastScreen(output));
    }

    [Fact]
    public void TheListShowsTenSecondsThenFiveAndAtMostFiveTimes()
    {
        using var host = new HostRun();
        // The first showing is checked at 9.9 s and 10 s, the second at 4.9 s and 5 s. Three more
        // clicks, each waited out for 5 s, use up all five, and a sixth click is refused.
        string output = host.Run(Started + "click ListButton\nwait 9.9\nshow ShoppingList\nwait 0.1\nshow ShoppingList\n" +
                                 "click ListButton\nwait 4.9\nshow ShoppingList\nwait 0.1\nshow ShoppingList\nclick ListButton\nwait 5\n" +
                                 "click ListButton\nwait 5\nclick ListButton\nwait 5\nscreen\nclick ListButton\n");
        // Takes the word after the ShoppingList name on each show line, dropping its trailing
        // comma.
        Assert.Equal(new[] { "active", "inactive", "active", "inactive" },
            output.Split('\n').Where(l => l.StartsWith("MainCanvas/ShoppingList:")).Select(l => l.Split(' ')[1].TrimEnd(',')));
        // After five showings the button is locked and the counter reads 5 / 5; the refused click
        // prints the last line.
        Assert.Contains("button ListButton (locked)\ntext ListShownText \"5 / 5\"", output);
        Assert.EndsWith("ListButton is locked\n", output);
    }

    [Fact]
    public void UntickedListToggleKeepsTheListInViewForTheWholeRunAndPauseAndBasketStillWork()
    {
        using var host = new HostRun();
        // ListToggle is clicked before the calculator, and Started then runs without its Open part
        // so the scene is not opened again.
        string output = host.Run(Open + "click ListToggle\n" + Started.Substring(Open.Length) + "wait 30\nscreen\nclick PauseButton\nscreen\n", 5);
        // Cutting the output before the last header makes LastScreen return the screen taken 30 s
        // into the run, before the pause.
        string[] run = HostRun.LastScreen(output.Substring(0, output.LastIndexOf("scene ")));
        Assert.Contains("toggle ListToggle off", run);
        Assert.Contains("text product4 \"Juusto\"", run);
        Assert.DoesNotContain(run, l => l.StartsWith("button ListButton"));
        Assert.Contains("text PauseText \" I I \"", run);
        Assert.Contains("button BasketButton", run);
        Assert.Contains("text PauseText \" > \"", HostRun.LastScreen(output));
    }

    [Fact]
    public void PauseHoldsSpawningAndFallingAndTheBasketButtonBringsTheBasketBack()
    {
        using var host = new HostRun();
        // Pauses 3 s into play and lists Food before and after 3 s paused. It then resumes, lists
        // again after 0.5 s, drags the basket to x 4, releases it and presses BasketButton.
        string output = host.Run(Started + "wait 3\nclick PauseButton\nobjects Food\nscreen\nwait 3\nobjects Food\nclick PauseButton\n" +
                                 "wait 0.5\nobjects Food\nscreen\n" + Drag + "mouse down 4 -3.5\nmouse up 4 -3.5\nobjects Basket\n" +
                                 "click BasketButton\nobjects Basket\n", 5);
        string[] lines = output.Split('\n');
        // Both listings taken during the pause show Maito at the same height, so it did not fall.
        Assert.Equal(2, lines.Count(l => l == "Maito (8, -1.45, 0) Food"));
        // Half a second after resuming, Maito is at -2.75, down from -1.45.
        Assert.Contains("Maito (8, -2.75, 0) Food", lines);
        Assert.DoesNotContain(lines, l => l.StartsWith("Keksit"));
        Assert.Contains("button PauseButton\ntext PauseText \" > \"\nbutton ListButton (locked)", output);
        Assert.Contains("button PauseButton\ntext PauseText \" I I \"\nbutton ListButton\n", output);
        Assert.Contains("Basket (4, -3.5, 0) Basket", lines);
        // The output ends with a newline, so the split's last element is empty and [^2] is the
        // listing taken after BasketButton.
        Assert.Equal("Basket (0, -3.5, 0) Basket", lines[^2]);
    }

    [Fact]
    public void AFoodLabelOpensAndPausesAndClosesToPlayOn()
    {
        using var host = new HostRun();
        // The label opens 1 s after play starts and closes 2 s later. Food is listed after each
        // screen, the second time 1 s after closing.
        string output = host.Run(Started + "wait 1\nclick Maito/Canvas/InfoButton\nwait 2\nscreen\nobjects Food\n" +
                                 "click Maito/Canvas/InfoButton\nwait 1\nscreen\nobjects Food\n", 5);
        string open = Between(output, "scene ", "Maito (");
        Assert.Contains("text Label \"Maito\\nProteiinia: 33 g\"", open);
        Assert.Contains("text PauseText \" > \"", open);
        // Maito is still at 3.55 after 2 s with the label open, and 1 s after closing it has
        // reached 1.
        Assert.Contains("Maito (8, 3.55, 0) Food", output);
        string closed = output.Substring(output.LastIndexOf("scene "));
        Assert.DoesNotContain("text Label", closed);
        Assert.Contains("text PauseText \" I I \"", closed);
        Assert.Contains("Maito (8, 1, 0) Food", closed);
    }

    [Fact]
    public void DoctorsNoteShowsAndHidesTheRecommendation()
    {
        using var host = new HostRun();
        // Screens the doctor's note, then the recommendation, then the note again, then the start
        // menu.
        string output = host.Run(Open + "click DoctorButton\nscreen\nclick RecommendationButton\nscreen\nclick NoteBackButton\nscreen\n" +
                                 "click DoctorBackButton\nscreen\n");
        string[] screens = output.Split("scene Kauppapeli\n");
        Assert.Contains("text Doctor'sNote", screens[1]);
        Assert.DoesNotContain("text Recommendation", screens[1]);
        // The recommendation opens together with its back button.
        Assert.Contains("text Recommendation \"\"\nbutton NoteBackButton", screens[2]);
        Assert.DoesNotContain("text Recommendation", screens[3]);
        Assert.Contains("button StartButton", screens[4]);
    }

    [Fact]
    public void HelpOpensOverARunPausesAndRestoresTheCanvasAndTheBasket()
    {
        using var host = new HostRun();
        // The touch drag moves the basket from x 0 to -4 before help opens. Help closes after 2 s,
        // then is opened and closed again over a paused run.
        string output = host.Run(Started + "touch began 0 -3.5\ntouch moved -4 -3.5\ntouch ended -4 -3.5\nclick HelpButton\nscreen\n" +
                                 "objects Basket\nwait 2\nclick HelpButton\nscreen\nobjects Basket\n" +
                                 "click PauseButton\nclick HelpButton\nclick HelpButton\nscreen\n", 5);
        string help = Between(output, "scene ", "Basket (");
        Assert.Contains("text HelpText", help);
        Assert.Contains("button MenuButton (locked)", help);
        Assert.DoesNotContain("text Points", help);
        // While help is open the basket is listed at x -13.
        Assert.Contains("Basket (-13, -3.5, 0) Basket", output);
        string[] screens = output.Split("scene Kauppapeli\n");
        Assert.Contains("text PauseText \" I I \"", screens[2]);
        Assert.DoesNotContain("button CalculateButton", screens[2]);
        // Closing help brings back the run's canvas, not the menu, unpaused, with the basket at x
        // -4 again.
        Assert.Contains("Basket (-4, -3.5, 0) Basket", screens[2]);
        // A run the player paused stays paused when help shuts.
        Assert.Contains("text PauseText \" > \"", screens[3]);
    }

    [Fact]
    public void MenuCheckClosesBackToItsCanvasOrLeavesForTheMainMenu()
    {
        using var host = new HostRun();
        // MenuButton is pressed on the doctor canvas and closed, then pressed again and left for
        // the main menu.
        string output = host.Run(Open + "click DoctorButton\nclick MenuButton\nscreen\nclick CheckCloseButton\nscreen\n" +
                                 "click MenuButton\nclick CheckExitButton\nwait 0.02\nscreen\n");
        string[] screens = output.Split("scene ");
        // The check locks help and the menu button behind it while offering exit and close.
        Assert.Contains("button HelpButton (locked)\nbutton MenuButton (locked)\nbutton CheckExitButton\nbutton CheckCloseButton", screens[1]);
        Assert.Contains("button DoctorBackButton", screens[2]);
        // Splitting on "scene " makes the last part start with the scene name, here the main
        // menu's.
        Assert.StartsWith("SampleScene", screens[3]);
    }

    // The tutorial basket, dragged by its body, from under the food's spawn at x 0 to x 4 and back.
    const string Away = "mouse down 0 -3.7\nmouse down 4 -3.7\nmouse up 4 -3.7\n";
    const string Under = "mouse down 4 -3.7\nmouse down 0 -3.7\nmouse up 0 -3.7\n";
    /// <summary>
    /// Clicks the info button on the spawned tutorial food. ToStageFive clicks it twice, 1 s apart,
    /// to open and then close the label.
    /// </summary>
    const string Label = "click tutorialFood(Clone)/Canvas/InfoButton\n";

    /// <summary>With seed 1: stages one to four done, and in stage five a tutorialFood2 about to fall.</summary>
    const string ToStageFive = Open + "click TutorialButton\n" + Away + "wait 5\n" + Under + "wait 17.5\nclick TutorialPause\nwait 1\n" +
                               "click TutorialPause\nwait 11.5\n" + Label + "wait 1\n" + Label + "wait 17.5\n";

    /// <summary>Stage five dodges each tutorialFood2 until 10 points, then the final stage.</summary>
    const string Tutorial = ToStageFive + Away + "wait 3.5\n" + Under + "wait 4.5\n" + Away + "wait 3.5\n" + Under + "wait 5\n" + Away +
                            "wait 3.5\n" + Under + "wait 19.5\n" + Away + "wait 3.5\n" + Under + "wait 19.5\n";

    [Fact]
    public void TheTutorialRunsItsStagesInOrderAndThenTheStartNoLongerAsksForIt()
    {
        using var host = new HostRun();
        // Rewrites each wait other than the 0.02 s one into half-second waits, each followed by a
        // screen, so short-lived stage texts are caught; wait 17.5 becomes 35 such pairs.
        string watched = string.Concat(Tutorial.Split('\n').Select(c => c.StartsWith("wait ") && c != "wait 0.02"
            ? string.Concat(Enumerable.Repeat("wait 0.5\nscreen\n", (int)(double.Parse(c[5..]) * 2))) : c + "\n"));
        string output = host.Run(watched + "click TutorialBackButton\nclick CalculateButton\ntype SetAge 70\ntype SetWeight 50\n" +
                                 "type SetHeight 170\nclick CountButton\nclick CalculateBackButton\nclick StartButton\nscreen\n");
        string[] said = { "Osaat nyt liikutella koria", "Osaat nyt napata tuotteita koriin", "Osaat nyt pysäyttää pelin",
            "Osaat nyt tarkastella tuoteselosteita", "Ymmärrät nyt miten pisteet toimivat",
            "Voit nyt klikata takaisin - nappia oikeassa yläkulmassa" };
        int[] at = said.Select(s => output.IndexOf(s, StringComparison.Ordinal)).ToArray();
        // at[0] above 0, and each later index above the one before, means all six sentences were
        // printed, in stage order.
        Assert.True(at[0] > 0 && at.Zip(at.Skip(1)).All(p => p.First < p.Second), string.Join(", ", at));
        // Stage five shows 8 points under the points explanation, and after its sentence the count
        // reaches 10.
        Assert.Contains("text AboutPoints \"\"\ntext tutorialPointsText \"Pisteet: 8\"", output);
        Assert.Contains("\"\ntext tutorialPointsText \"Pisteet: 10\"", output.Substring(at[4]));
        // Returns the screen text from the last scene header before index i up to i.
        string ScreenAt(int i) => output[output.LastIndexOf("scene ", i)..i];
        // The back button is locked while stage five is explained and unlocked at the final
        // sentence.
        Assert.Contains("button TutorialBackButton (locked)", ScreenAt(at[4]));
        Assert.Contains("button TutorialBackButton\n", ScreenAt(at[5]));
        string[] start = HostRun.LastScreen(output);
        // After the tutorial and a calculation, the start check shows no IfNot line.
        Assert.Contains("text Selitys \"\"", start);
        Assert.DoesNotContain(start, l => l.StartsWith("text IfNot"));
    }

    [Fact]
    public void LeavingAndReopeningTheTutorialStartsAgainWithTheBasketBackAndNoFoods()
    {
        using var host = new HostRun();
        // After the full tutorial, Away moves the basket with its caught food, then the tutorial
        // is left and reopened.
        string output = host.Run(Tutorial + Away + "objects InBasket\nclick TutorialBackButton\nclick TutorialButton\nscreen\nobjects\n");
        // The caught food is listed under TutorialSticky at x 4, carried along with the basket.
        Assert.Contains("TutorialBasket/TutorialSticky/tutorialFood (4,", output);
        string[] again = output.Substring(output.LastIndexOf("scene ")).Split('\n');
        Assert.Contains("button TutorialPause (locked)", again);
        Assert.Contains("text AboutBasket \"\"", again);
        Assert.DoesNotContain(again, l => l.StartsWith("text TutorialFeedback") || l.StartsWith("text tutorialPointsText"));
        // Reopened, the basket is back at (0, -3.5) and no caught or falling food remains.
        Assert.Contains("TutorialBasket (0, -3.5, 0) Untagged", again);
        Assert.DoesNotContain(again, l => l.Contains("InBasket") || l.Contains("tutorialFood"));
    }

    [Fact]
    public void PausingTheTutorialHoldsTheFoodAndShowsThePlaySymbol()
    {
        using var host = new HostRun();
        // Pauses while the first food falls over the basket, holds for 1 s, resumes and runs 1 s
        // more.
        string output = host.Run(Open + "click TutorialButton\n" + Away + "wait 5\n" + Under + "wait 17.5\nclick TutorialPause\nscreen\n" +
                                 "wait 1\nobjects tutorialFood\nclick TutorialPause\nscreen\nwait 1\nobjects tutorialFood\n");
        Assert.Contains("button TutorialPause\ntext TutorialPauseText \" > \"", output);
        Assert.Contains("tutorialFood(Clone) (0, 3.48, 0) tutorialFood", output);
        Assert.Contains("button TutorialPause\ntext TutorialPauseText \" I I \"", output);
        // Held at 3.48 while paused, the food is at 1.44 one second after resuming.
        Assert.EndsWith("tutorialFood(Clone) (0, 1.44, 0) tutorialFood\n", output);
    }

    [Fact]
    public void InStageFiveTutorialFood2CostsTwoPoints()
    {
        using var host = new HostRun();
        // ToStageFive leaves the basket under the spawn at x 0, so tutorialFood2 lands in it
        // within 3 s and the points drop from 2 to 0.
        string output = host.Run(ToStageFive + "show tutorialPointsText\nwait 3\nshow tutorialPointsText\n");
        Assert.Contains("Text \"Pisteet: 2\"", output);
        Assert.EndsWith("Text \"Pisteet: 0\" size 36 color white face white\n", output);
    }

    [Fact]
    public void HelpDuringTheTutorialGivesTheBasketBackAndTheFoodStillFalls()
    {
        using var host = new HostRun();
        string output = host.Run(Open + "click TutorialButton\n" + Away + "wait 5\n" + Under + "wait 1\nclick HelpButton\nwait 5\n" +
                                 "click HelpButton\nwait 8\nobjects\n");
        // The basket is listed back at (0, -3.5) after help closes, and a tutorial food is still
        // in the scene 8 s later.
        Assert.Contains("\nTutorialBasket (0, -3.5, 0) Untagged\n", output);
        Assert.Contains("\ntutorialFood(Clone) (0, ", output);
    }
}
