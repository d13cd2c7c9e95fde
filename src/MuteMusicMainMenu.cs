/*
 * Each click on this object's Button flips mute on the AudioSource of the MMBackground object and
 * swaps the button image to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteMusicMainMenu : MonoBehaviour
{
    AudioSource audioSource;
    SpriteRenderer SR;
    public Sprite Icon;
    public Sprite IconMute;
    Button b;

    // Start is called before the first frame update
    void Start()
    {
        // MMBackground must exist and be active when Start runs, because GameObject.Find returns
        // null otherwise and GetComponent then throws.
        audioSource = GameObject.Find("MMBackground").GetComponent<AudioSource>();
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
        audioSource.mute = !audioSource.mute;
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
