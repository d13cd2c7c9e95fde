/*
 * Puts a handler on this object's Button that loads the MainMenu scene. Before loading, it shows a
 * video ad if the game has been won or lost, or if the countdown that starts in Start has run out.
 * HandleAdResult only logs how the ad ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MainMenuOnClick : MonoBehaviour {
	/// <summary>
	/// Counts down by frame time in Update and starts at 10 seconds.
	/// </summary>
	float AdTimer;
	// Use this for initialization
	void Start () {
		Advertisement.Initialize("YOUR_GAME_ID", true);
		AdTimer = 10f; //We ignore this showing early for the first one as who wants to see an ad before playing? :)
		Button btn = gameObject.GetComponent<Button>();
		btn.onClick.AddListener(()=>{ReloadGame("MainMenu");});
	}
	
	// Update is called once per frame
	void Update () {
		AdTimer -= Time.deltaTime;
	}

	public void ReloadGame(string level){
		Debug.Log("AdTimer at time of click is " + AdTimer);
		// For example, a click 4 seconds into a game that is still going shows no ad; after 10
		// seconds, or at victory or defeat, an ad is tried.
		if (GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetDefeat() || GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetVictory() || AdTimer <= 0) {
			ShowAd ();
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene(level);
	}
	 
	public void ShowAd() {
	 
		Debug.Log ("Showing Ad");
		Debug.Log ("Ads Initialized? " + Advertisement.isInitialized);
		Debug.Log ("Device Supported? " + Advertisement.isSupported);
	 
		// An ad is only shown if the "video" placement is ready; otherwise this is logged, and the
		// scene loads either way.
		if (Advertisement.IsReady ("video")) {
			Debug.Log ("Ad is ready");
			Advertisement.Show ("video", new ShowOptions {
				resultCallback = HandleAdResult
			});
		} else {
			Debug.Log ("Advertisement.IsReady('video') = false");
		}
	}
	private void HandleAdResult(ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("Player finished ad");
			break;
		case ShowResult.Skipped:
			Debug.Log ("Player did not fully watch ad");
			break;
		case ShowResult.Failed:
			Debug.Log ("Player failed to launch the ad ?Internet?");
			break;
		}
	}
}
