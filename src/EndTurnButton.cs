using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ends the turn, but only while the current player is one of the human teams.
/// </summary>
public class EndTurnButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Button btn = this.gameObject.GetComponent<Button>();
        btn.onClick.AddListener(() => {
            EndTurn();
        });
	}
	
	// Update is called once per frame
	void Update () {
 
        // Checked every frame so the button dims at 50% text alpha and refuses clicks during other
        // players' turns and while an attack or the refill is running.
        if (!GameObject.Find("Quad").GetComponent<MainLoop>().HumanMayEndTurn()) 
        {
            this.gameObject.GetComponent<Button>().interactable = false;
            this.gameObject.GetComponentInChildren<Text>().CrossFadeAlpha(0.5f, 0, false);
        }
        else
        {
            this.gameObject.GetComponent<Button>().interactable = true;
            this.gameObject.GetComponentInChildren<Text>().CrossFadeAlpha(1, 0, false);
        }
    }

    public void EndTurn()
    {
        // Clearing the selection keeps the button from staying highlighted or firing again from
        // keyboard submit.
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
        // Checked again because EndTurn is public and may be called while the button is disabled.
        if (GameObject.Find("Quad").GetComponent<MainLoop>().HumanMayEndTurn())
        {
            gameObject.GetComponent<AudioSource>().Play();
            // Only raises a flag; the turn itself advances in MainLoop.
            GameObject.Find("Quad").GetComponent<MainLoop>().TurnIsDone = (true);
        }
    }
}
