/*
 * Each click on this object's Button flips mute on five AudioSources, looked up by object name
 * once in Start, then shows IconMute or Icon according to the new state of the Quad source.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteSound : MonoBehaviour
{
    AudioSource audioSource;
    AudioSource audioSource_PauseButton;
    AudioSource audioSource_EndTurnButton;
    AudioSource audioSource_ResumeButton;
    AudioSource audioSource_YourTurnBanner;
    SpriteRenderer SR;
    public Sprite Icon;
    public Sprite IconMute;
    Button b;

    // Start is called before the first frame update
    void Start()
    {
        // All five named objects must be active in the scene when Start runs; a missing one leaves
        // GameObject.Find returning null and the lookup throws.
        audioSource = GameObject.Find("Quad").GetComponent<AudioSource>();
        audioSource_PauseButton = GameObject.Find("PauseButton").GetComponent<AudioSource>();
        audioSource_EndTurnButton = GameObject.Find("EndTurnButton2").GetComponent<AudioSource>();
        audioSource_ResumeButton = GameObject.Find("Resume").GetComponent<AudioSource>();
        audioSource_YourTurnBanner = GameObject.Find("YourTurnBanner").GetComponent<AudioSource>();
        SR = this.gameObject.GetComponent<SpriteRenderer>();
        b = this.gameObject.GetComponent<Button>();
        b.onClick.AddListener(() =>
        {
            ToggleMusic();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ToggleMusic()
    {
        // Each source inverts its own state, so they stay in agreement only if all start with the
        // same mute value.
        audioSource.mute = !audioSource.mute;
        audioSource_PauseButton.mute = !audioSource_PauseButton.mute;
        audioSource_EndTurnButton.mute = !audioSource_EndTurnButton.mute;
        audioSource_ResumeButton.mute = !audioSource_ResumeButton.mute;
        audioSource_YourTurnBanner.mute = !audioSource_YourTurnBanner.mute;
        if (audioSource.mute)
        {
            b.image.sprite = IconMute;
        }
        else
        {
            b.image.sprite = Icon;
        }
    }
}
