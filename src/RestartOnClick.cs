/*
 * Handles the restart button. On click it shows "Loading..." in the button's child text, then
 * either loads the given level straight away or, once the timer started at ten seconds has run
 * out, tries a video ad. After the ad, or when none is ready, "Gameplay" is loaded by name rather
 * than the passed level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class RestartOnClick : MonoBehaviour {

    /// <summary>
    /// Seconds left before a click may trigger an ad; it keeps falling below zero.
    /// </summary>
    private float AdTimer;

    void Start () {

        Advertisement.Initialize("YOUR_GAME_ID", true);
        AdTimer = 10f;

        Button ButtonRestart = gameObject.GetComponent<Button>();
        ButtonRestart.onClick.AddListener(()=>ReloadGame("Gameplay"));

    }

    void Update () {

        AdTimer = AdTimer - Time.deltaTime;

    }
    public void ReloadGame(string level){

        gameObject.GetComponentInChildren<Text>().text = "Loading...";

        // Example: a click 4 seconds after Start leaves 6 seconds, so the level loads with no ad.
        if(AdTimer <= 0){
            ShowAd();
        }
        else {
            SceneManager.LoadScene(level);
        }

    }

    public void ShowAd(){

        Debug.Log("Showing Ad");

        Debug.Log("Ads Initialized? " + Advertisement.isInitialized);
        Debug.Log("Device Supported? " + Advertisement.isSupported);
        if (Advertisement.IsReady("video"))
        {
            Debug.Log("Ad is ready");
            Advertisement.Show("video", new ShowOptions() { resultCallback = HandleAdResult });
        }
        else {
            Debug.Log("Advertisement.IsReady('video') = false");
            SceneManager.LoadScene("Gameplay");
        }

    }

    void HandleAdResult(ShowResult result){
        switch(result){

        case ShowResult.Finished:
            Debug.Log("Player finished ad");
            break;
        case ShowResult.Skipped:
            Debug.Log("Player did not fully watch ad");
            break;
        case ShowResult.Failed:
            Debug.Log("Player failed to launch the ad ?Internet?");
            break;
        }
            SceneManager.LoadScene("Gameplay");
    }
}
