// Scene 6, the workout videos: a button for each clip and URL opens the player, which plays, pauses,
// seeks by its frame slider, sets its volume and hides; the back button returns to the main menu.
using UnityEngine;
using UnityEngine.Video;
using static Kit;

static class WorkoutScene
{
    // The game names no URL in its code; this is a placeholder on this machine, never read (README).
    const string Url = "http://localhost/workout.mp4";

    public static void Build()
    {
        Camera();
        EventSystem();

        GameObject canvas = Canvas("Canvas");
        var workout = canvas.AddComponent<Workout>();
        var clips = new[] { new VideoClip("Clip0", 900, 30), new VideoClip("Clip1", 1500, 25) };
        for (int i = 0; i < clips.Length; i++)
            Button($"Clip{i}Button", canvas, workout, nameof(Workout.showVideoFromClip), i);
        Button("UrlButton", canvas, workout, nameof(Workout.showVideoFromURL), Url);
        Button("BackButton", canvas, workout, nameof(Workout.backToMenu));

        GameObject player = Panel("VideoPlayer", canvas, false);
        var video = player.AddComponent<VideoPlayer>();
        var frameSlider = Slider("VideoSlider", player, 0, 1, 0, workout, nameof(Workout.setVideoFrame));
        Slider("VolumeSlider", player, 0, 1, 1, workout, nameof(Workout.setVolume));
        Button("PlayButton", player, workout, nameof(Workout.playVideo));
        Button("PauseButton", player, workout, nameof(Workout.pauseVideo));
        Button("HideButton", player, workout, nameof(Workout.hideVideoPlayer));

        Set(workout, "video_player_object", player);
        Set(workout, "videoPlayer", video);
        Set(workout, "videoPlayer_slider", frameSlider);
        Set(workout, "clips", clips);
    }
}
