/*
 * Subscribes in Start to the video player's end-of-clip event. When it fires, the handler stops
 * playback, shows the game menu and hides the skip button.
 */
using UnityEngine;
using UnityEngine.Video;

public class EndVideo : MonoBehaviour
{
    public GameObject gameMenu;
    public GameObject skipButton;
    public VideoPlayer videoPlayer;

    // Start is called before the first frame update
    void Start()
    {
        videoPlayer.loopPointReached += LoadMenu;
    }

    private void LoadMenu(VideoPlayer vp)
    {
        videoPlayer.Stop();
        gameMenu.SetActive(true);
        skipButton.SetActive(false);
    }

    private void StopButton()
    {
        videoPlayer.Stop();
    }
}
