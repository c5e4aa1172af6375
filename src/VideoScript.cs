/*
 * Plays a video from StreamingAssets on this object's VideoPlayer and loads the next scene by
 * build index when it ends.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class VideoScript : MonoBehaviour
{
    [SerializeField]
    private string videoFileName;

    VideoPlayer video;

    void Awake()
    {
        video = GetComponent<VideoPlayer>();
        // Starts whatever clip is set on the component; Start then switches it to the file URL.
        video.Play();
        // loopPointReached fires when playback reaches the end, which triggers the scene change.
        video.loopPointReached += CheckOver;
    }

    private void Start()
    {
        PlayVideo();
    }

    void CheckOver(VideoPlayer vp)
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void PlayVideo()
    {
        VideoPlayer videoPlayer = GetComponent<VideoPlayer>();
        if (videoPlayer)
        {
            // StreamingAssets files ship unpacked with the build, so they can be opened by path as
            // a URL.
            string videoPath = Path.Combine(Application.streamingAssetsPath, videoFileName);
            Debug.Log(videoPath);
            videoPlayer.url = videoPath;
            videoPlayer.Play();
        }
    }
}
