/*
 * Handles a button that lowers the human player count. Start wires the click to
 * DecrementHumanPlayers, which edits the shared PublicVariables object: it drops the last human
 * color and destroys the matching PlayerColor object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DecreaseHumans : MonoBehaviour {

   // Use this for initialization
   void Start () {
       Button btn = this.gameObject.GetComponent<Button>();
       btn.onClick.AddListener(() => {
           DecrementHumanPlayers();
       });
   }
	
	// Update is called once per frame
	void Update () {
		
	}



   public void DecrementHumanPlayers()
   {
       // The count never goes below one human player; at one, a click does nothing.
       if (GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers > 1)
       {
           GameObject.Find("PublicVariables").GetComponent<PublicVariables>().HumanColors.RemoveAt(
               GameObject.Find("PublicVariables").GetComponent<PublicVariables>().HumanColors.Count - 1);
           // The name is built before the decrement. With 3 players it is "PlayerColor2", the
           // highest index, and the count then drops to 2.
           string objName = "PlayerColor" + (GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers-1);
           Destroy(GameObject.Find(objName));
           GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers--;
       }
   }
}
