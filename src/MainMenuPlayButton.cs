/*
 * Makes the button play its AudioSource, change its label to "Loading...", and load the Gameplay
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuPlayButton : MonoBehaviour {
	Text t;
	// Use this for initialization
	void Start () {
		// Resets timeScale in case a previous scene left the game paused.
		Time.timeScale = 1; //Reset
		Button btn = gameObject.GetComponent<Button>();
		btn.onClick.AddListener(()=>{ReloadGame("Gameplay");});
	}

	public void ReloadGame(string level){
		gameObject.GetComponent<AudioSource> ().Play ();
		gameObject.GetComponentInChildren<Text>().text = "Loading...";
		UnityEngine.SceneManagement.SceneManager.LoadScene(level);
	}
}
