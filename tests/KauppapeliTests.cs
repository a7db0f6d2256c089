using Xunit;

public class KauppapeliTests
{
    const string Open = "click StoreGame\nwait 0.02\n";

    /// <summary>Calculated for 70 years, 50 kg and 170 cm (a need of 60 g), started, and 5 s of the guide gone.</summary>
    const string Started = Open + "click CalculateButton\ntype SetAge 70\ntype SetWeight 50\ntype SetHeight 170\nclick CountButton\n" +
                           "click CalculateBackButton\nclick StartButton\nclick StartGameCheckButton\nwait 5\n";

    // With seed 5 the list is Kananmunat, Maito, Kanafilee and Juusto, and the foods fall every 2 s from
    // x 8 (Maito), -8 (Karkki), -4 (Keksit), -8 (Rahka, Lohi, Pulla), -4 (Limsa), -8 (Kanafilee), 4 (Sipsit, Maito)...
    const string Drag = "mouse down 0 -3.5\n";

    const string Win = Started + Drag + "mouse down 8 -3.5\nwait 14.2\nmouse down -8 -3.5\nwait 4\nmouse down 4 -3.5\nwait 5.4\n" +
                       "mouse down -8 -3.5\nwait 2\nmouse down 4 -3.5\nwait 2\nmouse down -8 -3.5\nwait 2\nmouse down 8 -3.5\nwait 1.2\n";

    static string Between(string output, string from, string to)
    {
        int start = output.IndexOf(from, StringComparison.Ordinal);
        return output.Substring(start, output.IndexOf(to, start + from.Length, StringComparison.Ordinal) - start);
    }

    [Fact]
    public void CalculatorShowsNeedAndBmiThenTheBandAndUnlocksTheStart()
    {
        using var host = new HostRun();
        string output = host.Run(Open + "click CalculateButton\ntype SetAge 120\ntype SetWeight 70\ntype SetHeight 170\nclick CountButton\n" +
                                 "screen\nwait 2\nscreen\nclick CalculateBackButton\nclick StartButton\nscreen\n");
        string done = Between(output, "input SetAge", "scene ");
        Assert.Contains("text ProteinNeed \"Päivittäinen proteiinintarve : 84.00 - 84.20 g per vrk\"", done);
        Assert.Contains("text BMI \"Painoindeksisi: 24.22\"", done);
        Assert.Contains("text Feedback \"Laskutoimitus onnistui\"", done);
        Assert.Contains("text Feedback \"Painoindeksisi viittaa normaaliin painoon\"", output);
        string[] check = HostRun.LastScreen(output);
        Assert.Contains("button StartGameCheckButton", check);
        Assert.DoesNotContain("text IfNotProtein \"\"", check);
    }

    [Fact]
    public void EachFailedFieldGivesItsSentenceAndTheStartLocksAgain()
    {
        using var host = new HostRun();
        string output = host.Run(Open + "click CalculateButton\nclick CountButton\nscreen\ntype SetAge 30\ntype SetWeight 70\ntype SetHeight 170\n" +
                                 "click CountButton\ntype SetWeight 201\ntype SetHeight 60\nclick CountButton\nscreen\n" +
                                 "click CalculateBackButton\nclick StartButton\nscreen\n");
        const string weight = "Syötä painosi", age = "Syötä ikäsi", height = "Syötä pituutesi";
        string empty = Between(output, "text Feedback", "\n");
        Assert.True(empty.Contains(weight) && empty.Contains(age) && empty.Contains(height), empty);
        string wrong = Between(output.Substring(output.IndexOf("input SetAge \"30\"")), "text Feedback", "\n");
        Assert.True(wrong.Contains(weight) && !wrong.Contains(age) && wrong.Contains(height), wrong);
        string[] check = HostRun.LastScreen(output);
        Assert.Contains("button StartGameCheckButton (locked)", check);
        Assert.Contains("text IfNotProtein \"\"", check);
    }

    [Fact]
    public void TheNeedIsOnePointOneGramsAKiloUnderSixtyFourAndOnePointTwoFromIt()
    {
        using var host = new HostRun();
        string output = host.Run(Open + "click CalculateButton\ntype SetAge 63\ntype SetWeight 100\ntype SetHeight 170\nclick CountButton\n" +
                                 "show ProteinNeed\ntype SetAge 64\nclick CountButton\nshow ProteinNeed\n");
        Assert.Contains("110.00 - 110.20 g per vrk", output);
        Assert.Contains("120.00 - 120.20 g per vrk", output);
    }

    [Fact]
    public void StartCheckLocksWithoutACalculationNoticesTheTutorialAndPlayFollowsTheGuide()
    {
        using var host = new HostRun();
        string output = host.Run(Open + "click StartButton\nscreen\nclick StartCheckCloseButton\nclick CalculateButton\n" +
                                 "type SetAge 70\ntype SetWeight 50\ntype SetHeight 170\nclick CountButton\nclick CalculateBackButton\n" +
                                 "click StartButton\nscreen\nclick StartGameCheckButton\nwait 4.9\nscreen\nwait 0.1\nscreen\n");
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
        string output = host.Run(Started + Drag + "mouse down 8 -3.5\nwait 4\nobjects\nclick ListButton\nscreen\n" +
                                 "mouse down -8 -3.5\nwait 10\nobjects Food\nscreen\nshow HeartSystem\nmouse down 20 -3.5\nwait 0.1\nobjects Basket\n", 5);
        string first = output.Substring(0, output.IndexOf("scene "));
        Assert.Contains("Basket (8, -3.5, 0) Basket\nBasket/Maito (8, -3.5, 0) InBasket\n", first);
        Assert.Contains("sound Ambience: ambience\nsound PickUp: pickup\nsound Correct: correct\n", first);
        string list = Between(output, "scene ", "sound PickUp");
        Assert.Contains("text Points \"Pisteet: 7\"", list);
        Assert.Contains("text ProteinInBasket \"Proteiinia: 33.0 g\"", list);
        Assert.Contains("text product2 \"Maito\" color green face green", list);
        Assert.Contains("text product1 \"Kananmunat\"\n", list);
        // Karkki (bad), Rahka and Lohi (good, the need of 60 g passed) and Pulla (bad); Keksit fell past.
        string later = output.Substring(output.LastIndexOf("sound Correct"));
        Assert.Equal(3, output.Split("sound Incorrect: incorrect").Length);
        Assert.DoesNotContain("Keksit", later);
        Assert.Contains("text Points \"Pisteet: 17\"", later);
        Assert.Contains("text Protein \"Päivittäinen proteiinintarve saavutettu\" face green", later);
        Assert.Contains("text ProteinInBasket \"Proteiinia: 104.0 g\"", later);
        Assert.Contains("currentHearts = 3", later);
        Assert.Contains("Basket (9.12, -3.5, 0) Basket", later);
    }

    [Fact]
    public void FourthListFoodWinsSavesTheNewBestAndExitAddsThePointsToTheMenuTotal()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"Score\":5}");
        string output = host.Run(Win + "screen\nclick VictoryExitButton\nwait 0.02\nscreen\n", 5);
        Assert.Contains("sound Win: win", output);
        string victory = Between(output, "scene Kauppapeli", "scene SampleScene");
        Assert.Contains("text FinalPoints \"Pisteet: 40\"", victory);
        Assert.Contains("text FinalProteinInBasket \"Proteiinia: 268.0 g\"", victory);
        Assert.Contains("text NewHighscoreText", victory);
        Assert.Contains("text ScoreText \"45\"", HostRun.LastScreen(output));
        Assert.Contains("\"SavedFinalPoints\":40", File.ReadAllText(host.Prefs));
    }

    [Fact]
    public void AWinBelowTheStoredBestKeepsItAndPlayAgainStartsAfresh()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"SavedFinalPoints\":50}");
        string output = host.Run(Win + "screen\nclick VictoryPlayAgainButton\nwait 0.02\nscreen\n", 5);
        string victory = Between(output, "text FinalPoints", "scene ");
        Assert.DoesNotContain("NewHighscoreText", victory);
        string[] again = HostRun.LastScreen(output);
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
        string output = host.Run(Started + Drag + "mouse down -8 -3.5\nwait 5.6\nmouse down -4 -3.5\nwait 6.8\nmouse down -8 -3.5\nwait 1.3\n" +
                                 "mouse down -4 -3.5\nwait 2.5\nmouse down 4 -3.5\nwait 4\nscreen\nclick DefeatExitButton\nwait 0.02\nscreen\n", 5);
        Assert.Equal(6, output.Split("sound Incorrect: incorrect").Length);
        string defeat = Between(output, "scene Kauppapeli", "scene SampleScene");
        Assert.Contains("text PointsGotten \"Pisteet: 0\"", defeat);
        Assert.Contains("text ProteinGotten \"Proteiinia: 18.0 g\"", defeat);
        Assert.DoesNotContain("button PauseButton", defeat);
        Assert.Contains("text ScoreText \"5\"", HostRun.LastScreen(output));
    }

    [Fact]
    public void TheListShowsTenSecondsThenFiveAndAtMostFiveTimes()
    {
        using var host = new HostRun();
        string output = host.Run(Started + "click ListButton\nwait 9.9\nshow ShoppingList\nwait 0.1\nshow ShoppingList\n" +
                                 "click ListButton\nwait 4.9\nshow ShoppingList\nwait 0.1\nshow ShoppingList\nclick ListButton\nwait 5\n" +
                                 "click ListButton\nwait 5\nclick ListButton\nwait 5\nscreen\nclick ListButton\n");
        Assert.Equal(new[] { "active", "inactive", "active", "inactive" },
            output.Split('\n').Where(l => l.StartsWith("MainCanvas/ShoppingList:")).Select(l => l.Split(' ')[1].TrimEnd(',')));
        Assert.Contains("button ListButton (locked)\ntext ListShownText \"5 / 5\"", output);
        Assert.EndsWith("ListButton is locked\n", output);
    }

    [Fact]
    public void UntickedListToggleKeepsTheListInViewForTheWholeRun()
    {
        using var host = new HostRun();
        string output = host.Run(Open + "click ListToggle\n" + Started.Substring(Open.Length) + "wait 30\nscreen\n", 5);
        string[] run = HostRun.LastScreen(output);
        Assert.Contains("toggle ListToggle off", run);
        Assert.Contains("text product4 \"Juusto\"", run);
        Assert.DoesNotContain(run, l => l.StartsWith("button ListButton"));
    }

    [Fact]
    public void PauseHoldsSpawningAndFallingAndTheBasketButtonBringsTheBasketBack()
    {
        using var host = new HostRun();
        string output = host.Run(Started + "wait 3\nclick PauseButton\nobjects Food\nscreen\nwait 3\nobjects Food\nclick PauseButton\n" +
                                 "wait 0.5\nobjects Food\nscreen\n" + Drag + "mouse down 4 -3.5\nmouse up 4 -3.5\nobjects Basket\n" +
                                 "click BasketButton\nobjects Basket\n", 5);
        string[] lines = output.Split('\n');
        Assert.Equal(2, lines.Count(l => l == "Maito (8, -1.45, 0) Food"));
        Assert.Contains("Maito (8, -2.75, 0) Food", lines);
        Assert.DoesNotContain(lines, l => l.StartsWith("Keksit"));
        Assert.Contains("button PauseButton\ntext PauseText \" > \"\nbutton ListButton (locked)", output);
        Assert.Contains("button PauseButton\ntext PauseText \" I I \"\nbutton ListButton\n", output);
        Assert.Contains("Basket (4, -3.5, 0) Basket", lines);
        Assert.Equal("Basket (0, -3.5, 0) Basket", lines[^2]);
    }

    [Fact]
    public void AFoodLabelOpensAndPausesAndClosesToPlayOn()
    {
        using var host = new HostRun();
        string output = host.Run(Started + "wait 1\nclick Maito/Canvas/InfoButton\nwait 2\nscreen\nobjects Food\n" +
                                 "click Maito/Canvas/InfoButton\nwait 1\nscreen\nobjects Food\n", 5);
        string open = Between(output, "scene ", "Maito (");
        Assert.Contains("text Label \"Maito\\nProteiinia: 33 g\"", open);
        Assert.Contains("text PauseText \" > \"", open);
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
        string output = host.Run(Open + "click DoctorButton\nscreen\nclick RecommendationButton\nscreen\nclick NoteBackButton\nscreen\n" +
                                 "click DoctorBackButton\nscreen\n");
        string[] screens = output.Split("scene Kauppapeli\n");
        Assert.Contains("text Doctor'sNote", screens[1]);
        Assert.DoesNotContain("text Recommendation", screens[1]);
        Assert.Contains("text Recommendation \"\"\nbutton NoteBackButton", screens[2]);
        Assert.DoesNotContain("text Recommendation", screens[3]);
        Assert.Contains("button StartButton", screens[4]);
    }

    [Fact]
    public void HelpOpensOverARunPausesAndRestoresTheCanvasAndTheBasket()
    {
        using var host = new HostRun();
        string output = host.Run(Started + "touch began 0 -3.5\ntouch moved -4 -3.5\ntouch ended -4 -3.5\nclick HelpButton\nscreen\n" +
                                 "objects Basket\nwait 2\nclick HelpButton\nscreen\nobjects Basket\n", 5);
        string help = Between(output, "scene ", "Basket (");
        Assert.Contains("text HelpText", help);
        Assert.Contains("button MenuButton (locked)", help);
        Assert.DoesNotContain("text Points", help);
        Assert.Contains("Basket (-13, -3.5, 0) Basket", output);
        string back = output.Substring(output.LastIndexOf("scene "));
        Assert.Contains("text PauseText \" I I \"", back);
        Assert.Contains("Basket (-4, -3.5, 0) Basket", back);
    }

    [Fact]
    public void MenuCheckClosesBackToItsCanvasOrLeavesForTheMainMenu()
    {
        using var host = new HostRun();
        string output = host.Run(Open + "click DoctorButton\nclick MenuButton\nscreen\nclick CheckCloseButton\nscreen\n" +
                                 "click MenuButton\nclick CheckExitButton\nwait 0.02\nscreen\n");
        string[] screens = output.Split("scene ");
        Assert.Contains("button HelpButton (locked)\nbutton MenuButton (locked)\nbutton CheckExitButton\nbutton CheckCloseButton", screens[1]);
        Assert.Contains("button DoctorBackButton", screens[2]);
        Assert.StartsWith("SampleScene", screens[3]);
    }
}
