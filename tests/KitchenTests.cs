/*
 * Drives the Kitchen cooking minigame through HostRun scripts of clicks, touches, waits and dumps,
 * then checks the printed text and the prefs file. The script pieces build on each other. Collect
 * clicks the recipe's six foods. Drag turns counter positions into press, move-to-pot and release
 * steps. Cook joins them after a load and the oven teleport, so a test can start from a won level.
 * Each screen dump opens with a scene line, so tests cut the output at those lines to look at one
 * dump at a time.
 */
using Xunit;

public class KitchenTests
{
    // Seed 1 picks Uunimunakas; collected foods fill the pot points from PotPoint6 (x -1.6) down to PotPoint1 (x -2.1).
    const string Collect = "click MunaButton\nclick MaitoButton\nclick JuustoButton\nclick TomaattiButton\nclick BasilikaButton\nclick PippuriButton\n";

    /// <summary>Presses the food at each x on the counter and drags it to the pot at x -2.4.</summary>
    static string Drag(params string[] xs) => string.Concat(xs.Select(x => $"touch began {x} 1\ntouch moved -2.4 1\ntouch ended -2.4 1\n"));

    /// <summary>
    /// The drags go from x -1.6 down to -2.1, the order in which Collect's clicks fill the pot
    /// points, so each press starts on a food. It is static readonly because a const could not hold
    /// a value built by calling Drag.
    /// </summary>
    static readonly string Cook = "load Kitchen\n" + Collect + "click TeleportOven\n" + Drag("-1.6", "-1.7", "-1.8", "-1.9", "-2", "-2.1");

    /// <summary>
    /// Counts only lines equal to the given text, so a line with anything appended is not counted.
    /// </summary>
    static int Count(string output, string line) => output.Split('\n').Count(l => l == line);

    [Fact]
    public void EnteringTheKitchenPicksARecipeThatFillsTheBook()
    {
        using var host = new HostRun();
        // With 2 as the second argument the kitchen picks Uunilohipasta, checked below, instead of
        // the Uunimunakas the other tests use.
        string output = host.Run("click CookingGame\nclick RecipeBookButton\nscreen\nclick CloseRecipeBookButton\nscreen\n", 2);
        // Cutting at the last scene line keeps only the first dump, taken while the book was open.
        string opened = output.Substring(0, output.LastIndexOf("scene Kitchen"));
        Assert.Contains("text RecipeName \"Uunilohipasta\"", opened);
        // Pairs each food with its 1-based position, e.g. index 0 gives Ingredient1 "Lohi" and
        // index 5 gives Ingredient6 "Pasta", so the order of the book's lines is checked too.
        foreach (string line in new[] { "Lohi", "Sitruuna", "Pippuri", "Ruokakerma", "Juusto", "Pasta" }.Select((food, i) => $"text Ingredient{i + 1} \"{food}\""))
            Assert.Contains(line, opened);
        Assert.DoesNotContain("text RecipeName", string.Join("\n", HostRun.LastScreen(output)));
    }

    [Fact]
    public void TurnButtonsTurnWhileHeldAndTeleportsGoAndComeBack()
    {
        using var host = new HostRun();
        string output = host.Run("load Kitchen\nmouse down -6 -3\nwait 1\nshow TurnLeftButton\nmouse up -6 -3\nwait 1\nshow TurnLeftButton\nshow Player\n" +
                                 "click TeleportOven\nscreen\nshow Player\nwait 5\nscreen\nclick BackButton\nshow Player\nclick TurnToDoorButton\nshow Player\n");
        string[] lines = output.Split('\n');
        // Skip(1) shifts the sequence by one, so index i names the line before the one kept. Each
        // kept line is the first component line under a TurnLeftButton header: first while the
        // button is held, then after release.
        string[] tints = lines.Skip(1).Where((_, i) => lines[i].StartsWith("Canvas/TurnButtonHolder/TurnLeftButton:")).ToArray();
        Assert.Equal(new[] { "  Image shown sprite none color rgba(0.6, 0.8, 0.93, 0.21)", "  Image shown sprite none color rgba(0, 0, 0, 0)" }, tints);
        string[] poses = lines.Where(l => l.StartsWith("Player:")).Select(l => l.Split(", scale")[0]).ToArray();
        // The teleport sets the oven pose facing 0, and BackButton brings back the earlier pose.
        // TurnToDoorButton then adds 180°: 302.88 + 180 = 482.88, shown as 122.88.
        Assert.Equal(new[]
        {
            "Player: active, position (0, 1.6, 0), rotation (0, 302.88, 0)", // 51 frames at 56°/s, then still
            "Player: active, position (-2.15, 1.6, 3.3), rotation (0, 0, 0)",
            "Player: active, position (0, 1.6, 0), rotation (0, 302.88, 0)",
            "Player: active, position (0, 1.6, 0), rotation (0, 122.88, 0)",
        }, poses);
        // From the first scene line to the last covers only the dump right after the teleport. The
        // last scene line starts the dump taken after the 5 second wait, which must have no help
        // text.
        string atOven = output.Substring(output.IndexOf("scene Kitchen"), output.LastIndexOf("scene Kitchen") - output.IndexOf("scene Kitchen"));
        Assert.Contains("text HelpText \"Paina raaka-ainetta, pidä pohjassa ja raahaa sormella kattilaan.\"", atOven);
        Assert.Contains("button BackButton", atOven);
        Assert.DoesNotContain("button TurnLeftButton", atOven);
        Assert.DoesNotContain("HelpText", output.Substring(output.LastIndexOf("scene Kitchen")));
    }

    [Fact]
    public void RecipeFoodsGoToThePotPointsAndGreenTheirLinesOthersSoundWrong()
    {
        using var host = new HostRun();
        string output = host.Run("load Kitchen\nclick KanaButton\nshow Kana\nclick MaitoButton\nshow Maito\nclick RecipeBookButton\nscreen\n" +
                                 "click MunaButton\nclick JuustoButton\nclick TomaattiButton\nclick BasilikaButton\nclick PippuriButton\nshow Pippuri\nscreen\n" +
                                 "wait 5\nclick KanaButton\nscreen\n"); // with the pot points full, any food repeats the help
        // Only the first Kana click plays the wrong sound; the Kana click after all six are
        // collected plays none.
        Assert.Equal(1, Count(output, "sound Foods: WrongSound"));
        // Kana, not in the recipe, stays put. Maito, collected first, takes PotPoint6 at x -1.6
        // although Muna heads the book, and Pippuri, the sixth, takes PotPoint1 at -2.1.
        Assert.Contains("Foods/Kana: active, position (2, 0.4, 3)", output);
        Assert.Contains("Foods/Maito: active, position (-1.6, 1, 4.35)", output);
        Assert.Contains("Foods/Pippuri: active, position (-2.1, 1, 4.35)", output);
        string first = output.Substring(output.IndexOf("scene Kitchen"));
        // Collected foods get the green face; Muna, not yet clicked, must have its line end right
        // after the quote.
        Assert.Contains("text Ingredient2 \"Maito\" face rgba(0.4, 0.6, 0.4, 1)", first);
        Assert.Contains("text Ingredient1 \"Muna\"\n", first);
        Assert.DoesNotContain("button MaitoButton", first);
        Assert.Contains("button KanaButton", first);
        const string allCollected = "text HelpText \"Kaikki ainekset kerätty, siirry hellan luo.\"";
        // Piece 0 comes before the first dump and each later piece is a dump. Skipping two leaves
        // the dump after the sixth food and the one after the wait, and both must show the
        // all-collected text.
        Assert.Equal(2, output.Split("scene Kitchen").Skip(2).Count(screen => screen.Contains(allCollected)));
        string full = output.Substring(output.IndexOf("scene Kitchen", output.IndexOf("Foods/Pippuri:")));
        // Searching from index 1 skips this dump's own scene line, so only this dump is counted:
        // six green lines, one per ingredient.
        Assert.Equal(6, full.Substring(0, full.IndexOf("scene Kitchen", 1)).Split('\n').Count(l => l.EndsWith("face rgba(0.4, 0.6, 0.4, 1)")));
    }

    [Fact]
    public void DraggingAllSixIntoThePotWins()
    {
        using var host = new HostRun();
        // Cook cut before its last press, so the level is dumped with five foods in the pot.
        string five = Cook.Substring(0, Cook.LastIndexOf("touch began"));
        string output = host.Run(five + "screen\n" + Drag("-2.1") + "screen\nshow Muna\n");
        Assert.Equal(6, Count(output, "sound Foods: PotSound"));
        string afterFive = output.Substring(output.IndexOf("scene Kitchen"), output.LastIndexOf("scene Kitchen") - output.IndexOf("scene Kitchen"));
        Assert.DoesNotContain("SaveRecipeButton", afterFive);
        string[] won = HostRun.LastScreen(output);
        Assert.Contains("text HelpText \"Hienoa, läpäisit kentän! Siirrytään voittoruutuun.\"", won);
        Assert.Contains("button SaveRecipeButton", won);
        Assert.Contains("button TryAgainButton", won);
        Assert.Contains("text PointsText \"7\"", won);
        Assert.Contains("Foods/Muna: inactive", output);
    }

    [Fact]
    public void ASavedRecipeIsKeptOnceAndItsButtonShowsIt()
    {
        using var host = new HostRun();
        Assert.Contains("scene SampleScene", host.Run(Cook + "click SaveRecipeButton\nscreen\n"));
        // The same host runs again on the prefs file left by the first run, so this is the second
        // save of the same recipe.
        string output = host.Run(Cook + "click SaveRecipeButton\nload Kitchen\nclick RecipeBookButton\nclick <b>Uunimunakas</b>\nscreen\n" +
                                 "click CloseRecipeButton\nscreen\n");
        string saved = File.ReadAllText(host.Prefs);
        // A single piece after the first split point means the name occurs exactly once.
        Assert.Single(saved.Split("Uunimunakas").Skip(1));
        Assert.DoesNotContain("###", saved);
        string shown = output.Substring(output.IndexOf("scene Kitchen"));
        // Line breaks are printed as a backslash and n, which the doubled backslash in the literal
        // matches.
        Assert.Contains("text ShowRecipeText \"<b>Uunimunakas</b>\\n    \\nAinekset:\\n6 kananmunaa", shown);
        string[] closed = HostRun.LastScreen(output);
        Assert.Contains("button <b>Uunimunakas</b>", closed);
        Assert.Contains("button <b>Uunilohipasta</b> (locked)", closed);
        Assert.DoesNotContain(closed, line => line.StartsWith("text ShowRecipeText"));
    }

    [Fact]
    public void DeleteAsksOnceThenClearsEverySavedRecipeAndLocksTheirButtons()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"SavedRecipes\":\"<b>Uunimunakas</b> munia###<b>Uunilohipasta</b> lohta\"}");
        string output = host.Run("load Kitchen\nclick RecipeBookButton\nclick <b>Uunilohipasta</b>\nscreen\nclick CloseRecipeButton\n" +
                                 "click DeleteRecipesButton\nscreen\nclick DeleteRecipesButton\nscreen\nquit\n");
        Assert.Contains("text ShowRecipeText \"<b>Uunilohipasta</b> lohta\"", output);
        // The next scene line after the recipe text starts the dump taken after the first delete
        // click.
        string asked = output.Substring(output.IndexOf("scene Kitchen", output.IndexOf("ShowRecipeText")));
        Assert.Contains("text DeleteRecipesText \"Oletko varma? Tämä poistaa kaikki keräämäsi reseptit\"", asked);
        // The newline right after the name shows the button still unlocked while the question is
        // asked.
        Assert.Contains("button <b>Uunimunakas</b>\n", asked);
        string[] deleted = HostRun.LastScreen(output);
        Assert.Contains("text DeleteRecipesText \"Poista reseptit?\"", deleted);
        Assert.Contains("button <b>Uunimunakas</b> (locked)", deleted);
        Assert.Contains("button <b>Uunilohipasta</b> (locked)", deleted);
        Assert.DoesNotContain("SavedRecipes", File.ReadAllText(host.Prefs));
    }

    [Fact]
    public void ADragStaysOnTheCounterOutsideThePotAndEndsOnRelease()
    {
        using var host = new HostRun();
        string output = host.Run("load Kitchen\n" + Collect + "click TeleportOven\ntouch began -1.6 1\ntouch moved 5 1\nshow Muna\n" +
                                 "touch moved -5 9\nshow Muna\ntouch ended -5 9\ntouch moved -2.4 1\nshow Muna\n");
        var poses = output.Split('\n').Where(l => l.StartsWith("Foods/Muna:")).Select(l => l.Split("position ")[1].Split(", rotation")[0]);
        // Expected: the move to x 5 leaves Muna at x -2.7, the move to (-5, 9) keeps it there, and
        // the move after release changes nothing.
        Assert.Equal(new[] { "(-1.6, 1, 4.35)", "(-2.7, 1, 4.35)", "(-2.7, 1, 4.35)" }, poses);
        Assert.DoesNotContain("PotSound", output);
    }

    [Fact]
    public void HelpTogglesLeaveAsksAndTryAgainReloads()
    {
        using var host = new HostRun();
        string output = host.Run("load Kitchen\nclick HelpButton\nshow HelpInfoHolder\nclick HelpButton\nshow HelpInfoHolder\nclick LeaveButton\nscreen\n" +
                                 "click NoButton\nscreen\nclick LeaveButton\nclick YesButton\nscreen\n" + Cook + "click TryAgainButton\nscreen\n");
        Assert.Contains("Canvas/HelpInfoHolder: active", output);
        Assert.Contains("Canvas/HelpInfoHolder: inactive", output);
        // Piece 0 is the text before the first dump; each later piece starts with its scene name.
        string[] screens = output.Split("scene ").Skip(1).ToArray();
        Assert.Contains("button YesButton", screens[0]);
        Assert.StartsWith("Kitchen", screens[1]);
        Assert.DoesNotContain("button YesButton", screens[1]);
        Assert.StartsWith("SampleScene", screens[2]);
        Assert.StartsWith("Kitchen", screens[3]);
        Assert.Contains("button MunaButton", screens[3]);
        Assert.DoesNotContain("SaveRecipeButton", screens[3]);
    }
}
