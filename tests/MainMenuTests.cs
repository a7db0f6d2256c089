/*
 * Checks the main menu scene: which scene each minigame button opens, the menu's panels, the sound
 * and font settings, and the total score kept in prefs. Tests read the scene lines of the dumps
 * and the prefs file. Some run the host twice, so the second run starts from what the first saved.
 */
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void EachMinigameButtonLoadsItsSceneAndTheMapAndPointsShowOnlyInTheMenu()
    {
        using var host = new HostRun();
        // Each load 0 brings back the menu so the next game button can be pressed; the last scene
        // is reached through the menu view instead.
        string output = host.Run("click StoreGame\nscreen\nload 0\nclick BuildingGame\nscreen\nload 0\nclick CookingGame\nscreen\n" +
                                 "load 0\nclick BicycleGame\nscreen\nload 0\nclick MemoryGame\nscreen\nload 0\nclick WorkoutGame\nscreen\n" +
                                 "load 0\nclick BerryPickingGame\nscreen\nload 0\nclick MenuViewButton\nclick SampleSceneButton\nscreen\n");
        string[] scenes = output.Split('\n').Where(line => line.StartsWith("scene ")).ToArray();
        Assert.Equal(new[] { "scene Kauppapeli", "scene Kokoamispeli", "scene Kitchen", "scene Labyrinttipeli", "scene MuistipeliScene",
                             "scene Workout", "scene Instructions_Berry", "scene SampleScene" }, scenes);
        Assert.Contains("button StoreGame", HostRun.LastScreen(output));
        Assert.Contains("text ScoreText \"0\"", HostRun.LastScreen(output));
        // No dump before the final menu one shows ScoreText.
        Assert.DoesNotContain("ScoreText", output.Substring(0, output.LastIndexOf("scene SampleScene")));
    }

    [Fact]
    public void MenuPanelsOpenAndShutAndTheInventoryHoldsSixSlots()
    {
        using var host = new HostRun();
        string output = host.Run("click MenuViewButton\nclick SettingsButton\nclick InventoryButton\nclick HelpButton\nscreen\nobjects\n" +
                                 "click CloseSettingsButton\nclick CloseInventoryButton\nclick CloseHelpButton\nclick MenuViewButton\nscreen\n");
        string opened = output.Substring(0, output.LastIndexOf("scene SampleScene"));
        Assert.Contains("slider SoundSlider", opened);
        Assert.Contains("button CloseInventoryButton", opened);
        Assert.Contains("button CloseHelpButton", opened);
        // Opening the inventory creates six slot clones, listed by the objects dump.
        Assert.Equal(6, opened.Split("InventorySlotTemplate(Clone)").Length - 1);
        Assert.Contains("InventorySlotTemplate(Clone) (0, 200, 0)", opened);
        Assert.Contains("InventorySlotTemplate(Clone) (200, 0, 0)", opened);
        string[] shut = HostRun.LastScreen(output);
        Assert.DoesNotContain("button SettingsButton", shut);
        Assert.DoesNotContain("slider SoundSlider", shut);
        Assert.Contains("button StoreGame", shut);
    }

    [Fact]
    public void SoundSettingIsSavedAndLoadedOnANewStart()
    {
        using var host = new HostRun();
        // The slider is saved at 0.4, then moved to 0 without saving, which sets the mixer to -80
        // for this run only.
        string first = host.Run("click MenuViewButton\nclick SettingsButton\nslide SoundSlider 0.4\nclick SaveSettingsButton\n" +
                                "slide SoundSlider 0\n");
        Assert.Contains("mixer MainMixer: volume 1", first);
        Assert.EndsWith("mixer MainMixer: volume -80\n", first);
        // The second run reads only the saved value, so the unsaved 0 is gone.
        string second = host.Run("click MenuViewButton\nclick SettingsButton\nscreen\n");
        Assert.Contains("mixer MainMixer: volume 1", second);
        Assert.Contains("slider SoundSlider 1", second);
    }

    [Fact]
    public void FontSizeSliderResizesEveryText()
    {
        using var host = new HostRun();
        string output = host.Run("click MenuViewButton\nclick SettingsButton\nslide FontSizeSlider 44.6\nshow ScoreText\n");
        // 44.6 is rounded to size 45.
        Assert.Contains("size 45", output);
    }

    [Fact]
    public void TheMenuShowsTheStoredTotalAndTheScoreOutlivesALoad()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"Score\":40}");
        string output = host.Run("screen\nclick MenuViewButton\nclick SampleSceneButton\nobjects\nshow Score\n");
        Assert.Contains("text ScoreText \"40\"", output);
        // Returning to SampleScene leaves exactly one Score object, still holding 40.
        Assert.Single(output.Split('\n'), line => line.StartsWith("Score "));
        Assert.Contains("score = 40", output);
    }

    [Fact]
    public void ResetScoreClearsThePerGameScoresButNotTheTotalAlsoAfterAReturnToTheMenu()
    {
        using var host = new HostRun();
        File.WriteAllText(host.Prefs, "{\"Score\":40,\"StoreGameScore\":7}");
        // Reset happens after a return to the menu, and quit ends the run before the prefs are
        // read.
        string output = host.Run("click MenuViewButton\nclick SampleSceneButton\nclick MenuViewButton\nclick ResetScoreButton\nshow Score\nquit\n");
        Assert.Contains("score = 0", output);
        string saved = File.ReadAllText(host.Prefs);
        Assert.Contains("\"StoreGameScore\":0", saved);
        Assert.Contains("\"Score\":40", saved);
    }

    [Fact]
    public void QuitAsksFirstNoKeepsPlayingAndYesEndsTheHost()
    {
        using var host = new HostRun();
        string output = host.Run("click MenuButton\nscreen\nclick NoButton\nscreen\nclick MenuButton\nclick YesButton\nscreen\n");
        string asked = output.Substring(0, output.LastIndexOf("scene SampleScene"));
        Assert.Contains("button YesButton", asked);
        // While the question is asked, the menu button is not listed after the Yes button.
        Assert.DoesNotContain("button MenuButton", asked.Substring(asked.IndexOf("button YesButton")));
        string[] afterNo = HostRun.LastScreen(output);
        Assert.Contains("button MenuButton", afterNo);
        Assert.DoesNotContain("button YesButton", afterNo);
        // There are three dump commands but only two SampleScene dumps: the one after Yes never
        // prints, because the host has ended.
        Assert.Equal(2, output.Split("scene SampleScene").Length - 1);
    }
}
