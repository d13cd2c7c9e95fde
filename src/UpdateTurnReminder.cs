/*
 * Shows a prompt to pick a region, with "Region" colored in a player's palette color from
 * PublicVariables. Start builds it for the player's own team and hides it; each frame rebuilds it
 * for the board's current player.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateTurnReminder : MonoBehaviour
{

    private Text Txt;

    void Start()
    {

        Txt = gameObject.GetComponent<Text>();
        Txt.text = "Select a <color=#"
            + ColorUtility.ToHtmlStringRGB(GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerColors[GameObject.Find("Quad").GetComponent<MainLoop>().PlayerTeam])
            + ">Region</color> You Control";

        ToggleText(false);
    }

    void Update () {
        UpdateText("Select a <color=#"
            + ColorUtility.ToHtmlStringRGB(GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerColors[GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetCurrentPlayer()])
            + ">Region</color> You Control");
    }

    public void UpdateText(string Text)
    {
        Txt.text = Text;
    }

    /// <summary>
    /// A zero duration makes the change instant; the text is only made transparent or opaque, never
    /// removed.
    /// </summary>
    public void ToggleText(bool IsVisible)
    {
        if(IsVisible){
        Txt.CrossFadeAlpha(1f, 0f, false);
        }
        else
        Txt.CrossFadeAlpha(0f, 0f, false);
    }
}
