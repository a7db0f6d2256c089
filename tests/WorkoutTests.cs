/*
 * Tests the Workout scene's clip list and video player by running HostRun scripts and checking the
 * player, slider and screen text. Show lines report the player's state, clip, frame and frame
 * count, and LastScreen gives the last screen's lines for exact matching.
 */
using Xunit;

public class WorkoutTests
{
    [Fact]
    public void AClipButtonOrTheUrlButtonOpensThePlayerOnIt()
    {
        using var host = new HostRun();
        string output = host.Run("click WorkoutGame\nscreen\nclick Clip1Button\nscreen\nshow VideoPlayer\nclick UrlButton\nshow VideoPlayer\n");
        // Every screen dump except the one taken after a clip was chosen, so PlayButton must not
        // appear in it.
        string list = output.Substring(0, output.LastIndexOf("scene Workout"));
        Assert.Contains("button Clip0Button", list);
        Assert.DoesNotContain("button PlayButton", list);
        Assert.Contains("button PlayButton", HostRun.LastScreen(output));
        Assert.Contains("VideoPlayer paused Clip1 frame 0 of 1500", output);
        Assert.Contains("VideoPlayer paused http://localhost/workout.mp4 frame 0 of 0", output);
    }

    [Fact]
    public void PlayRunsTheClipWithTheSliderFollowingUntilPaused()
    {
        using var host = new HostRun();
        string output = host.Run("load Workout\nclick Clip0Button\nclick PlayButton\nwait 1\nshow VideoSlider\n" +
                                 "click PauseButton\nwait 1\nshow VideoPlayer\nscreen\n");
        Assert.Contains("video VideoPlayer: Clip0\n", output);
        // One second of play moves the slider to frame 30 of a 900-frame clip.
        Assert.Contains("Slider 30 of 0..900", output);
        Assert.Contains("VideoPlayer paused Clip0 frame 30 of 900", output);
        Assert.Contains("slider VideoSlider 30", HostRun.LastScreen(output));
    }

    [Fact]
    public void TheFrameSliderSeeksAndTheVolumeSliderSetsTrackZero()
    {
        using var host = new HostRun();
        string output = host.Run("load Workout\nclick Clip0Button\nclick PlayButton\nslide VideoSlider 450\nwait 1\n" +
                                 "slide VolumeSlider 0.3\nshow VideoPlayer\n");
        // After a seek to 450 and one second of play, the player must report frame 481 with the
        // volume set to 0.3.
        Assert.Contains("VideoPlayer playing Clip0 frame 481 of 900 volume 0.3", output);
    }

    [Fact]
    public void HideClosesThePlayerAndBackReturnsToTheMenu()
    {
        using var host = new HostRun();
        string output = host.Run("load Workout\nclick Clip0Button\nclick HideButton\nscreen\nclick BackButton\nscreen\n");
        string hidden = output.Substring(0, output.LastIndexOf("scene "));
        Assert.Contains("button Clip0Button", hidden);
        Assert.DoesNotContain("button PlayButton", hidden);
        // The first item of the last screen is its scene header.
        Assert.Equal("scene SampleScene", HostRun.LastScreen(output)[0]);
        Assert.Contains("button WorkoutGame", HostRun.LastScreen(output));
    }

    [Fact]
    public void AClipStopsAtItsEndANewChoiceStartsAtZeroAndAUrlPlaysNoFrames()
    {
        using var host = new HostRun();
        // Clip0 has 900 frames, and waiting 31 seconds runs past its end.
        string output = host.Run("load Workout\nclick Clip0Button\nclick PlayButton\nwait 31\nshow VideoPlayer\n" +
                                 "click Clip1Button\nshow VideoSlider\nclick UrlButton\nclick PlayButton\nwait 1\nshow VideoPlayer\nshow VideoSlider\n");
        Assert.Contains("VideoPlayer paused Clip0 frame 900 of 900", output);
        Assert.Contains("Slider 0 of 0..900", output);
        Assert.Contains("video VideoPlayer: http://localhost/workout.mp4\n", output);
        Assert.Contains("VideoPlayer playing http://localhost/workout.mp4 frame 0 of 0", output);
        // The slider show comes last, so its line ends the output: a URL source reports a range of
        // 0..0.
        Assert.EndsWith("Slider 0 of 0..0\n", output);
    }
}
