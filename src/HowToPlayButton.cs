using UnityEngine;
using UnityEngine.UI;

public class HowToPlayButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Button btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(() => { OpenHowToPlay(); });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenHowToPlay()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // The screen is shown by restoring unit scale, so it is never deactivated and
        // GameObject.Find can still locate it by name.
        GameObject.Find("HowToPlayScreen").transform.localScale = new Vector3(1, 1, 1); 
    }
}
