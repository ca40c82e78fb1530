/*
 * Plays a video and moves to the home scene when playback reaches its end or when the skip button
 * is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoScene : MonoBehaviour {

    public VideoPlayer player;
    public Button buttonSkip;

	// Use this for initialization
	void Start () {
        Debug.Log("****************VideoScene**********************");
        player.loopPointReached += source => {
            NextScene();
        };

        buttonSkip.onClick.AddListener(NextScene);
    }

    void NextScene()
    {
        Debug.Log("skip video");
        GameManager.Instance().SceneChange(Common.SceneType.HomeScene);
    }

}
