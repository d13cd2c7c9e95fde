/*
 * Wires the attached button to close its parent pause panel: it plays a click sound, shrinks the
 * parent to zero scale and sets time scale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseCloseButton : MonoBehaviour {
    void Start () {

        Button ButtonClose = gameObject.GetComponent<Button>();
        ButtonClose.onClick.AddListener(()=>ClosePauseMenu());

    }

    void Update () {

    }

    public void ClosePauseMenu(){

        gameObject.GetComponent<AudioSource>().Play();
        transform.parent.transform.localScale = new Vector3 (0, 0, 0);
        Time.timeScale = 1;

    }
}
