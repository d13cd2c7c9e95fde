using UnityEngine;
using UnityEngine.UI;

public class HowToPlayCloseButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Button btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(() => { CloseHowToPlay(); });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CloseHowToPlay()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Hiding collapses the parent to zero scale rather than deactivating it, so the open
        // button can find it again.
        transform.parent.transform.localScale = new Vector3(0, 0, 0);
    }
}
