/*
 * Keeps the player-count dropdown and the shared PublicVariables object in step, with dropdown
 * index 0 meaning two players. If the new count falls below the number of human players, it
 * destroys the highest-numbered PlayerColor objects and, for each one found, drops the last human
 * color and one human from the shared settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayersDropdown : MonoBehaviour {

    public Dropdown d;

    void Start () {

        d = gameObject.GetComponent<Dropdown>();
        // For example, a count of seven selects index 5.
        d.value = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberOfPlayers - 2;
        d.onValueChanged.AddListener(delegate{OnMyValueChange(d);});

    }

    public void OnMyValueChange(Dropdown dd)
    {
        gameObject.GetComponent<AudioSource>().Play();
        Debug.Log(dd.value); 
        GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberOfPlayers = dd.value+2;
        if(GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers > GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberOfPlayers){
            // Walks from 7 down to the new count: a count of 4 checks PlayerColor7 through
            // PlayerColor4, and names not found are skipped.
            for(var i = 7; i >= GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberOfPlayers; i--){
                string objName = "PlayerColor" + i;
                if(GameObject.Find(objName) != null){
                    Debug.Log(objName);
                    Destroy(GameObject.Find(objName));
                    GameObject.Find("PublicVariables").GetComponent<PublicVariables>().HumanColors.RemoveAt(GameObject.Find("PublicVariables").GetComponent<PublicVariables>().HumanColors.Count-1);
                    GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers--;
                }
            }
        }

    }

}
