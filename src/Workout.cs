/*
 * Video panel that plays a clip from the array or from a URL. It keeps a slider in step with the
 * current frame, lets sliders seek and set volume, and shows or hides the player object.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class Workout : MonoBehaviour
{
    [SerializeField] GameObject video_player_object;
    [SerializeField] VideoPlayer videoPlayer;
    [SerializeField] Slider videoPlayer_slider;
    [SerializeField] VideoClip[] clips;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copying the frame into the slider every frame keeps the slider moving during playback.
        videoPlayer_slider.value = videoPlayer.frame;
    }

    public void backToMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void setVideoFrame(Slider slider)
    {
        // The cast truncates, so a slider value of 120.7 seeks to frame 120.
        videoPlayer.frame = (long)slider.value;
    }

    public void showVideoFromURL(string url)
    {
        video_player_object.SetActive(true);
        videoPlayer.url = url;
        videoPlayer.Prepare();
    }

    void playerPrepared()
    {
        // frameCount is known only after preparation. This is called from playVideo, so the
        // slider's range is set when Play is pressed.
        videoPlayer_slider.maxValue = videoPlayer.frameCount;
    }

    public void hideVideoPlayer()
    {
        video_player_object.SetActive(false);
    }

    public void setVolume(Slider slider)
    {
        // Sets the volume of audio track 0 directly from the slider value.
        videoPlayer.SetDirectAudioVolume(0, slider.value);
    }
    
    public void pauseVideo()
    {
        videoPlayer.Pause();
    }

    public void playVideo()
    {
        videoPlayer.Play();
        playerPrepared();
    }
    
    public void showVideoFromClip(int clipIndex)
    {
        video_player_object.SetActive(true);
        videoPlayer.clip = clips[clipIndex];
        videoPlayer.Prepare();
    }

}
