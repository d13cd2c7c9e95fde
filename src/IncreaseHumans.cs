/*
 * Lets the player raise the number of human players one click at a time, up to the total player
 * count held on the PublicVariables object. Each counted human beyond the first gets a PlayerColor
 * prefab placed in a row under ButtonBG, 60 pixels apart. Start spawns swatches for the humans
 * already counted. The click handler adds one more human, picks the first PlayerColors entry not
 * already in HumanColors, and recolors this button to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class IncreaseHumans : MonoBehaviour
{
    /// <summary>
    /// Working copy of this Button's colors, set only in IncrementHumanPlayers.
    /// </summary>
    ColorBlock ButtonColors;

    // Start is called before the first frame update
    void Start()
    {
        // Starts at 1, so with NumberHumanPlayers of 3 the swatches PlayerColor1 and PlayerColor2
        // are spawned; none is made here for index 0.
        for (int i = 1; i < GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers; i++)
        {
            int playerPixelOffset = ((int)GameObject.Find("ButtonBG").GetComponent<RectTransform>().rect.width - (60 * GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers)) / 2;
            GameObject newButton = (GameObject)Instantiate(Resources.Load("Prefabs/PlayerColor"), GameObject.Find("ButtonBG").transform);
            newButton.transform.name = "PlayerColor" + i;
            // Slot i sits at the left edge plus 60*(i+1): with a 400-wide ButtonBG, i=1 lands at
            // x=-80.
            newButton.transform.localPosition = new Vector3((((GameObject.Find("ButtonBG").GetComponent<RectTransform>().rect.width / 2) * -1) + (60 * (i + 1))), -90, 0);
        }
        Button btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(() => { IncrementHumanPlayers(); });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void IncrementHumanPlayers()
    {
        Debug.Log("IncrementHumans: NumHumans/NumPlayers " + GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers + " / " + GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberOfPlayers);
        // Does nothing once the human count equals the total player count.
        if (GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers < GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberOfPlayers)
        {
            GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers++;
            int playerPixelOffset = ((int)GameObject.Find("ButtonBG").GetComponent<RectTransform>().rect.width - (60 * GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers)) / 2;
            int ColorIndex = 0;
            // Scans PlayerColors from index 0, wrapping with the modulo, until it reaches a color
            // that no human holds yet.
            while (GameObject.Find("PublicVariables").GetComponent<PublicVariables>().HumanColors.Contains(GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerColors[ColorIndex]))
            {
                Debug.Log("PlayerColors contains color @ colorindex");
                ColorIndex = ++ColorIndex % GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerColors.Length;
                Debug.Log("New ColorIndex " + ColorIndex);
            }
            // Adds the color only when HumanColors is shorter than the new human count.
            if (GameObject.Find("PublicVariables").GetComponent<PublicVariables>().HumanColors.Count < GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers)
            {
                GameObject.Find("PublicVariables").GetComponent<PublicVariables>().HumanColors.Add(GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerColors[ColorIndex]);
            }
            GameObject newButton = (GameObject)Instantiate(Resources.Load("Prefabs/PlayerColor"), GameObject.Find("ButtonBG").transform);
            // Name and position use the new count n, matching Start's formula for index n-1: with
            // n=3 and width 400, this gives PlayerColor2 at x=-20.
            newButton.transform.name = "PlayerColor" + (GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers - 1);
            newButton.transform.localPosition = new Vector3((((GameObject.Find("ButtonBG").GetComponent<RectTransform>().rect.width / 2) * -1) + (60 * GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers)), -90, 0);
            
            // ColorBlock is a struct, so the copy in ButtonColors is written back to the Button.
            ButtonColors = gameObject.GetComponent<Button>().colors;
            // The button takes on the new human's color in its highlighted, normal and pressed
            // states.
            ButtonColors.highlightedColor = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerColors[ColorIndex];
            ButtonColors.normalColor = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerColors[ColorIndex];
            ButtonColors.pressedColor = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerColors[ColorIndex];
            gameObject.GetComponent<Button>().colors = ButtonColors;
        }
    }
}
