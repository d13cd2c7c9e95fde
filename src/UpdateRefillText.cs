/*
 * Shows a player's refill dice count on a label whose parent name ends in that player's digit.
 * Once the count reaches zero outside an attack, the player is counted out in PublicVariables, and
 * the parent, with this label, is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpdateRefillText : MonoBehaviour {

    private Text Txt;
    private string ParentName = "";
    private int ParentInt;
    private int NumRefillDice = 1;
    private int PlayersLeft;

    void Start () {

        Txt = gameObject.GetComponent<Text>();
        Txt.text = "";
        ParentName = transform.parent.name;
        // Only the last character is read, so a parent name ending in 3 gives 3; players above 9
        // cannot be named this way.
        ParentInt = int.Parse(ParentName.Substring(ParentName.Length-1));
        PlayersLeft = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberOfPlayers;

    }

    void Update () {

        if(GameObject.Find("Quad").GetComponent<MainLoop>().PlayerAttackOngoing == false){
            NumRefillDice = GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.CalcRefillDice(ParentInt);
        }
        // During an attack the last computed value stays on screen.
        Txt.text = NumRefillDice.ToString();

        if(NumRefillDice == 0  && GameObject.Find("Quad").GetComponent<MainLoop>().PlayerAttackOngoing == false){
            GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayersLeft--;
            GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayersLeftList.Remove(ParentInt);
            Destroy(transform.parent.gameObject);
        }

    }
}
