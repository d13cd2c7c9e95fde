/*
 * Each frame clears the attached text and, unless the player's attack is in progress, shows the
 * board's battle text from the MainLoop on "Quad".
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateBattleText : MonoBehaviour {

    private Text Txt;

    void Start () {

        Txt = gameObject.GetComponent<Text>();
        Txt.text = "";

    }

    void Update () {

        Txt.text = "";
        if(GameObject.Find("Quad").GetComponent<MainLoop>().PlayerAttackOngoing == false){
            Txt.text = GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetBattleText();
        }

    }

    /// <summary>
    /// Anything set here is cleared by the next Update.
    /// </summary>
    public void UpdateText(string Text){
        Txt.text = Text;
    }
}
