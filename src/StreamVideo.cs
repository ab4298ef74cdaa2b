/*
 * On Start, runs a coroutine that asks the video player to prepare and waits on a reused
 * one-second WaitForSeconds. It then puts the player's texture on the RawImage and starts the
 * video and the separate audio source together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class StreamVideo : MonoBehaviour
{
    public RawImage rawImage;
    public VideoPlayer videoPlayer;
    public AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(playVideo());
    }
    
    IEnumerator playVideo()
    {
        videoPlayer.Prepare();
        WaitForSeconds waitForSeconds = new WaitForSeconds(1);
        while (!videoPlayer.isPrepared)
        {
            
            yield return waitForSeconds;
        }

        rawImage.texture = videoPlayer.texture;
        videoPlayer.Play();
        audioSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
