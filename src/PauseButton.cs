using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        var b = this.gameObject.GetComponent<Button>();
        b.onClick.AddListener(() =>
        {
            OpenPauseMenu();
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenPauseMenu()
    {
        this.gameObject.GetComponent<AudioSource>().Play();
        // The menu is shown by restoring its scale to one, so it must stay active for Find to
        // reach it.
        GameObject.Find("PauseMenu").transform.localScale = new Vector3(1f, 1f, 1f);
        // A zero time scale freezes scaled time, but the click sound keeps playing.
        Time.timeScale = 0f;
    }
}
