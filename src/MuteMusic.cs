/*
 * Toggles the mute on the Canvas AudioSource when the button is clicked, and swaps the button
 * image to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteMusic : MonoBehaviour {
	AudioSource audioSource;
	SpriteRenderer SR;
	public Sprite Icon;
	public Sprite IconMute;
	Button b;
	// Use this for initialization
	void Start () {
		audioSource = GameObject.Find("Canvas").GetComponent<AudioSource>();
		SR = gameObject.GetComponent<SpriteRenderer>();
		b = gameObject.GetComponent<Button>();
		b.onClick.AddListener(()=>{ToggleMusic();});
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The icon follows the mute state after it is flipped: IconMute when muted and Icon when not.
	/// </summary>
	public void ToggleMusic(){
		audioSource.mute = !audioSource.mute;
		if(audioSource.mute){
			b.image.sprite = IconMute;
		} else {
			b.image.sprite = Icon;
		}
	}
}
