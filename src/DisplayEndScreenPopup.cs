/*
 * Shows the end-of-game popup. Start hides it with zero scale, sets the victory and defeat texts
 * and makes both images invisible. Each frame Update asks the MainLoop on "Quad" whether the board
 * reports victory or defeat. On the first frame where one is true, it reveals the popup with the
 * matching text and image, mutes the Canvas and Quad audio and plays the matching clip once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayEndScreenPopup : MonoBehaviour {

    /// <summary>
    /// Played with PlayOneShot on this object's AudioSource when the board reports victory;
    /// DefeatSound is used the same way for defeat.
    /// </summary>
    public AudioClip VictorySound;
    public AudioClip DefeatSound;
    	// Use this for initialization
	void Start () {
        // Zero scale hides the popup and all its children until a result arrives.
        this.transform.localScale = new Vector3(0, 0, 0);
        // Child 2 holds the victory text and child 3 the defeat text; Update relies on this same
        // order.
        this.transform.GetChild(3).GetComponent<Text>().fontSize = (80);
        this.transform.GetChild(2).GetComponent<Text>().fontSize = (80);
        this.transform.GetChild(3).GetComponent<Text>().text = ("Defeat!");
        this.transform.GetChild(2).GetComponent<Text>().text = ("Victory!");
        // A zero duration makes the alpha change at once, so both images start fully transparent.
        GameObject.Find("DefeatImage").GetComponent<Image>().CrossFadeAlpha(0, 0, false);
        GameObject.Find("VictoryImage").GetComponent<Image>().CrossFadeAlpha(0, 0, false);
    }
	
	// Update is called once per frame
    bool CompletedFunction = false;
	void Update () {
        // Victory is checked first, so if the board reports both, the victory screen wins.
        // CompletedFunction latches after the first result, so the sound plays only once and later
        // frames change nothing.
        if (GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetVictory() && !CompletedFunction)
        {
            this.transform.GetChild(3).GetComponent<Text>().transform.localScale = new Vector3(0,0,0);
            this.transform.GetChild(2).GetComponent<Text>().transform.localScale = new Vector3(1, 1, 1);
            this.transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("DefeatImage").GetComponent<Image>().CrossFadeAlpha(0, 0, false);
            GameObject.Find("VictoryImage").GetComponent<Image>().CrossFadeAlpha(1, 0, false);
            // Muting the other sources leaves the result clip as the only sound.
            GameObject.Find("Canvas").GetComponent<AudioSource>().mute = (true);
            GameObject.Find("Quad").GetComponent<AudioSource>().mute = (true);
            gameObject.GetComponent<AudioSource>().PlayOneShot(VictorySound);
            CompletedFunction = true;
        }
        else if(GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetDefeat() && !CompletedFunction)
        {
            this.transform.GetChild(3).GetComponent<Text>().transform.localScale = new Vector3(1, 1, 1);
            this.transform.GetChild(2).GetComponent<Text>().transform.localScale = new Vector3(0, 0, 0);
            this.transform.localScale = new Vector3(1, 1, 1);

            GameObject.Find("VictoryImage").GetComponent<Image>().CrossFadeAlpha(0, 0, false);
            GameObject.Find("DefeatImage").GetComponent<Image>().CrossFadeAlpha(1, 0, false);
            GameObject.Find("Canvas").GetComponent<AudioSource>().mute = (true);
            GameObject.Find("Quad").GetComponent<AudioSource>().mute = (true);
            gameObject.GetComponent<AudioSource>().PlayOneShot(DefeatSound);
            CompletedFunction = true;
        }

    }
}
