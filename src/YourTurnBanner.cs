/*
 * Drives a "your turn" banner whose background, three dice images and two text labels start
 * invisible and fade in and out together. Start must run before FadeInOut, because it caches the
 * child components by index and hides them. Each frame the centre die takes the current player's
 * colour from the MainLoop board. FadeInOut fades everything in over half a second, plays a sound,
 * holds, then fades it out over one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YourTurnBanner : MonoBehaviour
{
    public Image im;
    public Image Dice0;
    public Image Dice1;
    public Image CenterDice;
    public Text Your;
    public Text Turn;
    private Color color;

    public int index;

    // Start is called before the first frame update
    void Start()
    {
        index = 0;
        im = gameObject.GetComponent<Image>();
        // Relies on the child order: three images first, then the two Text labels.
        Dice0 = transform.GetChild(0).GetComponent<Image>();
        Dice1 = transform.GetChild(1).GetComponent<Image>();
        CenterDice = transform.GetChild(2).GetComponent<Image>();
        Your = transform.GetChild(3).GetComponent<Text>();
        Turn = transform.GetChild(4).GetComponent<Text>();

        // Zero canvas alpha hides the images until CrossFadeAlpha raises it.
        im.GetComponent<CanvasRenderer>().SetAlpha(0.0f);
        Dice0.GetComponent<CanvasRenderer>().SetAlpha(0.0f);
        Dice1.GetComponent<CanvasRenderer>().SetAlpha(0.0f);
        CenterDice.GetComponent<CanvasRenderer>().SetAlpha(0.0f);
        // The labels are hidden through the alpha of their colour instead.
        color = Your.color;
        color.a = 0f;
        Your.color = color;
        Turn.color = color;


        // The side dice keep the player's chosen colour; only the centre die is recoloured in
        // Update.
        Dice0.color = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerChosenColor;
        Dice1.color = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerChosenColor;
        CenterDice.color = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerChosenColor;
    }

    // Update is called once per frame
    void Update()
    {
        // Update Center Dice to match current player token
        CenterDice.color = GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetPlayerColors()[GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetCurrentPlayer()];
    }

    public void FadeInOut()
    {
        Debug.Log("In Fade");
        // The coroutine is started by its name as a string, so renaming FadeWithDelay breaks this
        // call.
        StartCoroutine("FadeWithDelay");
    }

    IEnumerator FadeWithDelay()
    {
        im.CrossFadeAlpha(1, 0.5f, false);
        Dice0.CrossFadeAlpha(1, 0.5f, false);
        Dice1.CrossFadeAlpha(1, 0.5f, false);
        CenterDice.CrossFadeAlpha(1, 0.5f, false);
        Your.CrossFadeAlpha(1, 0.5f, false);
        Turn.CrossFadeAlpha(1, 0.5f, false);
        // Makes the label colours opaque, since Start cleared their alpha; from here on the fade
        // is applied on top of that colour.
        color.a = 1f;
        Your.color = color;
        Turn.color = color;
        gameObject.GetComponent<AudioSource>().Play();
        // Counted from the fade-in start, leaving one second fully visible after the half-second
        // fade.
        yield return new WaitForSeconds(1.5f);
        im.CrossFadeAlpha(0, 1, false);
        Dice0.CrossFadeAlpha(0, 1, false);
        Dice1.CrossFadeAlpha(0, 1, false);
        CenterDice.CrossFadeAlpha(0, 1, false);
        Your.CrossFadeAlpha(0, 1, false);
        Turn.CrossFadeAlpha(0, 1, false);
        // The label colours stay opaque; the fade-out that started just above makes them vanish.
        color.a = 1f;
        Your.color = color;
        Turn.color = color;
        yield return new WaitForSeconds(1f);
    }
}
