/*
 * On the main menu, stretches the background to the screen's shape and moves the menu items when
 * the screen is narrower than 16:9. The background height is set first, then read back, so each
 * item is placed at a fraction of the stretched height counted up from its bottom edge.
 */
using UnityEngine;
using UnityEngine.UI;

public class AspectRatioHandlerMM : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        float myAspectRatio = (float)Screen.width / (float)Screen.height;
        //default
        float titleImageYPosition = 0.82f;
        float muteMusicYPosition = 0.064f;
        float creditsYPosition = 0.04f;
        float feedbackYPosition = 0.074f;
        // Wider screens keep the scene's layout unchanged.
        if (myAspectRatio < 16f / 9f)
        {
            //Stretching background proportionally
            RectTransform backgroundElement = GameObject.Find("MMBackground").GetComponent<RectTransform>();
            // Height becomes 1280 divided by the aspect: at 4:3 that is 1280 / 1.333 = 960.
            backgroundElement.sizeDelta = new Vector2(backgroundElement.sizeDelta.x, 1280f / myAspectRatio);
            // Read after the resize, so positions follow the new background height.
            float untouchedCanvasHeight = GameObject.Find("MMBackground").GetComponent<RectTransform>().rect.height;
            //Repositioning text
            //TitleImage
            RectTransform titleImageElement = GameObject.Find("TitleImage").GetComponent<RectTransform>();
            // With a height of 960: 960 * 0.82 - 480 = 307.2 above the centre.
            titleImageElement.localPosition = new Vector3(titleImageElement.localPosition.x, untouchedCanvasHeight * titleImageYPosition - untouchedCanvasHeight / 2, 0);
            //Mute Music
            RectTransform muteMusicElement = GameObject.Find("MuteMusic").GetComponent<RectTransform>();
            muteMusicElement.localPosition = new Vector3(muteMusicElement.localPosition.x, untouchedCanvasHeight * muteMusicYPosition - untouchedCanvasHeight / 2, 0);
            //Credits button
            RectTransform creditsButtonElement = GameObject.Find("CreditsButton").GetComponent<RectTransform>();
            creditsButtonElement.localPosition = new Vector3(creditsButtonElement.localPosition.x, untouchedCanvasHeight * creditsYPosition - untouchedCanvasHeight / 2, 0);
            //Feedback
            RectTransform feedbackElement = GameObject.Find("Feedback").GetComponent<RectTransform>();
            feedbackElement.localPosition = new Vector3(feedbackElement.localPosition.x, untouchedCanvasHeight * feedbackYPosition - untouchedCanvasHeight / 2, 0);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
