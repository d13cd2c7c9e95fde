/*
 * Handles the play-again button. On click it plays a sound, turns one sibling text into a large
 * "Loading..." message and hides another sibling, then tries to show a video ad. The "Gameplay"
 * scene is loaded right away when no ad is ready, or from the ad result callback once the ad
 * closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayAgainOnClick : MonoBehaviour {

    private float AdTimer;

    void Start () {

        Advertisement.Initialize("YOUR_GAME_ID", true);
        AdTimer = 10f;

        Button ButtonPlayAgain = gameObject.GetComponent<Button>();
        ButtonPlayAgain.onClick.AddListener(()=>ReloadGame("Gameplay"));

    }

    void Update () {

        AdTimer = AdTimer - Time.deltaTime;

    }

    public void ReloadGame(string level){

        gameObject.GetComponent<AudioSource>().Play();
        // Sibling indices 2 and 3 are fixed positions under the shared parent, so reordering those
        // children changes which texts are edited.
        transform.parent.GetChild(2).GetComponent<Text>().fontSize = 60;
        transform.parent.GetChild(2).GetComponent<Text>().text = "Loading...";
        transform.parent.GetChild(2).GetComponent<Text>().transform.localScale = new Vector3(1, 1, 1);
        transform.parent.GetChild(3).GetComponent<Text>().transform.localScale = new Vector3(0, 0, 0);

        ShowAd();

    }

    public void ShowAd(){

        Debug.Log("Showing Ad");
        Debug.Log("Ads Initialized? " + Advertisement.isInitialized);
        if (Advertisement.IsReady("video"))
        {
            Debug.Log("Ad is ready");
            Advertisement.Show("video", new ShowOptions() { resultCallback = HandleAdResult });
        }
        else {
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
            // Runs after every result, including a failed launch, so the scene reloads whatever
            // happened to the ad.
            SceneManager.LoadScene("Gameplay");
    }
}
